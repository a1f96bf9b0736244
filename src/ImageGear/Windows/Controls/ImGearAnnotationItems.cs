/*
 * Groups annotation items by mark kind so that XAML or data binding can fill them. Each kind has
 * its own ObservableCollection<object> behind a registered dependency property, with a plain CLR
 * property that reads and writes it through GetValue and SetValue. The constructor gives every
 * instance fresh, empty collections, so items can be added straight away without assigning
 * anything first. Custom holds an ImGearCustomMarkMenuItemDictionary instead of a collection, and
 * the constructor does not set it. No property change callbacks or validation are registered, so
 * every value is stored exactly as given.
 */
using System.Windows;
using System.Collections.ObjectModel;
using ImageGear.Display;
using ImageGear.Core;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// The object with collections of ImageGear ART types.
    /// </summary>
    public class ImGearAnnotationItems : DependencyObject
    {
		/// <summary>
		/// Constructor
		/// </summary>
		public ImGearAnnotationItems()
		{
			// Each collection is created here rather than given as a default in the property
			// metadata. A reference-type default in metadata is one object shared by every
			// instance, so items added to one ImGearAnnotationItems would appear in all of them.
			// Assigning in the constructor gives each instance its own local value.
			Curve = new ObservableCollection<object>();
            Ellipse = new ObservableCollection<object>();
            Image = new ObservableCollection<object>();
            Line = new ObservableCollection<object>();
            Point = new ObservableCollection<object>();
            Polygon = new ObservableCollection<object>();
            Polyline = new ObservableCollection<object>();
            PolyRuler = new ObservableCollection<object>();
            Protractor = new ObservableCollection<object>();
            Rectangle = new ObservableCollection<object>();
            Ruler = new ObservableCollection<object>();
            Text = new ObservableCollection<object>();
            Common = new ObservableCollection<object>();    // Collection of user defined annotations
		}


        /// <summary>
        /// Passing null metadata means no default value and no change callback, so the default is
        /// null until the constructor assigns a value. The registered name must match the CLR
        /// property name, because XAML and bindings look the property up by that name.
        /// </summary>
        public static readonly DependencyProperty CurveProperty = DependencyProperty.Register("Curve", typeof(ObservableCollection<object>), typeof(ImGearAnnotationItems), null);
        public static readonly DependencyProperty EllipseProperty = DependencyProperty.Register("Ellipse", typeof(ObservableCollection<object>), typeof(ImGearAnnotationItems), null);
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(ObservableCollection<object>), typeof(ImGearAnnotationItems), null);
        public static readonly DependencyProperty LineProperty = DependencyProperty.Register("Line", typeof(ObservableCollection<object>), typeof(ImGearAnnotationItems), null);
        public static readonly DependencyProperty PointProperty = DependencyProperty.Register("Point", typeof(ObservableCollection<object>), typeof(ImGearAnnotationItems), null);
        public static readonly DependencyProperty PolygonProperty = DependencyProperty.Register("Polygon", typeof(ObservableCollection<object>), typeof(ImGearAnnotationItems), null);
        public static readonly DependencyProperty PolylineProperty = DependencyProperty.Register("Polyline", typeof(ObservableCollection<object>), typeof(ImGearAnnotationItems), null);
        public static readonly DependencyProperty PolyRulerProperty = DependencyProperty.Register("PolyRuler", typeof(ObservableCollection<object>), typeof(ImGearAnnotationItems), null);
        public static readonly DependencyProperty ProtractorProperty = DependencyProperty.Register("Protractor", typeof(ObservableCollection<object>), typeof(ImGearAnnotationItems), null);
        public static readonly DependencyProperty RectangleProperty = DependencyProperty.Register("Rectangle", typeof(ObservableCollection<object>), typeof(ImGearAnnotationItems), null);
        public static readonly DependencyProperty RulerProperty = DependencyProperty.Register("Ruler", typeof(ObservableCollection<object>), typeof(ImGearAnnotationItems), null);
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(ObservableCollection<object>), typeof(ImGearAnnotationItems), null);
        public static readonly DependencyProperty CommonProperty = DependencyProperty.Register("Common", typeof(ObservableCollection<object>), typeof(ImGearAnnotationItems), null);
        /// <summary>
        /// Unlike the collection properties, Custom is never assigned in the constructor, so it
        /// reads as null until a caller sets it.
        /// </summary>
        public static readonly DependencyProperty CustomProperty =
            DependencyProperty.Register("Custom", typeof(ImGearCustomMarkMenuItemDictionary), typeof(ImGearAnnotationItems), null);

		/// <summary>
		/// Curve collection
		/// </summary>
        public ObservableCollection<object> Curve
        {
            // The cast matches the registered property type, so it succeeds for any value stored
            // through this property. The getter returns whatever was last stored, including null
            // if a caller set it to null.
            get { return (ObservableCollection<object>)GetValue(CurveProperty); }
            // XAML and bindings call SetValue on CurveProperty directly and skip this wrapper, so
            // any logic added here would not run for them. The same holds for every wrapper in
            // this class.
            set { SetValue(CurveProperty, value); }
        }
		/// <summary>
		/// Ellipse collection
		/// </summary>
		public ObservableCollection<object> Ellipse
        {
            get { return (ObservableCollection<object>)GetValue(EllipseProperty); }
            set { SetValue(EllipseProperty, value); }
        }
		/// <summary>
		/// Image collection
		/// </summary>
		public ObservableCollection<object> Image
        {
            get { return (ObservableCollection<object>)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
		/// <summary>
		/// Line collection
		/// </summary>
		public ObservableCollection<object> Line
        {
            get { return (ObservableCollection<object>)GetValue(LineProperty); }
            set { SetValue(LineProperty, value); }
        }
		/// <summary>
		/// Point collection
		/// </summary>
		public ObservableCollection<object> Point
        {
            get { return (ObservableCollection<object>)GetValue(PointProperty); }
            set { SetValue(PointProperty, value); }
        }
		/// <summary>
		/// Polygon collection
		/// </summary>
		public ObservableCollection<object> Polygon
        {
            get { return (ObservableCollection<object>)GetValue(PolygonProperty); }
            set { SetValue(PolygonProperty, value); }
        }
		/// <summary>
		/// Polyline collection
		/// </summary>
		public ObservableCollection<object> Polyline
        {
            get { return (ObservableCollection<object>)GetValue(PolylineProperty); }
            set { SetValue(PolylineProperty, value); }
        }
		/// <summary>
		/// Poly Ruler collection
		/// </summary>
		public ObservableCollection<object> PolyRuler
        {
            get { return (ObservableCollection<object>)GetValue(PolyRulerProperty); }
            set { SetValue(PolyRulerProperty, value); }
        }
		/// <summary>
		/// Protractor collection
		/// </summary>
		public ObservableCollection<object> Protractor
        {
            // Replacing a collection through a setter changes only the property value. Items and
            // handlers attached to the old collection are not carried over to the new one.
            get { return (ObservableCollection<object>)GetValue(ProtractorProperty); }
            set { SetValue(ProtractorProperty, value); }
        }
		/// <summary>
		/// Rectangle collection
		/// </summary>
		public ObservableCollection<object> Rectangle
        {
            get { return (ObservableCollection<object>)GetValue(RectangleProperty); }
            set { SetValue(RectangleProperty, value); }
        }
		/// <summary>
		/// Ruler collection
		/// </summary>
		public ObservableCollection<object> Ruler
        {
            get { return (ObservableCollection<object>)GetValue(RulerProperty); }
            set { SetValue(RulerProperty, value); }
        }
		/// <summary>
		/// Text collection
		/// </summary>
		public ObservableCollection<object> Text
        {
            get { return (ObservableCollection<object>)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
		/// <summary>
		/// User defined annotations collection
		/// </summary>
		public ObservableCollection<object> Common
        {
            // The element type is object for every collection, so nothing here checks that items
            // match the kind they are filed under.
            get { return (ObservableCollection<object>)GetValue(CommonProperty); }
            set { SetValue(CommonProperty, value); }
        }

        /// <summary>
        /// Gets/Sets a object containing list of ImGearCustomMarkMenuItem
        /// used when defining a custom menu to utilize Custom Annotation.
        /// </summary>
        public ImGearCustomMarkMenuItemDictionary Custom
        {
            // Returns null unless a dictionary has been set, so readers must handle a missing
            // custom menu.
            get { return (ImGearCustomMarkMenuItemDictionary)GetValue(CustomProperty); }
            set { SetValue(CustomProperty, value); }
        }
    }
}
