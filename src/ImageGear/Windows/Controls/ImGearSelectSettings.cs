using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.IO;
using System.Reflection;
using ImageGear.Core;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// Represents the ImGearSelectSettings object.
    /// </summary>
    [StyleTypedProperty(Property = "SelectionStyle", StyleTargetType = typeof(Rectangle))]
    public class ImGearSelectSettings : DependencyObject
    {
        /// <summary>
        /// The rectangle drawn while the user drags; its Style stays bound to SelectionStyle.
        /// </summary>
        internal Rectangle SelectionVisual;

        /// <summary>
        /// Identifies the MinimumArea dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumAreaProperty =
            DependencyProperty.Register("MinimumArea", typeof(int), typeof(ImGearSelectSettings), new PropertyMetadata(0));

        /// <summary>
        /// Identifies the SelectionRectangle dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionRectangleProperty =
            DependencyProperty.Register("SelectionRectangle", typeof(ImGearRectangle), typeof(ImGearSelectSettings), null);

        /// <summary>
        /// Identifies the SelectionStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionStyleProperty =
            DependencyProperty.Register("SelectionStyle", typeof(Style), typeof(ImGearSelectSettings), null);

        /// <summary>
        /// Identifies the Cursor dependency property.
        /// </summary>
        public static readonly DependencyProperty CursorProperty =
            DependencyProperty.Register("Cursor", typeof(Cursor), typeof(ImGearSelectSettings), null);

        /// <summary>
        /// Identifies the InteractionArea dependency property.
        /// </summary>
        public static readonly DependencyProperty InteractionAreaProperty =
            DependencyProperty.Register("InteractionArea", typeof(ImGearInteractionArea), typeof(ImGearSelectSettings), new PropertyMetadata(ImGearInteractionArea.Device));

        /// <summary>
        /// Initializes a new ImGearSelectSettings instance.
        /// </summary>
        public ImGearSelectSettings()
        {
            // The resource URI is built from the running assembly's name, in the form
            // "/Name;component/Cursor/Select.cur".
            Assembly assembly = Assembly.GetExecutingAssembly();
            string assemblyPath = "/" + assembly.GetName().Name + ";component/Cursor/Select.cur";
            using Stream myFileStream = Application.GetResourceStream(new Uri(assemblyPath, UriKind.Relative)).Stream;
            // The stream is disposed when the constructor ends, after the cursor has been created
            // from it.
            Cursor = new Cursor(myFileStream);

            // Default look is a 1-pixel gray outline; the style sets no fill.
            SelectionVisual = new Rectangle();
            Style style = new Style(typeof(Rectangle));

            Setter setter = new Setter(Rectangle.StrokeProperty, new SolidColorBrush(Colors.Gray));
            style.Setters.Add(setter);
            Setter setter1 = new Setter(Rectangle.StrokeThicknessProperty, 1.0);
            style.Setters.Add(setter1);

            // The style goes on the visual before the binding, so the two-way binding first reads
            // it and SelectionStyle starts with this default. Assigning SelectionStyle later flows
            // back into SelectionVisual.Style.
            SelectionVisual.Style = style;
            Binding b = new Binding();
            b.Source = SelectionVisual;
            b.Path = new PropertyPath("Style");
            b.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, SelectionStyleProperty, b);
        }

        /// <summary>
        /// Gets or sets the MinimumArea property value.
        /// </summary>
        public int MinimumArea
        {
            get { return (int)GetValue(MinimumAreaProperty); }
            set { SetValue(MinimumAreaProperty, value); }
        }

        /// <summary>
        /// Gets or sets the SelectionRectangle property value.
        /// </summary>
        public ImGearRectangle SelectionRectangle
        {
            // Registered without metadata, so it is null until assigned.
            get { return (ImGearRectangle)GetValue(SelectionRectangleProperty); }
            set { SetValue(SelectionRectangleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the SelectionStyle property value.
        /// </summary>
        public Style SelectionStyle
        {
            get { return (Style)GetValue(SelectionStyleProperty); }
            set { SetValue(SelectionStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Cursor property value.
        /// </summary>
        public Cursor Cursor
        {
            get { return (Cursor)GetValue(CursorProperty); }
            set { SetValue(CursorProperty, value); }
        }

        /// <summary>
        /// Gets or sets InteractionArea property value.
        /// </summary>
        public ImGearInteractionArea InteractionArea
        {
            get { return (ImGearInteractionArea)GetValue(InteractionAreaProperty); }
            set { SetValue(InteractionAreaProperty, value); }
        }
    }
}
