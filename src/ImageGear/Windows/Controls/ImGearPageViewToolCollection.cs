using System.Collections.ObjectModel;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// Represents the ImGearPageViewToolCollection object.
    /// </summary>
	public class ImGearPageViewToolCollection : ObservableCollection<ImGearPageViewTool>
	{
        /// <summary>
        /// Initializes a new ImGearPageViewToolCollection instance.
        /// </summary>
		public ImGearPageViewToolCollection()
		{
		}
	}
}
