using System.Windows;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// Describes one page view tool: its mouse tool, tool tip, image and custom mark controller
    /// name.
    /// </summary>
    public class ImGearPageViewTool : DependencyObject
    {
        /// <summary>
        /// The tool tip dependency property.
        /// </summary>
        public static readonly DependencyProperty ToolTipProperty =
            DependencyProperty.Register("ToolTip", typeof(string), typeof(ImGearPageViewTool), new PropertyMetadata(ImGearStrings.blankstring));

        /// <summary>
        /// The mouse tool dependency property.
        /// </summary>
        public static readonly DependencyProperty MouseToolProperty =
            DependencyProperty.Register("MouseTool", typeof(ImGearPageViewToolbarMouseTool), typeof(ImGearPageViewTool), new PropertyMetadata(ImGearPageViewToolbarMouseTool.Custom));

        /// <summary>
        /// The custom mark controller dependency property.
        /// </summary>
        public static readonly DependencyProperty CustomMarkControllerProperty =
            DependencyProperty.Register("CustomMarkController", typeof(string), typeof(ImGearPageViewTool), new PropertyMetadata(ImGearStrings.blankstring));

        /// <summary>
        /// The image dependency property.
        /// </summary>
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(System.Windows.Media.ImageSource), typeof(ImGearPageViewTool), new PropertyMetadata(null));

        /// <summary>
        /// Construct a new ImGearPageViewTool.
        /// </summary>
        public ImGearPageViewTool()
        {
            // ToolTip, MouseTool and Image are set to their registered defaults.
            // CustomMarkController is set to null, not the blank string registered for it.
            ToolTip = ImGearStrings.blankstring;
            MouseTool = ImGearPageViewToolbarMouseTool.Custom;
            Image = null;
            CustomMarkController = null;
        }

        /// <summary>
        /// Gets ot sets the tool tip.
        /// </summary>
        public string ToolTip
        {
            get { return (string)GetValue(ToolTipProperty); }
            set { SetValue(ToolTipProperty, value); }
        }

        /// <summary>
        /// Gets or sets the mouse tool.
        /// </summary>
        public ImGearPageViewToolbarMouseTool MouseTool
        {
            get { return (ImGearPageViewToolbarMouseTool)GetValue(MouseToolProperty); }
            set { SetValue(MouseToolProperty, value); }
        }

        /// <summary>
        /// Calls the ToString method to return the tool tip as a string.
        /// </summary>
        /// <returns>A string that represents the current tools tip.</returns>
        public override string ToString()
        {
            // Returns null if ToolTip has been set to null.
            return ToolTip;
        }

        /// <summary>
        /// Gets or sets the custom mark controller.
        /// </summary>
        public string CustomMarkController
        {
            // Null after construction, because the constructor overrides the registered blank
            // default.
            get { return (string)GetValue(CustomMarkControllerProperty); }
            set { SetValue(CustomMarkControllerProperty, value); }
        }

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        public System.Windows.Media.ImageSource Image
        {
            get { return (System.Windows.Media.ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
    }
}
