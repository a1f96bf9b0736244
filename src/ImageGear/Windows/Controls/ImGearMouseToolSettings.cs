using System.Windows;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// Represents the settings that control ImGearPageViewer's behavior as mouse tools are used.
    /// </summary>
    public class ImGearMouseToolSettings : DependencyObject
    {
        /// <summary>
        /// The annotation mouse tool dependency property.
        /// </summary>
        public static readonly DependencyProperty AnnotationProperty =
            DependencyProperty.Register("Annotation", typeof(ImGearAnnotationSettings), typeof(ImGearMouseToolSettings), null);

        /// <summary>
        /// The select mouse tool dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectProperty =
            DependencyProperty.Register("Select", typeof(ImGearSelectSettings), typeof(ImGearMouseToolSettings), null);

        /// <summary>
        /// The rectangle zoom mouse tool dependency property.
        /// </summary>
        public static readonly DependencyProperty RectangleZoomProperty = 
            DependencyProperty.Register("RectangleZoom", typeof(ImGearRectangleZoomSettings), typeof(ImGearMouseToolSettings), null);

        /// <summary>
        /// The zoom in mouse tool dependency property.
        /// </summary>
        public static readonly DependencyProperty ZoomInProperty =
            DependencyProperty.Register("ZoomIn", typeof(ImGearZoomInSettings), typeof(ImGearMouseToolSettings), null);

        /// <summary>
        /// The zoom out mouse tool dependency property.
        /// </summary>
        public static readonly DependencyProperty ZoomOutProperty =
            DependencyProperty.Register("ZoomOut", typeof(ImGearZoomOutSettings), typeof(ImGearMouseToolSettings), null);

        /// <summary>
        /// The magnifier mouse tool dependency property.
        /// </summary>
        public static readonly DependencyProperty MagnifierProperty =
            DependencyProperty.Register("Magnifier", typeof(ImGearMagnifierSettings), typeof(ImGearMouseToolSettings), null);

        /// <summary>
        /// The hand pan mouse tool dependency property.
        /// </summary>
        public static readonly DependencyProperty HandPanProperty =
            DependencyProperty.Register("HandPan", typeof(ImGearHandPanSettings), typeof(ImGearMouseToolSettings), null);


        /// <summary>
        /// Initializes a new instance of the <see cref="ImGearMouseToolSettings"/> class.
        /// </summary>
        public ImGearMouseToolSettings() : base()
        {
            // Each settings object is created per instance rather than registered as a metadata
            // default. A reference-type metadata default would be one object shared by every
            // ImGearMouseToolSettings. With null metadata, these assignments are the only thing
            // that keeps the properties non-null.
            HandPan = new ImGearHandPanSettings();
            Select = new ImGearSelectSettings();
            ZoomIn = new ImGearZoomInSettings();
            ZoomOut = new ImGearZoomOutSettings();
            Magnifier = new ImGearMagnifierSettings();
            RectangleZoom = new ImGearRectangleZoomSettings();
            Annotation = new ImGearAnnotationSettings();
        }


        /// <summary>
        /// Gets or sets annotation mouse tool settings.
        /// </summary>
        public ImGearAnnotationSettings Annotation
        {
            // Returns null only if a caller sets null after construction. The same holds for the
            // getters below.
            get { return (ImGearAnnotationSettings)GetValue(AnnotationProperty); }
            set { SetValue(AnnotationProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selectmouse tool settings.
        /// </summary>
        public ImGearSelectSettings Select
        {
            get { return (ImGearSelectSettings)GetValue(SelectProperty); }
            set { SetValue(SelectProperty, value); }
        }

        /// <summary>
        /// Gets or sets the rectangle zoom mouse tool settings.
        /// </summary>
        public ImGearRectangleZoomSettings RectangleZoom
        {
            get { return (ImGearRectangleZoomSettings)GetValue(RectangleZoomProperty); }
            set { SetValue(RectangleZoomProperty, value); }
        }

        /// <summary>
        /// Gets or sets the zoom in mouse tool settings.
        /// </summary>
        public ImGearZoomInSettings ZoomIn
        {
            get { return (ImGearZoomInSettings)GetValue(ZoomInProperty); }
            set { SetValue(ZoomInProperty, value); }
        }

        /// <summary>
        /// Gets or sets the zoom out mouse tool settings.
        /// </summary>
        public ImGearZoomOutSettings ZoomOut
        {
            get { return (ImGearZoomOutSettings)GetValue(ZoomOutProperty); }
            set { SetValue(ZoomOutProperty, value); }
        }

        /// <summary>
        /// Gets or sets the magnifier mouse tool settings.
        /// </summary>
        public ImGearMagnifierSettings Magnifier
        {
            get { return (ImGearMagnifierSettings)GetValue(MagnifierProperty); }
            set { SetValue(MagnifierProperty, value); }
        }

        /// <summary>
        /// Gets or sets the hand pan mouse tool settings.
        /// </summary>
        public ImGearHandPanSettings HandPan
        {
            get { return (ImGearHandPanSettings)GetValue(HandPanProperty); }
            set { SetValue(HandPanProperty, value); }
        }
    }
}
