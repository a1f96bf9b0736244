using System;
using System.Linq;
using System.IO;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// FileOpeningEventArgs inherits from EventArgs and contains options for
    /// opening the file. For example if object opening is cancelled or annotations should be opened.
    /// </summary>
    public class FileOpeningEventArgs : EventArgs
    {
        private FileInfo m_file;
        private bool m_cancel;
        private bool m_openImages;
        private bool m_openAnnotations;
        private int m_pageNumber;

        /// <summary>
        /// The constructor assigns these fields again with the same values, so its assignments are
        /// the ones that take effect; keep both in step when changing a default.
        /// </summary>
        private bool m_createNewPageDisplayForImage = true;
        private bool m_openDocument = false;

        /// <summary>
        /// Creates a new instance of FileOpeningEventArgs class
        /// </summary>
        /// <param name="file">The file to be opened</param>
        public FileOpeningEventArgs(System.IO.FileInfo file)
        {
            // Defaults: not cancelled, images opened, annotations not opened, page 0, a new page
            // display, and no document. Handlers can change any of these through the public
            // setters.
            this.File = file;
            this.Cancel = false;
            this.OpenImages = true;
            this.OpenAnnotations = false;
            this.PageNumber = 0;
            this.CreateNewPageDisplayForImage = true;
            this.OpenDocument = false;
        }

        /// <summary>
        /// Gets the file to be opened
        /// </summary>
        public FileInfo File
        {
            get { return m_file; }
            // Only the options are writable; the target file is fixed when the args are built.
            private set { m_file = value; }
        }

        /// <summary>
        /// Gets or sets the value whether the operation should be cancelled
        /// </summary>
        public bool Cancel
        {
            get { return m_cancel; }
            set { m_cancel = value; }
        }

        /// <summary>
        /// Gets or sets the value whether the images should be opened
        /// </summary>
        public bool OpenImages
        {
            get { return m_openImages; }
            set { m_openImages = value; }
        }

        /// <summary>
        /// Gets or sets the value whether the annotations should be opened
        /// </summary>
        public bool OpenAnnotations
        {
            get { return m_openAnnotations; }
            set { m_openAnnotations = value; }
        }

        /// <summary>
        /// Gets or sets the page number which should be opened
        /// </summary>
        public int PageNumber
        {
            get { return m_pageNumber; }
            // No range check is made, so a negative or out-of-range number is stored as is.
            set { m_pageNumber = value; }
        }

        /// <summary>
        /// Gets or sets the flag for parent component that a new ImGearPageDisplay should be set when opening an image,
        /// even if there is already another ImGearPage in use.
        /// </summary>
        public bool CreateNewPageDisplayForImage
        {
            get { return m_createNewPageDisplayForImage; }
            set { m_createNewPageDisplayForImage = value; }
        }

        /// <summary>
        /// Gets or sets the flag for parent component that a new ImGearDisplayDocument should be set.
        /// </summary>
        public bool OpenDocument
        {
            get { return m_openDocument; }
            set { m_openDocument = value; }
        }
    }
}
