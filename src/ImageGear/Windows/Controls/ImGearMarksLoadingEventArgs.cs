using System;
using ImageGear.ART;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// EventArgs for the ImGearMarksLoading event.
    /// </summary>
    public class ImGearMarksLoadingEventArgs : EventArgs
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ImGearMarksLoadingEventArgs class.
        /// </summary>
        public ImGearMarksLoadingEventArgs()
            : base()
        {

        }
        #endregion

        #region Property
        /// <summary>
        /// Set inside the library. Handlers can read it through Item but cannot replace it.
        /// </summary>
        internal ImGearThumbnailPage thumbnailPage;
        /// <summary>
        /// The ImGearThumbnailPage being loaded.
        /// </summary>
        public ImGearThumbnailPage Item
        {
            get { return thumbnailPage; }
        }

        private ImGearARTPage _artPage;
        /// <summary>
        /// Reference to the ImGearARTPage associated with the ImGearThumbnailPage.
        /// </summary>
        public ImGearARTPage ARTPage
        {
            // Starts null. Handlers may assign the page to associate with the thumbnail.
            get { return _artPage; }
            set { _artPage = value; }
        }
        #endregion
    }
}
