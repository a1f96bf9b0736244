/*
 * Turns a bound ItemsSource into a flat list of ImGearThumbnailPage entries, one per page, for a
 * thumbnail control to enumerate. On each ItemsSource change, the adapter unhooks the old
 * collection and rebuilds the list. It expands documents, streams and paths to existing files into
 * every page, adds a single page as one entry, and then raises a Reset notification. If the source
 * collection raises its own change events, the adapter reassigns ItemsSource to force a full
 * rebuild. ImGearThumbnailPage pairs a source object with a page number and caption and compares
 * by source reference and page number; the markup extension builds one from XAML.
 */
using ImageGear.Core;
using ImageGear.Display;
using ImageGear.Formats;
using ImageGear.Formats.PDF;


using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using System.IO;



namespace ImageGear.Windows.Controls
{
	/// <summary>
	/// Create a collection of ImGearThumbnailPage objects; only set the thumbnail 
	/// ItemsSource  to the created collection
	/// </summary>
	public class ImGearThumbnailMultiPageAdapter : DependencyObject, IEnumerable<ImGearThumbnailPage>, System.Collections.Specialized.INotifyCollectionChanged
	{
		/// <summary>
		/// Rebuilt from scratch on every ItemsSource change, and enumeration returns this list
		/// directly.
		/// </summary>
		private List<ImGearThumbnailPage> _pageList = new List<ImGearThumbnailPage>();

		/// <summary>
		/// Raised as a reset each time the list of thumbnail pages is rebuilt, so that bound controls show the new list.
		/// </summary>
		public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;

		/// <summary>
		/// ItemsSourceProperty
		/// </summary>
		public static readonly DependencyProperty ItemsSourceProperty =
			DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ImGearThumbnailMultiPageAdapter), new PropertyMetadata(null, OnItemsSourceChanged));

		/// <summary>
		/// Gets or sets a collection used to generate the panel's content. Create 
		/// ImGearThumbnailPage objects from these sources
		/// </summary>
		public IEnumerable ItemsSource
		{
			get { return GetValue(ItemsSourceProperty) as IEnumerable; }
			set { SetValue(ItemsSourceProperty, value); }
		}


		private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The list is cleared and the old collection unsubscribed before anything else, so a
			// rebuild neither keeps stale pages nor subscribes the handler twice.
			ImGearThumbnailMultiPageAdapter adapter = d as ImGearThumbnailMultiPageAdapter;

			//Clear list
			adapter._pageList.Clear();

			//Remove First
			if (e.OldValue is System.Collections.Specialized.INotifyCollectionChanged)
				((System.Collections.Specialized.INotifyCollectionChanged)(e.OldValue)).CollectionChanged -= adapter.ItemsSource_CollectionChanged;

			//Check ItemsSource is null
			if (adapter.ItemsSource == null)
			{
				// A null source still raises Reset, so bound controls empty their view.
				adapter.RaiseCollectionReset();
				return;
			}

			//Then register to observe item source collection change event
			if (adapter.ItemsSource is System.Collections.Specialized.INotifyCollectionChanged)
				((System.Collections.Specialized.INotifyCollectionChanged)(adapter.ItemsSource)).CollectionChanged += adapter.ItemsSource_CollectionChanged;

			//Create list of thumbnail pages from ItemsSource collection
			foreach (object item in adapter.ItemsSource)
			{
				// Example: a thumbnail-page item whose Source is a three-page document becomes
				// three entries numbered 0, 1 and 2 with that item's caption; the item's own
				// PageNumber is not kept.
				object source = item;
				string caption = "";
				//Check is collection item is also thumb page
				if (source is ImGearThumbnailPage)
				{
					source = ((ImGearThumbnailPage)item).Source;
					caption = ((ImGearThumbnailPage)item).Caption;
				}

				// If reading a page count or opening the file throws, that item is skipped and the
				// loop moves on. Items of other types, and paths to missing files, add nothing.
				try
				{
					if (source is ImGearPage)
					{
						// A single page gets page number 0.
						adapter._pageList.Add(new ImGearThumbnailPage(source, caption));
					}
					else if (source is ImGearDocument)
					{
						int pageCount = ((ImGearDocument)source).Pages.Count;
						for (int i = 0; i < pageCount; i++)
						{
							ImGearThumbnailPage page = new ImGearThumbnailPage(source, i, caption);
							adapter._pageList.Add(page);
						}
					}
					else if (source is Stream)
					{
						int pageCount = ImGearFileFormats.GetPageCount((Stream)source);
						for (int i = 0; i < pageCount; i++)
						{
							ImGearThumbnailPage page = new ImGearThumbnailPage(source, i, caption);
							adapter._pageList.Add(page);
						}
					}
					else if (source is string && File.Exists((string)source))
					{
						int pageCount = 1;
						// The page count is read through a temporary read-only stream opened with
						// FileShare.ReadWrite, but each entry stores the path string, not this
						// stream.
						using (FileStream stream = new FileStream(source.ToString(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						{
							pageCount = ImGearFileFormats.GetPageCount(stream);
							stream.Close();
						}
						for (int i = 0; i < pageCount; i++)
						{
							ImGearThumbnailPage page = new ImGearThumbnailPage(source, i, caption);
							adapter._pageList.Add(page);
						}
					}
				}
				catch (Exception)
				{

				}
			}
			// One Reset is raised per rebuild, after all items are added, rather than one
			// notification per page.
			adapter.RaiseCollectionReset();
		}

		private void RaiseCollectionReset()
		{
			if (CollectionChanged != null)
				CollectionChanged(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// Setting null first is what makes the second assignment fire OnItemsSourceChanged,
		/// because reassigning the same reference would not change the property. The null step
		/// unhooks this handler and raises a Reset. The second step resubscribes and rebuilds.
		/// </summary>
		private void ItemsSource_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			IEnumerable tmp = ItemsSource;
			ItemsSource = null;
			ItemsSource = tmp;
		}

		#region IEnumerable<ImGearThumbnailPage> Members

		public IEnumerator<ImGearThumbnailPage> GetEnumerator()
		{
			return _pageList.GetEnumerator();
		}
		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{

			return _pageList.GetEnumerator();
		}
		#endregion
	}

	/// <summary>
	/// Thumbs match pages from a multi-page image (document) or specific images (pages)
	/// </summary>
	public class ImGearThumbnailPage
	{

		#region Data members

		object _source;
		int _pageNumber;
		string _caption;

		#endregion

		#region Construction
		public ImGearThumbnailPage(object source)
		{
			_source = source;
		}

		public ImGearThumbnailPage(object source, int pageNumber)
		{
			_source = source;
			_pageNumber = pageNumber;
		}
		public ImGearThumbnailPage(object source, string caption)
		{
			_source = source;
			_caption = caption;
		}

		public ImGearThumbnailPage(object source, int pageNumber, string caption)
		{
			_source = source;
			_pageNumber = pageNumber;
			_caption = caption;
		}
		#endregion

		#region Public properties

		public object Source
		{
			get
			{
				return _source;
			}
		}

		public int PageNumber
		{
			get
			{
				return _pageNumber;
			}
		}

		public string Caption
		{
			get
			{
				return _caption;
			}
		}

		#endregion

		#region Overridden methods
		/// <summary>
		/// Example: a Source with hash 12 and PageNumber 5 gives 12 ^ 5 = 9. A null Source gives 0
		/// whatever the page number is.
		/// </summary>
		public override int GetHashCode()
		{
			if (Source != null)
				return Source.GetHashCode() ^ PageNumber;
			return 0;
		}

		public override bool Equals(object obj)
		{
			if (object.ReferenceEquals(obj, null))
			{
				return false;
			}
			if (obj is ImGearThumbnailPage)
			{
				ImGearThumbnailPage tmp = obj as ImGearThumbnailPage;
				// Both Source values are typed object, so == compares references: two equal path
				// strings that are distinct instances count as different pages.
				if (tmp.Source == this.Source &&
					tmp.PageNumber == this.PageNumber)
				{
					return true;
				}
			}
			return false;
		}

		public bool Equals(ImGearThumbnailPage other)
		{
			if (object.ReferenceEquals(other, null))
			{
				return false;
			}
			if (other.Source == this.Source &&
				other.PageNumber == this.PageNumber)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Both-null yields true and one-null yields false before Equals is called, so neither side
		/// is dereferenced when it is null.
		/// </summary>
		public static bool operator ==(ImGearThumbnailPage thumbnailPage1, ImGearThumbnailPage thumbnailPage2)
		{
			if (object.ReferenceEquals(thumbnailPage1, null))
			{
				return object.ReferenceEquals(thumbnailPage2, null);
			}
			if (object.ReferenceEquals(thumbnailPage2, null))
				return false;
			return thumbnailPage1.Equals(thumbnailPage2);
		}

		public static bool operator !=(ImGearThumbnailPage thumbnailPage1, ImGearThumbnailPage thumbnailPage2)
		{
			if (object.ReferenceEquals(thumbnailPage1, null))
			{
				return !object.ReferenceEquals(thumbnailPage2, null);
			}
			if (object.ReferenceEquals(thumbnailPage2, null))
				return true;
			return !(thumbnailPage1.Equals(thumbnailPage2));
		}
		#endregion
	}

	/// <summary>
	/// Markup extension to setup ImGearThumbnailPage
	/// </summary>
	public class ImGearThumbnailPageExtension : MarkupExtension
	{
		object _source;
		int _pageNumber;
		string _caption;

		public ImGearThumbnailPageExtension()
		{

		}

		public object Source
		{
			get
			{
				return _source;
			}
			set
			{
				_source = value;
			}
		}

		public int PageNumber
		{
			get
			{
				return _pageNumber;
			}
			set
			{
				_pageNumber = value;
			}
		}

		public string Caption
		{
			get
			{
				return _caption;
			}
			set
			{
				_caption = value;
			}
		}

		/// <summary>
		/// Unset properties pass through with their defaults, so an extension given only Source
		/// yields page 0 with a null caption.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return new ImGearThumbnailPage(Source, PageNumber, Caption);
		}
	}
}
