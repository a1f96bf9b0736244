using System;
using System.Windows;
using System.Windows.Input;
using System.Reflection;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// Specifies the settings that control ImGearPageViewer's behavior when the mouse tool is set to ImGearPageViewerToolMouseTool.Magnifier.
    /// </summary>
    public class ImGearMagnifierSettings : DependencyObject
    {
        /// <summary>
        /// The width of magnifier view dependency property.
        /// </summary>
        public static readonly DependencyProperty WidthProperty =
            DependencyProperty.Register("Width", typeof(int), typeof(ImGearMagnifierSettings), new PropertyMetadata(120));

        /// <summary>
        /// The height of magnifier view dependency property.
        /// </summary>
        public static readonly DependencyProperty HeightProperty =
            DependencyProperty.Register("Height", typeof(int), typeof(ImGearMagnifierSettings), new PropertyMetadata(100));

        /// <summary>
        /// The zoom of magnifier view dependency property.
        /// </summary>
        public static readonly DependencyProperty ZoomProperty =
            DependencyProperty.Register("Zoom", typeof(double), typeof(ImGearMagnifierSettings), new PropertyMetadata(2d));

        /// <summary>
        /// The cursor dependency property.
        /// </summary>
        public static readonly DependencyProperty CursorProperty = 
            DependencyProperty.Register("Cursor", typeof(Cursor), typeof(ImGearMagnifierSettings), null);
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ImGearMagnifierSettings"/> class.
        /// </summary>
        public ImGearMagnifierSettings() : base()
        {
            // The executing assembly is this library, so the URI names the assembly that embeds
            // ZoomIn.cur, whichever application hosts the control.
            Assembly asm = Assembly.GetExecutingAssembly();
            string cursorUri = string.Format("pack://application:,,,/{0};component/Resources/ZoomIn.cur", asm.GetName().Name);
            using System.IO.Stream cursorStream = System.Windows.Application.GetResourceStream(new Uri(cursorUri)).Stream;
            // The stream stays open until the constructor returns, after the cursor has been built
            // from it.
            Cursor = new Cursor(cursorStream);
        }

        /// <summary>
        /// Gets or sets the width of magnifier view.
        /// </summary>
        public int Width
        {
            get { return (int)GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the height of magnifier view.
        /// </summary>
        public int Height
        {
            get { return (int)GetValue(HeightProperty); }
            set { SetValue(HeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the zoom of magnifier view.
        /// </summary>
        public double Zoom
        {
            // Default zoom 2 doubles the area under the 120 x 100 view; it is written 2d because
            // the default must be a double.
            get { return (double)GetValue(ZoomProperty); }
            set { SetValue(ZoomProperty, value); }
        }

        /// <summary>
        /// Gets or sets the cursor used when magnifier is active.
        /// </summary>
        public Cursor Cursor
        {
            get { return (Cursor)GetValue(CursorProperty); }
            set { SetValue(CursorProperty, value); }
        }
    }
}
