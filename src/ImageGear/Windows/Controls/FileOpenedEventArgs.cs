using System;
using System.Linq;
using System.IO;
using ImageGear.Core;
using ImageGear.Display;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// FileOpenedEventArgs inherits from EventArgs and contains 
    /// end result of the file opening operation
    /// </summary>
    public class FileOpenedEventArgs : EventArgs
    {
        /// <summary>
        /// Each field is set once by the constructor, and the private setters keep the result
        /// read-only for event handlers.
        /// </summary>
        private FileInfo m_file;
        private ImGearPage m_page;
        private ImGearDocument m_document;
        private ImGearAnnotationPage m_artPage;
        private int m_pageNumber;
        
        /// <summary>
        /// Creates a new instance of FileOpenedEventArgs class
        /// </summary>
        /// <param name="file">The file that was opened</param>
        /// <param name="pageNumber">Page number of the opened page</param>
        /// <param name="page">Loaded page object</param>
        /// <param name="document">Loaded ImGearDocument object</param>
        /// <param name="artPage">Loaded AnnotationPage object</param>
        public FileOpenedEventArgs(FileInfo file, int pageNumber, ImGearPage page, ImGearDocument document, ImGearAnnotationPage artPage)
        {
            // Values are stored as given without any checks, so any of the objects may be null.
            this.File = file;
            this.PageNumber = pageNumber;
            this.Page = page;
            this.Document = document;
            this.ARTPage = artPage;
        }
        
        /// <summary>
        /// Gets the file that was opened
        /// </summary>
        public FileInfo File
        {
            get{return m_file;}
            private set { m_file = value; }
        }
        
        /// <summary>
        /// Gets the page number for the visible element in ImGearPageDisplay control
        /// </summary>
        public int PageNumber
        {
            // The number is passed through unchanged; no range check is made here.
            get { return m_pageNumber; }
            private set { m_pageNumber = value; }
        }
        
        /// <summary>
        /// Gets the page object (if opened)
        /// </summary>
        public ImGearPage Page
        {
            get { return m_page; }
            private set { m_page = value; }
        }
        
        /// <summary>
        /// Gets the document object (if opened)
        /// </summary>
        public ImGearDocument Document
        {
            get { return m_document; }
            private set { m_document = value; }
        }

        /// <summary>
        /// Gets the annotation page object (if opened)
        /// </summary>
        public ImGearAnnotationPage ARTPage
        {
            get { return m_artPage; }
            private set { m_artPage = value; }
        }
    }
}
