using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// Represents the settings that control ImGearPageViewer's behavior when the mouse tool is set to HandPan.
    /// </summary>
    public class ImGearHandPanSettings : DependencyObject
    {
        /// <summary>
        /// The cursor dependency property.
        /// </summary>
        public static readonly DependencyProperty CursorProperty =
            DependencyProperty.Register("Cursor", typeof(Cursor), typeof(ImGearHandPanSettings), new PropertyMetadata(Cursors.Hand));

        /// <summary>
        /// The interaction area of the hand pan tool dependency property.
        /// </summary>
        public static readonly DependencyProperty InteractionAreaProperty =
            DependencyProperty.Register("InteractionArea", typeof(ImGearInteractionArea), typeof(ImGearHandPanSettings), new PropertyMetadata(ImGearInteractionArea.Device));
        
        /// <summary>
        /// Gets or sets the cursor used when setting the panning point.
        /// </summary>
        public Cursor Cursor
        {
            // Cursors.Hand is returned until a cursor is set, as registered in the metadata.
            get { return (Cursor)GetValue(CursorProperty); }
            set { SetValue(CursorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the interaction area of the hand pan tool.
        /// </summary>
        public ImGearInteractionArea InteractionArea
        {
            // ImGearInteractionArea.Device is returned until another area is set, as registered in
            // the metadata.
            get { return (ImGearInteractionArea)this.GetValue(InteractionAreaProperty); }
            set { this.SetValue(InteractionAreaProperty, value); }
        }
    }
}
