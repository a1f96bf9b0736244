namespace ImageGear.Windows.Controls
{
	public class ScrollBarIncrement
	{
		public ScrollBarIncrement() : this(1, ScrollBarIncrementType.Absolute) { }

		public ScrollBarIncrement(double value, ScrollBarIncrementType valueType)
		{
			this.value = value;
			this.valueType = valueType;
		}

		public double Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
			}
		}

		public ScrollBarIncrementType ValueType
		{
			get
			{
				return valueType;
			}
			set
			{
				valueType = value;
			}
		}

		/// <summary>
		/// Absolute returns Value unchanged; any other type scales it by prop, so Value 0.1 with
		/// prop 500 gives 50.
		/// </summary>
		internal double ResolveIncrement(double prop)
		{
			return (valueType == ScrollBarIncrementType.Absolute) ? Value : (Value * prop);
		}

		double value;
		ScrollBarIncrementType valueType;
	}
}
