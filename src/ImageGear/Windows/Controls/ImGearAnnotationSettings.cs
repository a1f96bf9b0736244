using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;
using ImageGear.Display;
using ImageGear.Core;

namespace ImageGear.Windows.Controls
{
	/// <summary>
	/// ImGearAnnotationSettings object stores properties used
	/// for creating and editing annotations.
	/// </summary>
	[StyleTypedPropertyAttribute(StyleTargetType = typeof(Rectangle), Property = "SelectionStyle")]
	public sealed class ImGearAnnotationSettings : DependencyObject
	{
		/// <summary>
		/// The Style and Templates are built here, not given as metadata defaults, because a
		/// reference default in PropertyMetadata is one object shared by every instance. Built
		/// here, each settings object gets its own copy to change. The Rectangle target type
		/// matches the StyleTypedProperty attribute on the class.
		/// </summary>
		public ImGearAnnotationSettings()
        {
            // default selection style
            Style selStyle = new Style(typeof(Rectangle));
            // Selection outline is gray and one unit thick until SelectionStyle is replaced.
            Setter setter = new Setter(Shape.StrokeProperty, new SolidColorBrush(Colors.Gray));
            selStyle.Setters.Add(setter);
            // The value is written 1.0 because a Setter value must be a double to match
            // StrokeThickness.
            Setter setterThickness = new Setter(Shape.StrokeThicknessProperty, 1.0);
            selStyle.Setters.Add(setterThickness);
            SelectionStyle = selStyle;

            // TemplatesProperty defaults to null, so this is the only place a fresh instance gets
            // templates.
            Templates = new ImGearAnnotationTemplates();
        }

		/// <summary>
		/// A metadata default must match the registered type exactly, or Register throws. That is
		/// why the code writes (byte)0x7F, 8.0 and 40.00 * Math.PI and not bare int literals.
		/// </summary>
		public static readonly DependencyProperty CreatorColorProperty =
			DependencyProperty.Register("CreatorColor", typeof(System.Windows.Media.Color), typeof(ImGearAnnotationSettings),
				new PropertyMetadata(Colors.Gray));

		/// <summary>
		/// 0x7F is 127 of 255, roughly half opacity.
		/// </summary>
		public static readonly DependencyProperty CreatorOpacityProperty =
			DependencyProperty.Register("CreatorOpacity", typeof(byte), typeof(ImGearAnnotationSettings),
				new PropertyMetadata((byte)0x7F));

		public static readonly DependencyProperty InteractionAreaProperty =
			DependencyProperty.Register("InteractionArea", typeof(ImGearInteractionArea), typeof(ImGearAnnotationSettings),
				new PropertyMetadata(ImGearInteractionArea.Device));

		/// <summary>
		/// 250 ms between clicks; a slower second click does not count as a double-click.
		/// </summary>
		public static readonly DependencyProperty DoubleClickThresholdProperty =
			DependencyProperty.Register("DoubleClickThreshold", typeof(int), typeof(ImGearAnnotationSettings),
				new PropertyMetadata(250));

		public static readonly DependencyProperty IsResetToolEnabledProperty =
			DependencyProperty.Register("IsResetToolEnabled", typeof(bool), typeof(ImGearAnnotationSettings),
				new PropertyMetadata(true));

		/// <summary>
		/// Null default; the constructor supplies the gray selection style.
		/// </summary>
		public static readonly DependencyProperty SelectionStyleProperty =
			DependencyProperty.Register("SelectionStyle", typeof(Style), typeof(ImGearAnnotationSettings),
				null);

		public static readonly DependencyProperty IsTextClipboardEnabledProperty =
			DependencyProperty.Register("IsTextClipboardEnabled", typeof(bool), typeof(ImGearAnnotationSettings),
				new PropertyMetadata(true));

		public static readonly DependencyProperty HandleSizeProperty =
			DependencyProperty.Register("HandleSize", typeof(double), typeof(ImGearAnnotationSettings),
				new PropertyMetadata(8.0));

		public static readonly DependencyProperty DrawPreviewProperty =
			DependencyProperty.Register("DrawPreview", typeof(bool), typeof(ImGearAnnotationSettings),
				new PropertyMetadata(false));

		/// <summary>
		/// Null until set, so no default image is present unless a caller assigns one.
		/// </summary>
		public static readonly DependencyProperty DefaultImageProperty =
			DependencyProperty.Register("DefaultImage", typeof(ImGearPage), typeof(ImGearAnnotationSettings),
				null);

		public static readonly DependencyProperty IsPolyMarkAutoRollbackEnabledProperty =
			DependencyProperty.Register("IsPolyMarkAutoRollbackEnabled", typeof(bool), typeof(ImGearAnnotationSettings),
				new PropertyMetadata(false));

		public static readonly DependencyProperty IsPolylineAutoCloseEnabledProperty =
			DependencyProperty.Register("IsPolylineAutoCloseEnabled", typeof(bool), typeof(ImGearAnnotationSettings),
			new PropertyMetadata(false));

		/// <summary>
		/// Default radius is 50 pixels, measured at the current zoom as the property's summary
		/// states.
		/// </summary>
		public static readonly DependencyProperty PolyMarkPointRadiusThresholdProperty =
			DependencyProperty.Register("PolyMarkPointRadiusThreshold", typeof(int), typeof(ImGearAnnotationSettings),
			new PropertyMetadata(50));

		/// <summary>
		/// 40 * π is about 125.66.
		/// </summary>
		public static readonly DependencyProperty PolyMarkAutoRollbackThresholdProperty =
			DependencyProperty.Register("PolyMarkAutoRollbackThreshold", typeof(double), typeof(ImGearAnnotationSettings),
			new PropertyMetadata(40.00 * Math.PI));

		public static readonly DependencyProperty TemplatesProperty =
			DependencyProperty.Register("Templates", typeof(ImGearAnnotationTemplates), typeof(ImGearAnnotationSettings),
				new PropertyMetadata(null));

		/// <summary>
		/// Gets/Sets color used by ImGearAnnotationCreator to create annotation objects.
		/// </summary>
		public System.Windows.Media.Color CreatorColor
		{
			// The cast cannot fail on a stored value, because SetValue rejects values that are not
			// of the registered type.
			get { return (System.Windows.Media.Color)GetValue(CreatorColorProperty); }
			set { SetValue(CreatorColorProperty, value); }
		}
		/// <summary>
		/// Gets/Sets alpha value used by ImGearAnnotationCreator to create annotation objects.
		/// </summary>
		public byte CreatorOpacity
		{
			get { return (byte)GetValue(CreatorOpacityProperty); }
			set { SetValue(CreatorOpacityProperty, value); }
		}
		/// <summary>
		/// Gets/Sets mouse hit-test area (pixels in the page, zoom percentage of the display or monitor pixels)
		/// </summary>
		public ImGearInteractionArea InteractionArea
		{
			get { return (ImGearInteractionArea)GetValue(InteractionAreaProperty); }
			set { SetValue(InteractionAreaProperty, value); }
		}
		/// <summary>
		/// Gets/Sets double-click gesture threshold time (in milliseconds).
		/// </summary>
		public int DoubleClickThreshold
		{
			get { return (int)GetValue(DoubleClickThresholdProperty); }
			set { SetValue(DoubleClickThresholdProperty, value); }
		}
		/// <summary>
		/// Gets/Sets the enable state of the reset tool.
		/// </summary>
		public bool IsResetToolEnabled
		{
			get { return (bool)GetValue(IsResetToolEnabledProperty); }
			set { SetValue(IsResetToolEnabledProperty, value); }
		}
		/// <summary>
		/// Gets/Sets how the selection should be drawn.
		/// </summary>
		public Style SelectionStyle
		{
			get { return (Style)GetValue(SelectionStyleProperty); }
			set { SetValue(SelectionStyleProperty, value); }
		}
		/// <summary>
		/// Gets/Sets whether to enable text annotation x1,y1,x2,y2 information to system clipboard and allow this
		/// information to retrieved for other use and properly handled for paste operation on this control.
		/// </summary>
		public bool IsTextClipboardEnabled
		{
			get { return (bool)GetValue(IsTextClipboardEnabledProperty); }
			set { SetValue(IsTextClipboardEnabledProperty, value); }
		}
		/// <summary>
		/// Gets/Sets the size of the handles.
		/// </summary>
		public double HandleSize
		{
			get { return (double)GetValue(HandleSizeProperty); }
			set { SetValue(HandleSizeProperty, value); }
		}
		/// <summary>
		/// Gets/Sets wether the Preview mode is enabled.
		/// </summary>
		public bool DrawPreview
		{
			get { return (bool)GetValue(DrawPreviewProperty); }
			set { SetValue(DrawPreviewProperty, value); }
		}
		/// <summary>
		/// Gets/Sets the default image used with no underlying image is present.
		/// </summary>
		public ImGearPage DefaultImage
		{
			get { return (ImGearPage)GetValue(DefaultImageProperty); }
			set { SetValue(DefaultImageProperty, value); }
		}
		/// <summary>
		/// Gets/Sets the enable state of AutoRollback feature for ImGearPolyRuler, ImGearPolyProtractor, ImGearPolyline and ImGearPolygon.
		/// </summary>
		public bool IsPolyMarkAutoRollbackEnabled
		{
			get { return (bool)GetValue(IsPolyMarkAutoRollbackEnabledProperty); }
			set { SetValue(IsPolyMarkAutoRollbackEnabledProperty, value); }
		}
		/// <summary>
		/// Gets/Sets the status of closing polylines automatically when user dragging last PointLM to the
		/// first PointLM's threshold radius.
		/// </summary>
		public bool IsPolylineAutoCloseEnabled
		{
			get { return (bool)GetValue(IsPolylineAutoCloseEnabledProperty); }
			set { SetValue(IsPolylineAutoCloseEnabledProperty, value); }
		}
		/// <summary>
		/// Gets/Sets the Point Radius Threshold for Auto-Rollback of Polylines.
		/// Distance is in pixels relative to the current smart-zoom level of the image being manipulated.
		/// </summary>
		public int PolyMarkPointRadiusThreshold
		{
			get { return (int)GetValue(PolyMarkPointRadiusThresholdProperty); }
			set { SetValue(PolyMarkPointRadiusThresholdProperty, value); }
		}
		/// <summary>
		/// Gets/Sets the angle threshold for Auto-Rollback of Polylines.
		/// </summary>
		public double PolyMarkAutoRollbackThreshold
		{
			get { return (double)GetValue(PolyMarkAutoRollbackThresholdProperty); }
			set { SetValue(PolyMarkAutoRollbackThresholdProperty, value); }
		}
		/// <summary>
		/// Gets/Sets The ImGearAnnotationTemplates to be used when user creates an annotation object by clicking on ImGearPageDisplay control.
		/// </summary>
		public ImGearAnnotationTemplates Templates
		{
			get { return (ImGearAnnotationTemplates)GetValue(TemplatesProperty); }
			set { SetValue(TemplatesProperty, value); }
		}
	}
}
