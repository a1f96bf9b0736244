/*
 * Raises the page view's zoom, scroll, annotation-mark, command-requery, mark-creating and
 * file-open events, and opens a file dropped onto the control. Each public event is backed by a
 * private delegate field, which its accessors update with a lock-free compare-and-swap loop. Most
 * On... raisers re-post themselves to the dispatcher when called off the UI thread, then run the
 * handlers and refresh the view or its annotations. The drop handler builds FileOpeningEventArgs
 * from the file-open properties and lets FileOpening handlers change or cancel them. It then loads
 * an image page and/or annotation page from one stream, installs them in Display, raises
 * FileOpened and calls Update.
 */
namespace ImageGear.Windows.Controls
{
	using ImageGear.ART;
	using ImageGear.Core;
	using ImageGear.Display;
	using ImageGear.Formats;
	using System;
	using System.ComponentModel;
	using System.IO;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Threading;

	public partial class PageView : Control, IImGearCommandManager, IImGearScrollableView
	{
		//--------------------------------------------------------------------------------
		protected void OnPageZoomed(EventArgs e)
		{
			// CheckAccess is false when called from a thread other than the one that owns the
			// control. In that case the same method is queued on the owning Dispatcher with the
			// same args and this call returns at once. Handlers and UpdateIfAutomatic therefore
			// run on the UI thread, and the original caller does not wait for them.
			if (!this.CheckAccess())
			{
				this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<EventArgs>(this.OnPageZoomed), e);
				return;
			}

			if (this.pageZoomed != null)
			{
				this.pageZoomed(this, e);
			}

			// Runs only after every handler has returned, so any state the handlers change is
			// already in place when the view update is attempted.
			this.UpdateIfAutomatic();
		}

		public event EventHandler PageScrolled
		{
			// Lock-free subscribe: take a snapshot of the field and build a new combined delegate
			// from it. Delegates are immutable, so the snapshot itself is never altered.
			// CompareExchange stores the result only if the field still holds the snapshot. Every
			// event accessor in this class follows the same pattern.
			add
			{
				System.EventHandler @delegate = this.pageScrolled;
				System.EventHandler handler2;

				do
				{
					handler2 = @delegate;
					System.EventHandler eventHandler = (System.EventHandler)System.Delegate.Combine(handler2, value);

					// CompareExchange returns the value the field held before the call, which
					// equals handler2 only when the swap took place. If another thread changed the
					// field in between, the loop retries from that newer value, so no concurrent
					// subscription is lost.
					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.pageScrolled, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
			// Mirror of add. Delegate.Remove drops the last occurrence of value from the
			// invocation list and returns the list unchanged when value is not subscribed.
			// Removing the only handler leaves the field null, which the raisers treat as having
			// no subscribers.
			remove
			{
				System.EventHandler @delegate = this.pageScrolled;
				System.EventHandler handler2;

				do
				{
					handler2 = @delegate;
					System.EventHandler eventHandler = (System.EventHandler)System.Delegate.Remove(handler2, value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.pageScrolled, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
		}

		/// <summary>
		/// Same dispatcher marshalling and post-handler update as OnPageZoomed, but raises
		/// PageScrolled.
		/// </summary>
		protected void OnPageScrolled(EventArgs e)
		{
			if (!this.CheckAccess())
			{
				this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<EventArgs>(this.OnPageScrolled), e);

				return;
			}

			if (this.pageScrolled != null)
			{
				this.pageScrolled(this, e);
			}

			this.UpdateIfAutomatic();
		}


		//--------------------------------------------------------------------------------
		public event ImGearARTMarkEventHandler MarkAdded
		{
			add
			{
				ImGearARTMarkEventHandler @delegate = this.markAdded;
				ImGearARTMarkEventHandler handler2;

				do
				{
					handler2 = @delegate;

					ImGearARTMarkEventHandler eventHandler =
					   (ImGearARTMarkEventHandler)System
						  .Delegate.Combine(handler2,
						     value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.markAdded, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
			remove
			{
				ImGearARTMarkEventHandler @delegate = this.markAdded;
				ImGearARTMarkEventHandler handler2;

				do
				{
					handler2 = @delegate;

					ImGearARTMarkEventHandler eventHandler =
					   (ImGearARTMarkEventHandler)System
						  .Delegate.Remove(handler2,
						     value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.markAdded, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
		}


		/// <summary>
		/// Marshals to the UI thread like the other raisers. Handlers run first, and then
		/// annotations are refreshed with false; MarkRemoved also passes false, while the z-order,
		/// selection and change raisers pass true.
		/// </summary>
		protected void OnMarkAdded(ART.ImGearARTMarkEventArgs e)
		{
			if (!this.CheckAccess())
			{
				this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<ART.ImGearARTMarkEventArgs>(this.OnMarkAdded), e);

				return;
			}

			if (this.markAdded != null)
			{
				this.markAdded(this, e);
			}

			this.RefreshAnnotations(false);
		}


		//--------------------------------------------------------------------------------
		public event ImGearARTMarkEventHandler MarkZOrderChanged
		{
			add
			{
				ImGearARTMarkEventHandler @delegate = this.markZOrderChanged;
				ImGearARTMarkEventHandler handler2;

				do
				{
					handler2 = @delegate;

					ImGearARTMarkEventHandler eventHandler =
					   (ImGearARTMarkEventHandler)System
						  .Delegate.Combine(handler2,
						     value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.markZOrderChanged, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
			remove
			{
				ImGearARTMarkEventHandler @delegate = this.markZOrderChanged;
				ImGearARTMarkEventHandler handler2;

				do
				{
					handler2 = @delegate;

					ImGearARTMarkEventHandler eventHandler =
					   (ImGearARTMarkEventHandler)System
						  .Delegate.Remove(handler2,
						     value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.markZOrderChanged, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
		}


		/// <summary>
		/// Same sequence as OnMarkAdded (marshal, run handlers, refresh annotations), but passes
		/// true to RefreshAnnotations.
		/// </summary>
		protected void OnMarkZOrderChanged(ART.ImGearARTMarkEventArgs e)
		{
			if (!this.CheckAccess())
			{
				this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<ART.ImGearARTMarkEventArgs>(this.OnMarkZOrderChanged), e);

				return;
			}

			if (this.markZOrderChanged != null)
			{
				this.markZOrderChanged(this, e);
			}

			this.RefreshAnnotations(true);
		}


		//--------------------------------------------------------------------------------
		public event ImGearARTMarkEventHandler MarkRemoved
		{
			add
			{
				ImGearARTMarkEventHandler @delegate = this.markRemoved;
				ImGearARTMarkEventHandler handler2;

				do
				{
					handler2 = @delegate;

					ImGearARTMarkEventHandler eventHandler =
					   (ImGearARTMarkEventHandler)System
						  .Delegate.Combine(handler2,
						     value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.markRemoved, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
			remove
			{
				ImGearARTMarkEventHandler @delegate = this.markRemoved;
				ImGearARTMarkEventHandler handler2;

				do
				{
					handler2 = @delegate;

					ImGearARTMarkEventHandler eventHandler =
					   (ImGearARTMarkEventHandler)System
						  .Delegate.Remove(handler2,
						     value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.markRemoved, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
		}


		/// <summary>
		/// Same sequence as OnMarkAdded, including the false argument to RefreshAnnotations.
		/// </summary>
		protected void OnMarkRemoved(ART.ImGearARTMarkEventArgs e)
		{
			if (!this.CheckAccess())
			{
				this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<ART.ImGearARTMarkEventArgs>(this.OnMarkRemoved), e);

				return;
			}

			if (this.markRemoved != null)
			{
				this.markRemoved(this, e);
			}

			this.RefreshAnnotations(false);
		}


		//--------------------------------------------------------------------------------
		public event ImGearARTMarkEventHandler MarkSelectionChanged
		{
			add
			{
				ImGearARTMarkEventHandler @delegate = this.markSelectionChanged;
				ImGearARTMarkEventHandler handler2;

				do
				{
					handler2 = @delegate;

					ImGearARTMarkEventHandler eventHandler =
					   (ImGearARTMarkEventHandler)System
						  .Delegate.Combine(handler2,
						     value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.markSelectionChanged, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
			remove
			{
				ImGearARTMarkEventHandler @delegate = this.markSelectionChanged;
				ImGearARTMarkEventHandler handler2;

				do
				{
					handler2 = @delegate;

					ImGearARTMarkEventHandler eventHandler =
					   (ImGearARTMarkEventHandler)System
						  .Delegate.Remove(handler2,
						     value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.markSelectionChanged, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
		}


		/// <summary>
		/// Same sequence as OnMarkZOrderChanged, refreshing annotations with true after the
		/// selection handlers run.
		/// </summary>
		protected void OnMarkSelectionChanged(ART.ImGearARTMarkEventArgs e)
		{
			if (!this.CheckAccess())
			{
				this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<ART.ImGearARTMarkEventArgs>(this.OnMarkSelectionChanged), e);

				return;
			}

			if (this.markSelectionChanged != null)
			{
				this.markSelectionChanged(this, e);
			}

			this.RefreshAnnotations(true);
		}


		//--------------------------------------------------------------------------------
		public event ImGearARTMarkEventHandler MarkChanged
		{
			add
			{
				ImGearARTMarkEventHandler @delegate = this.markChanged;
				ImGearARTMarkEventHandler handler2;

				do
				{
					handler2 = @delegate;

					ImGearARTMarkEventHandler eventHandler =
					   (ImGearARTMarkEventHandler)System
						  .Delegate.Combine(handler2,
						     value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.markChanged, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
			remove
			{
				ImGearARTMarkEventHandler @delegate = this.markChanged;
				ImGearARTMarkEventHandler handler2;

				do
				{
					handler2 = @delegate;

					ImGearARTMarkEventHandler eventHandler =
					   (ImGearARTMarkEventHandler)System
						  .Delegate.Remove(handler2,
						     value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.markChanged, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
		}


		/// <summary>
		/// Same sequence as OnMarkZOrderChanged, refreshing annotations with true after the change
		/// handlers run.
		/// </summary>
		protected void OnMarkChanged(ART.ImGearARTMarkEventArgs e)
		{
			if (!this.CheckAccess())
			{
				this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<ART.ImGearARTMarkEventArgs>(this.OnMarkChanged), e);

				return;
			}

			if (this.markChanged != null)
			{
				this.markChanged(this, e);
			}

			this.RefreshAnnotations(true);
		}


		//--------------------------------------------------------------------------------
		public event EventHandler RequerySuggested
		{
			add
			{
				System.EventHandler @delegate = this.requerySuggested;
				System.EventHandler handler2;

				do
				{
					handler2 = @delegate;
					System.EventHandler eventHandler = (System.EventHandler)System.Delegate.Combine(handler2, value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.requerySuggested, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
			remove
			{
				System.EventHandler @delegate = this.requerySuggested;
				System.EventHandler handler2;

				do
				{
					handler2 = @delegate;
					System.EventHandler eventHandler = (System.EventHandler)System.Delegate.Remove(handler2, value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.requerySuggested, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
		}


		/// <summary>
		/// Unlike the other raisers, this one does not check the dispatcher. Handlers run
		/// synchronously on whichever thread calls it, and no refresh follows.
		/// </summary>
		protected void OnRequerySuggested(EventArgs e)
		{
			if (this.requerySuggested != null)
			{
				this.requerySuggested(this, e);
			}
		}


		//--------------------------------------------------------------------------------
		public event ImGearMarkCreatingEventHandler MarkCreating
		{
			add
			{
				ImGearMarkCreatingEventHandler @delegate = this.markCreating;
				ImGearMarkCreatingEventHandler handler2;

				do
				{
					handler2 = @delegate;

					ImGearMarkCreatingEventHandler eventHandler =
					   (ImGearMarkCreatingEventHandler)System.Delegate
					      .Combine(handler2, value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.markCreating, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
			remove
			{
				ImGearMarkCreatingEventHandler @delegate = this.markCreating;
				ImGearMarkCreatingEventHandler handler2;

				do
				{
					handler2 = @delegate;

					ImGearMarkCreatingEventHandler eventHandler =
					   (ImGearMarkCreatingEventHandler)System.Delegate
					      .Remove(handler2, value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.markCreating, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
		}


		/// <summary>
		/// Handlers run synchronously on the calling thread and share one args instance. Any values
		/// they set on e are therefore visible to the caller once this returns; no dispatcher
		/// marshalling or refresh happens here.
		/// </summary>
		internal void RaiseMarkCreating(ImGearMarkCreatingEventArgs e)
		{
			if (this.markCreating != null)
			{
				this.markCreating(this, e);
			}
		}


		//--------------------------------------------------------------------------------
		public ScrollBarIncrement HorizontalSmallChange
		{
			// Read-only view of the backing field; there is no setter for any of the four scroll
			// increments.
			get
			{
				return this.horizontalSmallChange;
			}
		}

		public ScrollBarIncrement HorizontalLargeChange
		{
			get
			{
				return this.horizontalLargeChange;
			}
		}


		public ScrollBarIncrement VerticalSmallChange
		{
			get
			{
				return this.verticalSmallChange;
			}
		}

		public ScrollBarIncrement VerticalLargeChange
		{
			get
			{
				return this.verticalLargeChange;
			}
		}

		/// <summary>
		/// Raised by PageView_Drop before the file is read. Handlers may change the open options
		/// carried on the args, or set Cancel to stop the open.
		/// </summary>
		public event EventHandler<FileOpeningEventArgs> FileOpening
		{
			add
			{
				EventHandler<FileOpeningEventArgs> @delegate = this.fileOpening;
				EventHandler<FileOpeningEventArgs> handler2;

				do
				{
					handler2 = @delegate;

					EventHandler<FileOpeningEventArgs> eventHandler =
					   (EventHandler<FileOpeningEventArgs>)System
						  .Delegate.Combine(handler2,
						     value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.fileOpening, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
			remove
			{
				EventHandler<FileOpeningEventArgs> @delegate = this.fileOpening;
				EventHandler<FileOpeningEventArgs> handler2;

				do
				{
					handler2 = @delegate;

					EventHandler<FileOpeningEventArgs> eventHandler =
					   (EventHandler<FileOpeningEventArgs>)System
						  .Delegate.Remove(handler2,
						     value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.fileOpening, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
		}

		/// <summary>
		/// Raised by PageView_Drop after any loaded page and annotation page are placed in Display,
		/// and before Update. The page, document and annotation page in its args may each be null.
		/// </summary>
		public event EventHandler<FileOpenedEventArgs> FileOpened
		{
			add
			{
				EventHandler<FileOpenedEventArgs> @delegate = this.fileOpened;
				EventHandler<FileOpenedEventArgs> handler2;

				do
				{
					handler2 = @delegate;

					EventHandler<FileOpenedEventArgs> eventHandler =
					   (EventHandler<FileOpenedEventArgs>)System
						  .Delegate.Combine(handler2,
						     value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.fileOpened, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
			remove
			{
				EventHandler<FileOpenedEventArgs> @delegate = this.fileOpened;
				EventHandler<FileOpenedEventArgs> handler2;

				do
				{
					handler2 = @delegate;

					EventHandler<FileOpenedEventArgs> eventHandler =
					   (EventHandler<FileOpenedEventArgs>)System
						  .Delegate.Remove(handler2,
						     value);

					@delegate = System.Threading.Interlocked
					   .CompareExchange(ref this.fileOpened, eventHandler, handler2);
				}
				while (@delegate != handler2);
			}
		}


		#region File Open Related Properties

		/// <summary> Indicates if drop file is enabled</summary>
		[Category("File Open Options")]
		public bool DragDropOpen
		{
			// Backed by a dependency property; PageView_Drop ignores every drop while this is
			// false.
			get
			{
				return (bool)GetValue(DragDropOpenProperty);
			}
			set
			{
				SetValue(DragDropOpenProperty, value);
			}
		}

		/// <summary> Indicates the file will be tried to open as a base image </summary>
		[Category("File Open Options")]
		public bool OpenImages
		{
			get
			{
				return (bool)GetValue(OpenImagesProperty);
			}
			set
			{
				SetValue(OpenImagesProperty, value);
			}
		}

		/// <summary> Indicates the file will be tried to open as annotations </summary>
		[Category("File Open Options")]
		public bool OpenAnnotations
		{
			get
			{
				return (bool)GetValue(OpenAnnotationsProperty);
			}
			set
			{
				SetValue(OpenAnnotationsProperty, value);
			}
		}

		/// <summary> Indicates what page to open. Pages are 
		/// numbered starting from 0.</summary>
		[Category("File Open Options")]
		public int DefaultPageNumber
		{
			// PageView_Drop copies this into FileOpeningEventArgs.PageNumber. That number then
			// selects the page used for both the image load and the annotation load.
			get
			{
				return (int)GetValue(DefaultPageNumberProperty);
			}
			set
			{
				SetValue(DefaultPageNumberProperty, value);
			}
		}

		/// <summary> Indicates if image will be opened in a new PageDisplay or in existing one</summary>
		[Category("File Open Options")]
		public bool CreateNewPageDisplayForImage
		{
			// When this is false and a Display already exists, a drop replaces Display.Page
			// instead of creating a new ImGearPresentationPageDisplay.
			get
			{
				return (bool)GetValue(CreateNewPageDisplayForImageProperty);
			}
			set
			{
				SetValue(CreateNewPageDisplayForImageProperty, value);
			}
		}

		/// <summary>
		/// When true, a dropped image is loaded as a whole document and the page is taken from it.
		/// FileOpened can then report the document alongside the page.
		/// </summary>
		[Category("File Open Options")]
		public bool OpenDocument
		{
			get
			{
				return (bool)GetValue(OpenDocumentProperty);
			}
			set
			{
				SetValue(OpenDocumentProperty, value);
			}
		}
		#endregion

		#region Drop To Open Handling
        /// <summary>
        /// Does nothing unless the drag carries a file list and DragDropOpen is true. Only the
        /// first dropped path is opened; any further paths are ignored.
        /// </summary>
        private void PageView_Drop(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(DataFormats.FileDrop) || !DragDropOpen)
				return;

			String[] files = e.Data.GetData(DataFormats.FileDrop) as String[];
			FileInfo file = new FileInfo(files[0]);
			// The args start from the control's file-open properties, so FileOpening handlers see
			// those defaults and may override them for this drop alone.
			FileOpeningEventArgs eArgs = new FileOpeningEventArgs(file);

			eArgs.OpenImages = OpenImages;
			eArgs.OpenAnnotations = OpenAnnotations;
            eArgs.OpenDocument = OpenDocument;
			eArgs.CreateNewPageDisplayForImage = CreateNewPageDisplayForImage;
			eArgs.PageNumber = DefaultPageNumber;
			if (fileOpening != null)
			{
				fileOpening(this, eArgs);

				// A cancelled open returns before the file is touched, so FileOpened is not raised
				// and the view is left as it was.
				if (eArgs.Cancel)
					return;
			}

			ImGearPage iPage = null;
            ImGearDocument iDoc = null;
			ImGearAnnotationPage iArtPage = null;

			// One read stream serves both the image load and the annotation load. It is closed
			// when this block ends, before Display is changed.
			using (FileStream fs = file.OpenRead())
			{
				if (eArgs.OpenImages)
				{
					// Any ImGearException from detection or loading is swallowed and iPage stays
					// null. A file that is not an image can still go on to be opened for its
					// annotations.
					try
					{
						IImGearFormat iFormat = ImGearFileFormats.Detect(fs);

						if (iFormat.ID != ImGearFormats.ImGearFFUnknown || eArgs.OpenImages)
						{
                            if (eArgs.OpenDocument)
                            {
                                // The whole document is loaded, and PageNumber, counted from 0,
                                // indexes its Pages; for example, PageNumber 2 selects the third
                                // page.
                                iDoc = ImGearFileFormats.LoadDocument(fs, 0, -1);
                                iPage = iDoc.Pages[eArgs.PageNumber];
                            }
                            else
                            {
                                // Without OpenDocument only the requested page is read, and iDoc
                                // stays null.
                                iPage = ImGearFileFormats.LoadPage(fs, eArgs.PageNumber);
                            }
                        }
					}
					catch (ImGearException)
					{
					}
				}

				if (eArgs.OpenAnnotations)
				{
					System.Type type;

					// Prepare the Assembly Qualified name that will be used to GetType
					// Add the Member's Namespace + Class + "," + Class's Assembly name + ", Version=" 
					// + Class's Version Number + Public Key
					string typeName = "ImageGear.ART.PdfConverter, ImageGear" + ImGearVersion.Major.ToString() + ".Formats.Pdf";

					typeName += ", Version=" + String.Join(".", new string[] {
						ImGearVersion.Major.ToString(),
						ImGearVersion.Minor.ToString(),
						ImGearVersion.Build.ToString(),
						ImGearVersion.Revision.ToString() });

					typeName += ", Culture=neutral";
					typeName += ", PublicKeyToken=c7082031a257fdcd";

					// With throwOnError set to false, Type.GetType returns null instead of
					// throwing when the assembly or the type cannot be resolved.
					type = Type.GetType(typeName, false);
					
					// When the converter type cannot be resolved, ImGearException.ThrowError is
					// called with the plugin error code and the expected plugin name. This call
					// sits outside the try below, so an exception raised here is not swallowed by
					// it.
					if (type == null)
					{
						ImGearException.ThrowError(ImGearErrorCodes.GenericFormatsPlugin, "ImageGear" + ImGearVersion.Major.ToString() + ".Pdf");
					}

					try
					{
						// Annotation load failures are swallowed like image failures, which leaves
						// iArtPage null.
						iArtPage = LoadAnnotationPage(fs, iPage, eArgs);
					}
					catch (ImGearException)
					{
					}
				}
			}

			if (iPage != null)
			{
				// A new display is created when requested or when none exists. Otherwise the
				// existing display keeps its settings and only its Page is replaced.
				if (eArgs.CreateNewPageDisplayForImage || this.Display == null)
					this.Display = new ImGearPresentationPageDisplay(iPage);
				else
					this.Display.Page = iPage;
			}
			if (iArtPage != null)
			{
				// Annotations are attached only when a display exists, either one from before the
				// drop or one just created for iPage.
				if (this.Display != null)
					this.Display.ARTPage = iArtPage;
			}

			if (fileOpened != null)
			{
				// The page, document and annotation page are passed even when null, so handlers
				// must check each one.
				FileOpenedEventArgs foevent = new FileOpenedEventArgs(file, eArgs.PageNumber, iPage, iDoc, iArtPage);
				fileOpened(this, foevent);
			}

			// After a new image page the view is updated with false; when only annotations were
			// loaded it is updated with true. If nothing loaded, no update is made.
			if (iPage != null)
				Update(false);
			else if (iArtPage != null)
				Update(true);
		}

        /// <summary>
        /// Annotations are read only when there is somewhere to show them: a freshly loaded image
        /// page or an existing Display. Otherwise null is returned without touching the stream.
        /// </summary>
        private ImGearAnnotationPage LoadAnnotationPage(FileStream fs, ImGearPage iPage, FileOpeningEventArgs eArgs)
        {
            ImGearAnnotationPage iArtPage;

            if (iPage != null || this.Display != null)
            {
                // The image load may have moved the stream position, so it is rewound to the start
                // before the annotations are read from the same file.
                fs.Seek(0, SeekOrigin.Begin);
                iArtPage = ImGearART.LoadPage(fs, eArgs.PageNumber);
            }
            else
                iArtPage = null;
            
            return iArtPage;
        }
        #endregion
    }
}
