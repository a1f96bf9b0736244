using System;
using System.Windows;
using System.Windows.Input;
using System.Reflection;
using System.IO;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// Specifies the settings for a zoom out tool.
    /// </summary>
    public class ImGearZoomOutSettings : DependencyObject
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public ImGearZoomOutSettings()
        {
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            string cursorPath = string.Format(@"pack://application:,,,/{0};component/Resources/Cursors/ZoomOut_indev.cur",myAssembly.GetName().Name);
            using Stream s = Application.GetResourceStream(new Uri(cursorPath)).Stream;
            Cursor = new Cursor(s);
        }

        /// <summary>
        /// Identifies the dependency property.
        /// </summary>
        public static readonly DependencyProperty ZoomFactorProperty = 
            DependencyProperty.Register("ZoomFactor", typeof(double), typeof(ImGearZoomOutSettings), new PropertyMetadata(0.8));

        /// <summary>
        /// Identifies the dependency property.
        /// </summary>
        public static readonly DependencyProperty CursorProperty =
            DependencyProperty.Register("Cursor", typeof(Cursor), typeof(ImGearZoomOutSettings));

        /// <summary>
        /// Identifies the dependency property.
        /// </summary>
        public static readonly DependencyProperty InteractionAreaProperty =
            DependencyProperty.Register("InteractionArea", typeof(ImGearInteractionArea), typeof(ImGearZoomOutSettings), new PropertyMetadata(ImGearInteractionArea.Device));

        /// <summary>
        /// Gets or sets the zoom factor.
        /// </summary>
        /// <value>The zoom factor.</value>
        public double ZoomFactor
        {
            get { return (double)GetValue(ZoomFactorProperty); }
            set { SetValue(ZoomFactorProperty, value); }
        }

       /// <summary>
       /// Gets or sets the tool cursor.
       /// </summary>
       /// <value>The cursor.</value>
        public Cursor Cursor
        {
            get { return (Cursor)GetValue(CursorProperty); }
            set { SetValue(CursorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the interaction area.
        /// </summary>
        /// <value>The interaction area.</value>
        public ImGearInteractionArea InteractionArea
        {
            get { return (ImGearInteractionArea)GetValue(InteractionAreaProperty); }
            set { SetValue(InteractionAreaProperty, value); }
        }
    }
}
