/*
 * Defines a thumbnail list-box item whose caption, page display, page number and page count are
 * dependency properties that templates and bindings can read. The static constructor registers all
 * four and points the default style key at this type. The item also holds a background worker and
 * a busy flag as plain internal state, with no logic of its own here.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using ImageGear.Core;
using ImageGear.Display;
using ImageGear.Formats;
using System.Windows.Threading;



namespace ImageGear.Windows.Controls
{
	public class ImGearThumbnailListItem : ListBoxItem
	{

		#region Dependency Properties

		/// <summary>
		/// Registered with an empty-string default. Like the other three wrappers, it has only a
		/// getter, so the value is set through SetValue, a binding or a style.
		/// </summary>
		public static readonly DependencyProperty CaptionProperty;
		public string Caption
		{
			get
			{
				return (string)GetValue(CaptionProperty);
			}

		}

		/// <summary>
		/// Registered without metadata, so its default is null until it is assigned.
		/// </summary>
		public static readonly DependencyProperty PageDisplayProperty;
		public ImGearPresentationPageDisplay PageDisplay
		{
			get
			{
				return (ImGearPresentationPageDisplay)GetValue(PageDisplayProperty);
			}

		}

		public static readonly DependencyProperty PageNumberProperty;
		public int PageNumber
		{
			get
			{
				return (int)GetValue(PageNumberProperty);
			}

		}
		/// <summary>
		/// Defaults to 1, while PageNumber defaults to 0.
		/// </summary>
		public static readonly DependencyProperty PageCountProperty;
		public int PageCount
		{
			get
			{
				return (int)GetValue(PageCountProperty);
			}

		}

		#endregion

		#region Construction

		static ImGearThumbnailListItem()
		{
			CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(ImGearThumbnailListItem), new PropertyMetadata(""));
			PageDisplayProperty = DependencyProperty.Register("PageDisplay", typeof(ImGearPresentationPageDisplay), typeof(ImGearThumbnailListItem));
			PageNumberProperty = DependencyProperty.Register("PageNumber", typeof(int), typeof(ImGearThumbnailListItem), new PropertyMetadata(0));
			PageCountProperty = DependencyProperty.Register("PageCount", typeof(int), typeof(ImGearThumbnailListItem), new PropertyMetadata(1));

			// Without this override the item would keep the ListBoxItem style instead of one keyed
			// on ImGearThumbnailListItem.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ImGearThumbnailListItem), new FrameworkPropertyMetadata(typeof(ImGearThumbnailListItem)));


		}

		#endregion
		#region Framework layer

		/// <summary>
		/// Stored and exposed as-is; nothing in this class creates, starts or disposes the worker.
		/// </summary>
		private BackgroundWorker _thumbnailBackgroundWorker;
		private bool _isWorking;

		internal BackgroundWorker ThumbnailBackgroundWorker
		{
			get
			{
				return _thumbnailBackgroundWorker;
			}
			set
			{
				_thumbnailBackgroundWorker = value;
			}
		}

		internal bool IsWorking
		{
			get
			{
				return _isWorking;
			}
			set
			{
				_isWorking = value;
			}
		}
		#endregion
	}
}
