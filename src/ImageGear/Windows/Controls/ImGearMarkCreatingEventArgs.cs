using System;
using ImageGear.ART;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// Provides data for the <see cref="PageView.MarkCreating"/> event, raised before a mouse tool adds a new mark.
    /// </summary>
    public class ImGearMarkCreatingEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance for the mark a controller is about to create.
        /// </summary>
        public ImGearMarkCreatingEventArgs(string controllerName, ImGearARTMark mark)
        {
            // ControllerName has a private setter, so after construction only Mark is open to
            // handlers.
            ControllerName = controllerName;
            Mark = mark;
        }

        /// <summary>
        /// Gets the name of the mark controller that creates the mark.
        /// </summary>
        public string ControllerName { get; private set; }

        /// <summary>
        /// Gets or sets the mark to create; a handler supplies it for custom mark controllers.
        /// </summary>
        public ImGearARTMark Mark { get; set; }
    }

    /// <summary>
    /// Encapsulates a method that will handle the <see cref="PageView.MarkCreating"/> event.
    /// </summary>
    public delegate void ImGearMarkCreatingEventHandler(object sender, ImGearMarkCreatingEventArgs e);
}
