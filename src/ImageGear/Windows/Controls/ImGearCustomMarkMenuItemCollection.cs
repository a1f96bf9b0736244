using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// A collection of ImGearCustomMarkMenuItems.
    /// </summary>
	public class ImGearCustomMarkMenuItemCollection : ObservableCollection<object>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="T:ImGearCustomMarkMenuItemCollection"/> class.
        /// </summary>
		public ImGearCustomMarkMenuItemCollection()
		{

		}
	}

    /// <summary>
    /// Dictionary of ImGearCustomMarkMenuItemCollection. The key is the menu item name of the parent menu item in the collection.
    /// </summary>
	public class ImGearCustomMarkMenuItemDictionary : Dictionary<string,ImGearCustomMarkMenuItemCollection>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="T:ImGearCustomMarkMenuItemDictionary"/> class.
        /// </summary>
		public ImGearCustomMarkMenuItemDictionary()
		{

		}
	}
}
