namespace PageBindings
{
	internal sealed partial class SourceBinding : System.Windows.DependencyObject
	{
		private System.WeakReference m_dependencyObject;

		#region Construction

		public SourceBinding(System.Windows.DependencyObject dependencyObject, string propertyPath) : this(dependencyObject, new System.Windows.PropertyPath(propertyPath))
		{
		}

		public SourceBinding(System.Windows.DependencyObject dependencyObject, System.Windows.DependencyProperty propertyPath) : this(dependencyObject, new System.Windows.PropertyPath(propertyPath))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">dependencyObject can't be null</exception>
		/// <exception cref="System.ArgumentNullException">propertyPath can't be null</exception>
		public SourceBinding(System.Windows.DependencyObject dependencyObject, System.Windows.PropertyPath propertyPath)
		{
			if (dependencyObject == null)
				throw new System.ArgumentNullException("dependencyObject");
			if (propertyPath == null)
				throw new System.ArgumentNullException("propertyPath");

			m_dependencyObject = new System.WeakReference(dependencyObject);
			System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
			binding.Path = propertyPath;
			binding.Mode = System.Windows.Data.BindingMode.OneWay;
			binding.Source = dependencyObject;
			System.Windows.Data.BindingOperations.SetBinding(this, ValueProperty, binding);

		}
		#endregion

		public static readonly System.Windows.DependencyProperty ValueProperty = System.Windows.DependencyProperty.Register
		(
			"Value",
			typeof(object),
			typeof(SourceBinding),
			new System.Windows.PropertyMetadata(null, new System.Windows.PropertyChangedCallback(OnValuePropertyChanged))
		);

		public System.Windows.DependencyObject Source
		{
			get
			{
				try
				{
					return m_dependencyObject.IsAlive ? (m_dependencyObject.Target as System.Windows.DependencyObject) : null;
				}
				catch
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Returns/sets the value of the property
		/// </summary>
		[System.ComponentModel.Description("Returns/sets the value of the property")]
		[System.ComponentModel.Category("Behavior")]
		[System.ComponentModel.Bindable(true)]
		public object Value
		{
			get
			{
				return GetValue(ValueProperty);
			}
			set
			{
				SetValue(ValueProperty, value);
			}
		}

		public event System.EventHandler ValueChanged;

		private static void OnValuePropertyChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			SourceBinding binding = (SourceBinding)d;
			if (binding.ValueChanged != null)
				binding.ValueChanged(binding, System.EventArgs.Empty);
		}

		public void ClearValueBinding()
		{
			System.Windows.Data.BindingOperations.ClearBinding(this, ValueProperty);
		}
	}
}
