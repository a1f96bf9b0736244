/*
 * A WPF ListBox that shows document pages as thumbnails. Each container it prepares starts a
 * BackgroundWorker; a semaphore lets at most three of them run at once. The worker loads or takes
 * the page, shrinks it to fit ItemWidth by ItemHeight, and stores it with its mark scale in an LRU
 * cache. Finished results queue in pendingRequests, and a 20 ms dispatcher timer applies up to
 * eight per tick on the UI thread, giving each container its caption, page number, page count and
 * page display. Selecting an item builds SelectedPageDisplay from the full page, through a second
 * LRU cache and its own worker unless the item already holds an in-memory page or document, and
 * preloads the two neighbours. Annotation pages are kept per thumbnail in artPages, filled through
 * the MarksLoading event, and edits made in the selected display are copied back to its thumbnail.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using PageBindings;

using ImageGear.ART;
using ImageGear.Core;
using ImageGear.Display;
using ImageGear.Formats;
using ImageGear.Formats.PDF;
using ImageGear.Processing;


namespace ImageGear.Windows.Controls
{

    /// <summary>
    /// A ListBox whose containers are ImGearThumbnailListItem. Every command it exposes is created
    /// with this list as its third argument, and it raises RequerySuggested whenever the selection
    /// or the item collection changes.
    /// </summary>
    public class ImGearThumbnailList : ListBox, IImGearCommandManager
    {
        /// <summary>
        /// Index in Items of the item last handled by OnSelectionChanged, or -1 when nothing is
        /// selected. Completion handlers compare a request's ItemIndex against it, so a result for
        /// an item that is no longer selected is dropped.
        /// </summary>
        int selectedItemIndex = -1;
        /// <summary>
        /// Thumbnail-sized pages with their mark scale and page count, keyed by thumbnail page.
        /// Each Add passes the GetPageSize byte count of the stored page against the 100000000
        /// capacity given here.
        /// </summary>
        private LruCache<ImGearThumbnailPage, ImGearThumbnailList.PageCacheEntry> pageInfoCache = new LruCache<ImGearThumbnailPage, ImGearThumbnailList.PageCacheEntry>(100000000); // 100 Mb
        /// <summary>
        /// Annotation page for each thumbnail page. It is filled by LoadARTPage, updated by
        /// ArtPageNotifier_ValueChanged through LockedSetItem, and handed out read-only as
        /// ARTPageCache.
        /// </summary>
        private ImGearReadOnlyDictionary<ImGearThumbnailPage, ImGearARTPage> artPages = new ImGearReadOnlyDictionary<ImGearThumbnailPage,ImGearARTPage>(new Dictionary<ImGearThumbnailPage,ImGearARTPage>());
        /// <summary>
        /// Full-size pages for the selected item and its preloaded neighbours, sized the same way
        /// as pageInfoCache and kept separate from the shrunk thumbnails.
        /// </summary>
        private LruCache<ImGearThumbnailPage, ImGearPage> pageCache = new LruCache<ImGearThumbnailPage, ImGearPage>(100000000); // 100 Mb
        /// <summary>
        /// This flag and conversionChecked memoize IsConversionSupported, so CheckConversionSupport
        /// runs at most once per list.
        /// </summary>
        private bool conversionSupported;
        private bool conversionChecked;
        /// <summary>
        /// Binding on the current SelectedPageDisplay whose ValueChanged leads to
        /// ArtPageNotifier_ValueChanged. ShowSelectedPage unhooks and replaces it each time the
        /// selected display is rebuilt.
        /// </summary>
        private SourceBinding artPageNotifier;
        /// <summary>
        /// Created with no free slots and a maximum of three. The constructor releases all three,
        /// each thumbnail worker takes one in DoWork, and backgroundWorker_RunWorkerCompleted gives
        /// it back on both the cancelled and the finished path.
        /// </summary>
        private Semaphore workerSemaphore = new Semaphore(0,3);
        /// <summary>
        /// Loaded thumbnail results waiting to be applied. RunWorkerCompleted adds to it, the timer
        /// drains it, and CancelLoading removes entries for a recycled container; all of these run
        /// on the dispatcher thread.
        /// </summary>
        private List<PageLoadRequest> pendingRequests = new List<PageLoadRequest>();

        /// <summary>
        /// Lazily created by the matching command properties and then reused, so every read of a
        /// property returns the same command object.
        /// </summary>
        private ImGearDelegateCommand scrollToFirstItemCommand;
        private ImGearDelegateCommand scrollToLastItemCommand;
        private ImGearDelegateCommand scrollToPreviousPageCommand;
        private ImGearDelegateCommand scrollToNextPageCommand;
        private ImGearDelegateCommand scrollToPreviousBandCommand;
        private ImGearDelegateCommand scrollToNextBandCommand;
        private ImGearDelegateCommand selectFirstItemCommand;
        private ImGearDelegateCommand selectLastItemCommand;
        private ImGearDelegateCommand selectPreviousItemCommand;
        private ImGearDelegateCommand selectNextItemCommand;
        private ImGearDelegateCommand selectPreviousBandItemCommand;
        private ImGearDelegateCommand selectNextBandItemCommand;

        /// <summary>
        /// Makes the control look up its template from the theme style keyed by this type rather
        /// than the ListBox style.
        /// </summary>
        static ImGearThumbnailList()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImGearThumbnailList), new FrameworkPropertyMetadata(typeof(ImGearThumbnailList)));
        }

        /// <summary>
        /// The constructor opens the worker semaphore and starts the timer that applies loaded
        /// thumbnails. Setting DataContext to this lets template bindings reach the list's own
        /// properties. The trace level is a static setting, so lowering it to Critical affects
        /// data-binding tracing for the whole application.
        /// </summary>
        public ImGearThumbnailList()
        {
            this.DataContext = this;
            PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Critical;
            // Opens the three worker slots; until this runs, every backgroundWorker_DoWork would
            // block in WaitOne.
            workerSemaphore.Release(3);

            // Background priority keeps the tick from competing with input and rendering. The
            // timer starts at once, restarts on Loaded and stops on Unloaded, so queued results
            // are applied only while the control is in a tree.
            DispatcherTimer timer = new DispatcherTimer(DispatcherPriority.Background, this.Dispatcher);
            timer.Interval = TimeSpan.FromMilliseconds(20);
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
            this.Loaded += delegate { timer.Start(); };
            this.Unloaded += delegate { timer.Stop(); };
        }

        /// <summary>
        /// Does nothing while the queue is empty, so an idle timer costs only the count check.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (pendingRequests.Count > 0)
            {
                ProcessPendingRequests();
            }
        }

        #region Properties

        /// <summary>Returns the ItemsSource property value.</summary>
        public new System.Collections.IEnumerable ItemsSource
        {
            // Only a getter: the new modifier hides the base setter for code typed as this list,
            // while assigning through the base type or the ItemsSourceProperty binding still sets
            // it.
            get
            {
                return base.ItemsSource;
            }
        }

        /// <summary>
        /// Brushes and border thickness for the thumbnail containers, with their defaults; the
        /// shown code reads none of them directly, so they reach the items only through the
        /// control's style.
        /// </summary>
        public static readonly DependencyProperty ItemBackgroundProperty =
            DependencyProperty.Register("ItemBackground", typeof(Brush),
            typeof(ImGearThumbnailList), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));

        public Brush ItemBackground
        {
            get { return (Brush)GetValue(ItemBackgroundProperty); }
            set { SetValue(ItemBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ItemCaptionBackgroundProperty =
            DependencyProperty.Register("ItemCaptionBackground", typeof(Brush),
            typeof(ImGearThumbnailList), new PropertyMetadata(new SolidColorBrush(Colors.Transparent)));

        public Brush ItemCaptionBackground
        {
            get { return (Brush)GetValue(ItemCaptionBackgroundProperty); }
            set { SetValue(ItemCaptionBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ItemCaptionForegroundProperty =
            DependencyProperty.Register("ItemCaptionForeground", typeof(Brush),
            typeof(ImGearThumbnailList), new PropertyMetadata(
            new SolidColorBrush(Color.FromArgb(255, 0, 0, 153))));

        public Brush ItemCaptionForeground
        {
            get { return (Brush)GetValue(ItemCaptionForegroundProperty); }
            set { SetValue(ItemCaptionForegroundProperty, value); }
        }

        public static readonly DependencyProperty ItemBorderBrushProperty =
            DependencyProperty.Register("ItemBorderBrush", typeof(Brush),
            typeof(ImGearThumbnailList), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        public Brush ItemBorderBrush
        {
            get { return (Brush)GetValue(ItemBorderBrushProperty); }
            set { SetValue(ItemBorderBrushProperty, value); }
        }

        public static readonly DependencyProperty ItemBorderThicknessProperty =
            DependencyProperty.Register("ItemBorderThickness", typeof(Thickness),
            typeof(ImGearThumbnailList), new PropertyMetadata(new Thickness(2.0)));

        public Thickness ItemBorderThickness
        {
            get { return (Thickness)GetValue(ItemBorderThicknessProperty); }
            set { SetValue(ItemBorderThicknessProperty, value); }
        }

        /// <summary>
        /// Captured into each PageLoadRequest when a container is prepared and used as the box a
        /// thumbnail is shrunk to fit. An existing pageInfoCache entry is not rescaled when this
        /// value later changes. ScrollIntoView also uses it with XSpacing as the width of one band.
        /// </summary>
        public static readonly DependencyProperty ItemWidthProperty =
            DependencyProperty.Register("ItemWidth", typeof(double),
            typeof(ImGearThumbnailList), new PropertyMetadata(128.0));

        public double ItemWidth
        {
            get { return (double)GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }

        /// <summary>
        /// Height of the thumbnail box; it bounds the shrink scale together with ItemWidth, and
        /// with YSpacing it gives the height of one band in ScrollIntoView.
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty =
            DependencyProperty.Register("ItemHeight", typeof(double),
            typeof(ImGearThumbnailList), new PropertyMetadata(144.0));

        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        /// <summary>
        /// Gap between bands in ScrollIntoView, so one horizontal band is ItemWidth plus XSpacing
        /// wide.
        /// </summary>
        public static readonly DependencyProperty XSpacingProperty =
            DependencyProperty.Register("XSpacing", typeof(double),
            typeof(ImGearThumbnailList), new PropertyMetadata(4.0));

        public double XSpacing
        {
            get { return (double)GetValue(XSpacingProperty); }
            set { SetValue(XSpacingProperty, value); }
        }

        public static readonly DependencyProperty YSpacingProperty =
            DependencyProperty.Register("YSpacing", typeof(double),
            typeof(ImGearThumbnailList), new PropertyMetadata(4.0));

        public double YSpacing
        {
            get { return (double)GetValue(YSpacingProperty); }
            set { SetValue(YSpacingProperty, value); }
        }

        /// <summary>
        /// Margin around the items, left and top 5 by default. ScrollIntoView does not include it
        /// in its offsets.
        /// </summary>
        public static readonly DependencyProperty ItemsMarginProperty =
            DependencyProperty.Register("ItemsMargin", typeof(Thickness),
            typeof(ImGearThumbnailList), new PropertyMetadata(new Thickness(5.0, 5.0, 0.0, 0.0)));

        public Thickness ItemsMargin
        {
            get { return (Thickness)GetValue(ItemsMarginProperty); }
            set { SetValue(ItemsMarginProperty, value); }
        }

        /// <summary>
        /// Defaults to true; only a change to false has an effect, through
        /// OnCacheItemContainersChanged.
        /// </summary>
        public static readonly DependencyProperty CacheItemContainersProperty =
            DependencyProperty.Register("CacheItemContainers", typeof(bool),
            typeof(ImGearThumbnailList), new PropertyMetadata(true,new PropertyChangedCallback(OnCacheItemContainersChanged)));

        /// <summary>
        /// Turning caching off refreshes the item view, so containers are generated and prepared
        /// again and each one starts a new thumbnail load.
        /// </summary>
        private static void OnCacheItemContainersChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue)
            {
                ImGearThumbnailList list = obj as ImGearThumbnailList;
                list.Items.Refresh();
            }
        }

        public bool CacheItemContainers
        {
            get { return (bool)GetValue(CacheItemContainersProperty); }
            set { SetValue(CacheItemContainersProperty, value); }
        }

        /// <summary>
        /// Full-size page display for the selected item, rebuilt by ShowSelectedPage and set to
        /// null when the full page cannot be found after loading.
        /// </summary>
        public static readonly DependencyProperty SelectedPageDisplayProperty =
            DependencyProperty.Register("SelectedPageDisplay", typeof(ImGearPresentationPageDisplay),
            typeof(ImGearThumbnailList), new PropertyMetadata(null));

        public ImGearPresentationPageDisplay SelectedPageDisplay
        {
            get { return (ImGearPresentationPageDisplay)GetValue(SelectedPageDisplayProperty); }
            set { SetValue(SelectedPageDisplayProperty, value); }
        }
        #endregion

        #region Selection

        /// <summary>
        /// Rebuilds SelectedPageDisplay for the new selection, either directly or through a
        /// background load, and preloads the neighbouring pages.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // Raised first so command CanExecute states follow the new selection even when no page
            // is shown.
            OnRequerySuggested(EventArgs.Empty);

            // Covers a change that only removes items yet leaves a SelectedItem at another index.
            // With items 2 and 5 selected and selectedItemIndex 2, deselecting item 2 leaves
            // SelectedItem at index 5; 5 differs from 2 and RemovedItems has one entry, so the
            // page at 5 is shown.
            bool selectionMoved = this.SelectedItem != null && this.Items.IndexOf(this.SelectedItem) != selectedItemIndex && e.RemovedItems.Count > 0;
            if (e.AddedItems.Count > 0 || selectionMoved)
            {
                object item = null;
                if (selectionMoved)
                    item = this.SelectedItem;
                else
                    item = e.AddedItems[0];

                // Plain items are wrapped in a new ImGearThumbnailPage, so the same item yields a
                // fresh wrapper each time it is selected.
                ImGearThumbnailPage page = null;
                if (item is ImGearThumbnailPage)
                    page = item as ImGearThumbnailPage;
                else if (item != null)
                    page = new ImGearThumbnailPage(item);

                if (page != null)
                {
                    PageLoadRequest request = new PageLoadRequest();
                    request.ThumbnailPage = page;
                    // IndexOf returns the first match, so an item that appears twice is always
                    // treated as its first occurrence.
                    request.ItemIndex = this.Items.IndexOf(item);
                    selectedItemIndex = request.ItemIndex;

                    object source = request.ThumbnailPage.Source;
                    // In-memory sources need no loading: the page is shown at once, no worker runs
                    // and no neighbours are preloaded.
                    if (source is ImGearPage || source is ImGearDocument)
                    {
                        // Locks the source object itself, the same monitor every worker holds
                        // while it reads that source, so artPages is read here without racing a
                        // load of the same source.
                        lock (source)
                        {
                            if (artPages.ContainsKey(request.ThumbnailPage))
                                request.ARTPage = artPages[request.ThumbnailPage];
                            else
                                request.ARTPage = new ImGearARTPage();
                        }

                        // A document's page is picked by zero-based PageNumber. Each branch passes
                        // its own encoded property path, used as the path of the binding that
                        // reports annotation edits.
                        if (source is ImGearPage)
                            ShowSelectedPage((ImGearPage)source, request.ARTPage, StringDecoder2.GetString(769315694));
                        else
                            ShowSelectedPage(((ImGearDocument)source).Pages[page.PageNumber], request.ARTPage, StringDecoder.DecodeString(769315641));
                        return;
                    }

                    // Stream and path sources load the full page on a worker. The completion
                    // handler shows it only if the item is still selected by then.
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.WorkerReportsProgress = false;
                    worker.WorkerSupportsCancellation = false;
                    worker.DoWork += new DoWorkEventHandler(loadCurrentFullImageBackgroundWorker_DoWork);
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(loadCurrentFullImageBackgroundWorker_RunWorkerCompleted);
                    worker.RunWorkerAsync(request);

                    // Warms pageCache for the neighbours. With 10 items and index 0 selected, only
                    // item 1 is preloaded; with index 9, only item 8.
                    if (selectedItemIndex < this.Items.Count - 1)
                    {
                        PreloadPage(selectedItemIndex + 1);
                    }
                    if (selectedItemIndex > 0)
                    {
                        PreloadPage(selectedItemIndex - 1);
                    }
                }
            }
            else
            {
                // No added item and no move means the selection was cleared; -1 makes any pending
                // full-page load for the old item drop its result.
                selectedItemIndex = -1;
            }
        }

        /// <summary>
        /// Replaces the selected display and moves the edit notifier onto it. The old binding is
        /// unhooked and cleared first, so edits to the old display can no longer write into
        /// artPages under the new selectedItemIndex.
        /// </summary>
        private void ShowSelectedPage(ImGearPage page, ImGearARTPage artPage, string notifierPath)
        {
            SelectedPageDisplay = new ImGearPresentationPageDisplay(page, artPage);
            if (artPageNotifier != null)
            {
                artPageNotifier.ValueChanged -= new EventHandler(ArtPageNotifier_ValueChanged);
                artPageNotifier.ClearValueBinding();
            }
            artPageNotifier = new SourceBinding(SelectedPageDisplay, notifierPath);
            artPageNotifier.ValueChanged += new EventHandler(ArtPageNotifier_ValueChanged);
        }

        /// <summary>
        /// Copies the selected display's annotation page back into artPages and into the visible
        /// thumbnail of the same item. It returns early when there is no selection, the index is
        /// out of range, or no display or ART page exists.
        /// </summary>
        private void ArtPageNotifier_ValueChanged(object sender, EventArgs e)
        {
            if (SelectedItems.Count <= 0 || selectedItemIndex < 0 || selectedItemIndex >= this.Items.Count || SelectedPageDisplay == null || SelectedPageDisplay.ARTPage == null)
            {
                return;
            }

            object item = this.Items[selectedItemIndex];
            ImGearThumbnailPage page = null;
            if (item is ImGearThumbnailPage)
                page = item as ImGearThumbnailPage;
            else
                page = new ImGearThumbnailPage(item);

            lock (page)
            {
                artPages.LockedSetItem(page, SelectedPageDisplay.ARTPage as ImGearARTPage);
                // ContainerFromIndex is null when the item's container is virtualized away. Only
                // the dictionary is updated then, and the container later gets the page through
                // LoadARTPage when it is prepared.
                ImGearThumbnailListItem container = this.ItemContainerGenerator.ContainerFromIndex(selectedItemIndex) as ImGearThumbnailListItem;
                if (container != null)
                {
                    ImGearPresentationPageDisplay display = container.GetValue(ImGearThumbnailListItem.PageDisplayProperty) as ImGearPresentationPageDisplay;
                    if (display != null)
                    {
                        display.ARTPage = SelectedPageDisplay.ARTPage;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a worker for the selected item. It fills the request's ART page and mark scale
        /// and makes sure the full page is in pageCache. e.Result is set up front so the completion
        /// handler receives the request even after an early return or a failed load.
        /// </summary>
        private void loadCurrentFullImageBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            PageLoadRequest request = (PageLoadRequest)e.Argument;
            e.Result = request;
            lock (request.ThumbnailPage.Source)
            {
                if (artPages.ContainsKey(request.ThumbnailPage))
                    request.ARTPage = artPages[request.ThumbnailPage];
                else
                    request.ARTPage = new ImGearARTPage();

                // A thumbnail entry whose Page is null records a page that could not be loaded, so
                // the full load is skipped; the completion then finds nothing in pageCache and
                // clears the display.
                if (pageInfoCache.Contains(request.ThumbnailPage))
                {
                    PageCacheEntry entry = pageInfoCache.GetValue(request.ThumbnailPage);
                    if (entry.Page == null)
                    {
                        return;
                    }
                    request.MarkScale = entry.MarkScale;
                }
                else
                {
                    // A page with no thumbnail entry yet has no known shrink factor, so the marks
                    // are taken at scale 1.
                    request.MarkScale = 1.0;
                }

                if (pageCache.Contains(request.ThumbnailPage))
                {
                    request.Page = pageCache.GetValue(request.ThumbnailPage);
                    e.Result = request;
                }
                else
                {
                    // A failed load is swallowed. Nothing is added to pageCache, and the
                    // completion handler then sets SelectedPageDisplay to null.
                    try
                    {
                        int pageCount = 1;
                        ImGearPage page = LoadPage(request.ThumbnailPage.Source, request.ThumbnailPage.PageNumber, out pageCount);
                        pageCache.Add(request.ThumbnailPage, page, GetPageSize(page));
                        request.Page = page;
                        e.Result = request;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. It shows the loaded page only if the request's item is still the
        /// selected one.
        /// </summary>
        private void loadCurrentFullImageBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result == null)
            {
                return;
            }

            PageLoadRequest request = (PageLoadRequest)e.Result;
            if (request.ItemIndex == selectedItemIndex && SelectedItems.Count > 0)
            {
                lock (request.ThumbnailPage.Source)
                {
                    // Looks the page up in pageCache again instead of using request.Page. If the
                    // entry was evicted between the worker and this handler, the display is
                    // cleared.
                    if (pageCache.Contains(request.ThumbnailPage))
                    {
                        ShowSelectedPage(pageCache.GetValue(request.ThumbnailPage), request.ARTPage, StringDecoder.DecodeString(769315641));
                    }
                    else
                    {
                        SelectedPageDisplay = null;
                    }
                }
            }
        }

        /// <summary>
        /// Starts a load of the full page at index into pageCache with no completion handler. Its
        /// only effect is that a later selection of that item finds the page already cached.
        /// </summary>
        private void PreloadPage(int index)
        {
            object item = this.Items[index];
            ImGearThumbnailPage page = null;
            if (item is ImGearThumbnailPage)
                page = item as ImGearThumbnailPage;
            else
                page = new ImGearThumbnailPage(item);

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = false;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += new DoWorkEventHandler(loadFullImageBackgroundWorker_DoWork);
            worker.RunWorkerAsync(page);
        }

        /// <summary>
        /// The cache check sits inside the source lock, so when a preload and a selected-page load
        /// target the same page, the second one to get the lock finds the entry and does not load
        /// again.
        /// </summary>
        private void loadFullImageBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ImGearThumbnailPage thumbnailPage = e.Argument as ImGearThumbnailPage;
            lock (thumbnailPage.Source)
            {
                if (!pageCache.Contains(thumbnailPage))
                {
                    try
                    {
                        int pageCount = 1;
                        ImGearPage page = LoadPage(thumbnailPage.Source, thumbnailPage.PageNumber, out pageCount);
                        pageCache.Add(thumbnailPage, page, GetPageSize(page));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Approximates the bytes of the page's bitmap, with each row padded to a multiple of 32
        /// bits. Width 101 at 8 bits and 3 channels gives 2424 bits, padded to 2432, so 304 bytes a
        /// row; 50 rows give 15200. The result is 0 without a DIB or with 0 bits per channel.
        /// </summary>
        private static int GetPageSize(ImGearPage page)
        {
            int size = 0;
            if (page.DIB != null && page.DIB.BitsPerChannel != 0)
            {
                size = page.DIB.Height * (((page.DIB.Width * page.DIB.BitsPerChannel * page.DIB.ChannelCount + 31) & -32) / 8);
            }
            return size;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Setting SelectedItem goes through OnSelectionChanged, so this also loads and shows the
        /// first page.
        /// </summary>
        public void SelectFirstItem()
        {
            if (this.Items == null)
            {
                return;
            }
            if (this.Items.Count > 0)
            {
                this.SelectedItem = this.Items[0];
            }
        }

        public void SelectLastItem()
        {
            if (this.Items == null)
            {
                return;
            }
            if (this.Items.Count > 0)
            {
                this.SelectedItem = this.Items[this.Items.Count - 1];
            }
        }

        /// <summary>
        /// Moves the selection back by one item, using the index of SelectedItem, and scrolls one
        /// band only when the old selection was within the band range reported by the panel and the
        /// new one falls before it. With a range of 8 to 15 and item 8 selected, item 7 becomes
        /// selected and the panel scrolls with LineUp; if the old selection was off screen, nothing
        /// scrolls.
        /// </summary>
        public void SelectPreviousItem()
        {
            if (SelectedItems == null)
            {
                return;
            }

            if (SelectedItems.Count > 0)
            {
                int currentPageIndex = this.Items.IndexOf(this.SelectedItem);
                if (currentPageIndex > 0)
                {
                    this.SelectedItem = this.Items[currentPageIndex - 1];

                    ImGearVirtualizingWrapPanel panel = this.GetVisualChild<ImGearVirtualizingWrapPanel>(this);
                    if (panel != null)
                    {
                        int startItem;
                        int endItem;
                        panel.GetBandItems(out startItem, out endItem);

                        if (currentPageIndex - 1 < startItem)
                        {
                            if (currentPageIndex >= startItem && currentPageIndex <= endItem)
                            {
                                panel.LineUp();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of SelectPreviousItem: it moves forward one item and scrolls with LineDown only
        /// when the old selection was in the reported range and the new one lies past its end.
        /// </summary>
        public void SelectNextItem()
        {
            if (SelectedItems == null)
            {
                return;
            }

            if (SelectedItems.Count > 0)
            {
                int currentPageIndex = this.Items.IndexOf(this.SelectedItem);
                if (currentPageIndex < this.Items.Count - 1)
                {
                    this.SelectedItem = this.Items[currentPageIndex + 1];

                    ImGearVirtualizingWrapPanel panel = this.GetVisualChild<ImGearVirtualizingWrapPanel>(this);
                    if (panel != null)
                    {
                        int startItem;
                        int endItem;
                        panel.GetBandItems(out startItem, out endItem);

                        if (currentPageIndex + 1 > endItem)
                        {
                            if (currentPageIndex >= startItem && currentPageIndex <= endItem)
                            {
                                panel.LineDown();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the selection by one band of HorizontalItemCount items. With 4 items per band and
        /// item 9 selected, item 5 becomes selected; with item 2 selected nothing moves. Without
        /// the wrap panel it does nothing, because the band width is unknown.
        /// </summary>
        public void SelectPreviousBandItem()
        {
            ImGearVirtualizingWrapPanel panel = this.GetVisualChild<ImGearVirtualizingWrapPanel>(this);

            if (panel == null)
            {
                return;
            }

            int itemCount = panel.HorizontalItemCount;

            if (SelectedItems == null)
            {
                return;
            }

            if (SelectedItems.Count > 0)
            {
                int currentPageIndex = this.Items.IndexOf(this.SelectedItem);
                if (currentPageIndex - itemCount >= 0)
                {
                    this.SelectedItem = this.Items[currentPageIndex - itemCount];

                    int startItem;
                    int endItem;
                    panel.GetBandItems(out startItem, out endItem);

                    // Scrolls back one line only when the old selection was inside the reported
                    // range and the new one lies before its start.
                    if (currentPageIndex - itemCount < startItem)
                    {
                        if (currentPageIndex >= startItem && currentPageIndex <= endItem)
                        {
                            panel.LineUp();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forward counterpart of SelectPreviousBandItem. It moves by HorizontalItemCount items if
        /// the result stays below Items.Count, and scrolls with LineDown under the same range test.
        /// </summary>
        public void SelectNextBandItem()
        {
            ImGearVirtualizingWrapPanel panel = this.GetVisualChild<ImGearVirtualizingWrapPanel>(this);

            if (panel == null)
            {
                return;
            }

            int itemCount = panel.HorizontalItemCount;

            if (SelectedItems == null)
            {
                return;
            }

            if (SelectedItems.Count > 0)
            {
                int currentPageIndex = this.Items.IndexOf(this.SelectedItem);
                if (currentPageIndex + itemCount < this.Items.Count)
                {
                    this.SelectedItem = this.Items[currentPageIndex + itemCount];

                    int startItem = 0;
                    int endItem = 0;
                    panel.GetBandItems(out startItem, out endItem);

                    if (currentPageIndex + itemCount > endItem)
                    {
                        if (currentPageIndex >= startItem && currentPageIndex <= endItem)
                        {
                            panel.LineDown();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Page Down and Page Up (Key.Next, Key.Prior) only scroll and leave the selection where it
        /// is. Arrow keys move the selection by band or by item, depending on ScrollDirection. Any
        /// other key, and any event already handled, goes to the base ListBox, which then does its
        /// own navigation.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!e.Handled)
            {
                if (e.Key == Key.Next)
                {
                    ScrollToNextPage();
                }
                else if (e.Key == Key.Prior)
                {
                    ScrollToPreviousPage();
                }
                else if (ScrollDirection == ImGearScrollDirection.Vertical)
                {
                    // In the vertical layout, bands are rows, so Up and Down cross rows and Left
                    // and Right step one item; the horizontal branch below swaps the two pairs.
                    if (e.Key == Key.Down)
                    {
                        SelectNextBandItem();
                    }
                    else if (e.Key == Key.Up)
                    {
                        SelectPreviousBandItem();
                    }
                    else if (e.Key == Key.Left)
                    {
                        SelectPreviousItem();
                    }
                    else if (e.Key == Key.Right)
                    {
                        SelectNextItem();
                    }
                    else
                    {
                        // Returns before e.Handled is set, so the base class decides whether other
                        // keys count as handled.
                        base.OnKeyDown(e);
                        return;
                    }
                }
                else
                {
                    if (e.Key == Key.Down)
                    {
                        SelectNextItem();
                    }
                    else if (e.Key == Key.Up)
                    {
                        SelectPreviousItem();
                    }
                    else if (e.Key == Key.Left)
                    {
                        SelectPreviousBandItem();
                    }
                    else if (e.Key == Key.Right)
                    {
                        SelectNextBandItem();
                    }
                    else
                    {
                        base.OnKeyDown(e);
                        return;
                    }
                }
                e.Handled = true;
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        #endregion

        #region IThumbnailList Members

        /// <summary>
        /// Applies a DisplayMarks change to realized containers only. Off clears each display's
        /// annotation page, and on restores the page cached in artPages. Containers prepared later
        /// take the setting from ApplyLoadedPage.
        /// </summary>
        private static void OnDisplayMarksChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != e.OldValue)
            {
                ImGearThumbnailList list = d as ImGearThumbnailList;
                foreach (object item in list.Items)
                {
                    ImGearThumbnailPage page = null;
                    if (item is ImGearThumbnailPage)
                        page = item as ImGearThumbnailPage;
                    else if (item != null)
                        page = new ImGearThumbnailPage(item);

                    // Containers that are virtualized away return null and are skipped.
                    ImGearThumbnailListItem container = list.ItemContainerGenerator.ContainerFromItem(item) as ImGearThumbnailListItem;
                    if (container != null)
                    {
                        ImGearPresentationPageDisplay display = container.GetValue(ImGearThumbnailListItem.PageDisplayProperty) as ImGearPresentationPageDisplay;
                        if (display != null)
                        {
                            if (!list.DisplayMarks)
                            {
                                display.ARTPage = null;
                            }
                            else
                            {
                                lock (page)
                                {
                                    if (list.ARTPageCache.ContainsKey(page))
                                        display.ARTPage = list.ARTPageCache[page];
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to true. ApplyLoadedPage gives a new empty ART page to thumbnails while it is
        /// false, so the thumbnails show no marks.
        /// </summary>
        public static readonly DependencyProperty DisplayMarksProperty =
            DependencyProperty.Register("DisplayMarks", typeof(bool),
            typeof(ImGearThumbnailList), new PropertyMetadata(true,new PropertyChangedCallback(OnDisplayMarksChanged)));

        public bool DisplayMarks
        {
            get { return (bool)GetValue(DisplayMarksProperty); }
            set { SetValue(DisplayMarksProperty, value); }
        }

        /// <summary>
        /// Raises MarksLoading for every item whose thumbnail page has no annotation page in
        /// artPages yet. If one of them is the selected item, its freshly loaded page is also
        /// pushed into SelectedPageDisplay.
        /// </summary>
        public void LoadAllARTPages()
        {
            foreach (object item in this.Items)
            {
                ImGearThumbnailPage page = null;
                if (item is ImGearThumbnailPage)
                    page = item as ImGearThumbnailPage;
                else if (item != null)
                    page = new ImGearThumbnailPage(item);
                // Uses the same source lock as the workers, so it does not interleave with a load
                // from the same source.
                lock (page.Source)
                {
                    if (!this.artPages.ContainsKey(page))
                    {
                        ImGearARTPage artPage = LoadARTPage(page);

                        if (SelectedPageDisplay != null && this.Items.IndexOf(item) == this.selectedItemIndex && SelectedItems.Count > 0)
                        {
                            SelectedPageDisplay.ARTPage = artPage;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the ART page of a thumbnail page from the cache, or loads it through the MarksLoading event and caches it.
        /// </summary>
        private ImGearARTPage LoadARTPage(ImGearThumbnailPage page)
        {
            // A MarksLoading handler may fill or replace e.ARTPage, and whatever the event leaves
            // is stored. With no handlers, an empty ART page is cached, and the event is not
            // raised again for that page.
            if (!this.artPages.ContainsKey(page))
            {
                ImGearMarksLoadingEventArgs e = new ImGearMarksLoadingEventArgs();
                e.ARTPage = new ImGearARTPage();
                e.thumbnailPage = page;
                OnMarksLoading(e);
                artPages.LockedAdd(page, e.ARTPage);
            }
            return artPages[page];
        }

        /// <summary>
        /// The cache LoadARTPage fills and edits of the selected page update, exposed read-only.
        /// OnDisplayMarksChanged reads it to restore marks.
        /// </summary>
        public ImGearReadOnlyDictionary<ImGearThumbnailPage, ImGearARTPage> ARTPageCache
        {
            get
            {
                return artPages;
            }
        }
        #region ScrollPageToView Methods

        /// <summary>
        /// Scrolls so the band holding index comes first. With 4 items per band and index 9, the
        /// band is 9 / 4 = 2; in vertical mode the offset is 2 × (144 + 4) = 296 with default
        /// sizes. An empty list or an index at or past Items.Count raises an error through
        /// ImGearException.ThrowError.
        /// </summary>
        public void ScrollIntoView(int index)
        {
            if (this.Items == null)
            {
                return;
            }
            if (this.Items.Count <= 0 || index >= this.Items.Count)
                ImGearException.ThrowError(ImGearErrorCodes.IntPropCode, StringDecoder.DecodeString(769315680));
            ImGearVirtualizingWrapPanel panel = GetVisualChild<ImGearVirtualizingWrapPanel>(this);
            if (panel != null)
            {
                int count = panel.HorizontalItemCount;
                int startItem = index / count;

                // Reads the panel's own ScrollDirection, while OnKeyDown and ScrollToFirstItem
                // read the list's property.
                if (panel.ScrollDirection == ImGearScrollDirection.Vertical)
                {
                    panel.SetVerticalOffset(startItem * (ItemHeight + YSpacing));
                }
                else
                {
                    panel.SetHorizontalOffset(startItem * (ItemWidth + XSpacing));
                }
            }
        }

        /// <summary>
        /// Defaults to Vertical. The registered property name comes from StringDecoder, not a
        /// literal.
        /// </summary>
        public static readonly DependencyProperty ScrollDirectionProperty =
            DependencyProperty.Register(StringDecoder.DecodeString(769315707), typeof(ImGearScrollDirection),
            typeof(ImGearThumbnailList), new PropertyMetadata(ImGearScrollDirection.Vertical));

        public ImGearScrollDirection ScrollDirection
        {
            get { return (ImGearScrollDirection)GetValue(ScrollDirectionProperty); }
            set { SetValue(ScrollDirectionProperty, value); }
        }

        /// <summary>
        /// Retrieve first occurence of child of generic parent visual.
        /// </summary>
        /// <typeparam name="T">Type of child to retrieve.</typeparam>
        /// <param name="visual">Parent to search.</param>
        /// <returns>Descendant of specified child.</returns>
        private T GetVisualChild<T>(Visual visual) where T : Visual
        {
            // Walks the visual tree depth first. It returns the first T whose parent is an
            // ItemsPresenter, that is the items host panel, and otherwise keeps descending. It
            // returns null before the template is applied, in which case every caller skips its
            // scrolling.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
            {
                Visual child = VisualTreeHelper.GetChild(visual, i) as Visual;
                if (child != null)
                {
                    if (child is T && VisualTreeHelper.GetParent(child) is ItemsPresenter)
                    {
                        return (T)child;
                    }
                    else
                    {
                        T childItem = GetVisualChild<T>(child);
                        if (childItem != null)
                        {
                            return childItem;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Set the scrollviewer to previous page in the listbox
        /// </summary>
        public void ScrollToPreviousPage()
        {
            // These scroll helpers forward to the panel and do nothing when GetVisualChild finds
            // no wrap panel.
            ImGearVirtualizingWrapPanel panel = this.GetVisualChild<ImGearVirtualizingWrapPanel>(this);
            if (panel != null)
            {
                panel.PageUp();
            }
        }


        /// <summary>
        /// Set the scrollviewer to next page in the listbox
        /// </summary>
        public void ScrollToNextPage()
        {
            ImGearVirtualizingWrapPanel panel = this.GetVisualChild<ImGearVirtualizingWrapPanel>(this);
            if (panel != null)
            {
                panel.PageDown();
            }
        }

        /// <summary>
        /// Set the scrollviewer to previois band in the listbox
        /// </summary>
        public void ScrollToPreviousBand()
        {
            ImGearVirtualizingWrapPanel panel = this.GetVisualChild<ImGearVirtualizingWrapPanel>(this);
            if (panel != null)
            {
                panel.LineUp();
            }
        }

        /// <summary>
        /// Set the scrollviewer to next band in the listbox
        /// </summary>
        public void ScrollToNextBand()
        {
            ImGearVirtualizingWrapPanel panel = this.GetVisualChild<ImGearVirtualizingWrapPanel>(this);
            if (panel != null)
            {
                panel.LineDown();
            }
        }

        /// <summary>
        /// Set the scrollviewer to first item in the listbox
        /// </summary>
        public void ScrollToFirstItem()
        {
            if (this.Items == null)
            {
                return;
            }
            if (this.Items.Count > 0)
            {
                ImGearVirtualizingWrapPanel panel = this.GetVisualChild<ImGearVirtualizingWrapPanel>(this);
                if (panel != null)
                {
                    // Offset 0 on the axis set by the list's ScrollDirection shows the first band.
                    // The selection is left unchanged.
                    if (ScrollDirection == ImGearScrollDirection.Vertical)
                        panel.SetVerticalOffset(0);
                    else
                        panel.SetHorizontalOffset(0);
                }
            }
        }

        /// <summary>
        /// Set the scrollviewer to last item of the listbox
        /// </summary>
        public void ScrollToLastItem()
        {
            if (this.Items == null)
            {
                return;
            }
            if (this.Items.Count > 0)
            {
                ImGearVirtualizingWrapPanel panel = this.GetVisualChild<ImGearVirtualizingWrapPanel>(this);
                if (panel != null)
                {
                    // Runs a layout pass first, so the panel works from measurements that include
                    // recent item changes before making the last item visible.
                    this.UpdateLayout();
                    panel.MakeLastItemVisible();
                }
            }
        }
        #endregion
        #endregion
        #region ImGearWPFCommandManager Methods
        #region ScrollVirtualizingWrapPanelCommands methods

        /// <summary>
        /// Raised before the base handler so commands that depend on Items.Count re-query as soon
        /// as the collection changes.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            OnRequerySuggested(EventArgs.Empty);

            base.OnItemsChanged(e);
        }

        private void ScrollToFirstItemExecuted(Object parameter)
        {
            ScrollToFirstItem();
        }

        /// <summary>
        /// True only when the list has items. The other scroll commands use the same rule.
        /// </summary>
        private Boolean ScrollToFirstItemCanExecute(Object parameter)
        {
            if (this.Items == null)
            {
                return false;
            }
            if (this.Items.Count > 0)
            {
                return true;
            }
            return false;
        }

        public ICommand ScrollToFirstItemCommand
        {
            get
            {
                // Created on first read and then cached, so bindings to the property all share one
                // command instance.
                if (scrollToFirstItemCommand == null)
                    scrollToFirstItemCommand = new ImGearDelegateCommand(new Action<object>(ScrollToFirstItemExecuted), new ImGearFunc<object, bool>(ScrollToFirstItemCanExecute), this);
                return scrollToFirstItemCommand;
            }
        }

        private void ScrollToLastItemExecuted(Object parameter)
        {
            ScrollToLastItem();
        }

        private Boolean ScrollToLastItemCanExecute(Object parameter)
        {
            if (this.Items == null)
            {
                return false;
            }
            if (this.Items.Count > 0)
            {
                return true;
            }
            return false;
        }

        public ICommand ScrollToLastItemCommand
        {
            get
            {
                if (scrollToLastItemCommand == null)
                    scrollToLastItemCommand = new ImGearDelegateCommand(new Action<object>(ScrollToLastItemExecuted), new ImGearFunc<object, bool>(ScrollToLastItemCanExecute), this);
                return scrollToLastItemCommand;
            }
        }

        private void ScrollToPreviousPageExecuted(Object parameter)
        {
            ScrollToPreviousPage();
        }

        private Boolean ScrollToPreviousPageCanExecute(Object parameter)
        {
            if (this.Items == null)
            {
                return false;
            }
            if (this.Items.Count > 0)
            {
                return true;
            }
            return false;
        }

        public ICommand ScrollToPreviousPageCommand
        {
            get
            {
                if (scrollToPreviousPageCommand == null)
                    scrollToPreviousPageCommand = new ImGearDelegateCommand(new Action<object>(ScrollToPreviousPageExecuted), new ImGearFunc<object, bool>(ScrollToPreviousPageCanExecute), this);
                return scrollToPreviousPageCommand;
            }
        }

        private void ScrollToNextPageExecuted(Object parameter)
        {
            ScrollToNextPage();
        }

        private Boolean ScrollToNextPageCanExecute(Object parameter)
        {
            if (this.Items == null)
            {
                return false;
            }
            if (this.Items.Count > 0)
            {
                return true;
            }
            return false;
        }

        public ICommand ScrollToNextPageCommand
        {
            get
            {
                if (scrollToNextPageCommand == null)
                    scrollToNextPageCommand = new ImGearDelegateCommand(new Action<object>(ScrollToNextPageExecuted), new ImGearFunc<object, bool>(ScrollToNextPageCanExecute), this);
                return scrollToNextPageCommand;
            }
        }

        private void ScrollToPreviousBandExecuted(Object parameter)
        {
            ScrollToPreviousBand();
        }

        private Boolean ScrollToPreviousBandCanExecute(Object parameter)
        {
            if (this.Items == null)
            {
                return false;
            }
            if (this.Items.Count > 0)
            {
                return true;
            }
            return false;
        }

        public ICommand ScrollToPreviousBandCommand
        {
            get
            {
                if (scrollToPreviousBandCommand == null)
                    scrollToPreviousBandCommand = new ImGearDelegateCommand(new Action<object>(ScrollToPreviousBandExecuted), new ImGearFunc<object, bool>(ScrollToPreviousBandCanExecute), this);
                return scrollToPreviousBandCommand;
            }
        }

        private void ScrollToNextBandExecuted(Object parameter)
        {
            ScrollToNextBand();
        }

        private Boolean ScrollToNextBandCanExecute(Object parameter)
        {
            if (this.Items == null)
            {
                return false;
            }
            if (this.Items.Count > 0)
            {
                return true;
            }
            return false;
        }

        public ICommand ScrollToNextBandCommand
        {
            get
            {
                if (scrollToNextBandCommand == null)
                    scrollToNextBandCommand = new ImGearDelegateCommand(new Action<object>(ScrollToNextBandExecuted), new ImGearFunc<object, bool>(ScrollToNextBandCanExecute), this);
                return scrollToNextBandCommand;
            }
        }

        private void SelectFirstItemExecuted(Object parameter)
        {
            SelectFirstItem();
        }

        /// <summary>
        /// False when the first item is already selected, so the command disables itself there.
        /// SelectLastItemCanExecute does the same for the last index.
        /// </summary>
        private Boolean SelectFirstItemCanExecute(Object parameter)
        {
            if (this.Items == null)
            {
                return false;
            }
            if (this.Items.Count > 0)
            {
                if (this.SelectedIndex == 0)
                    return false;
                return true;
            }
            return false;
        }

        public ICommand SelectFirstItemCommand
        {
            get
            {
                if (selectFirstItemCommand == null)
                    selectFirstItemCommand = new ImGearDelegateCommand(new Action<object>(SelectFirstItemExecuted), new ImGearFunc<object, bool>(SelectFirstItemCanExecute), this);
                return selectFirstItemCommand;
            }
        }

        private void SelectLastItemExecuted(Object parameter)
        {
            SelectLastItem();
        }

        private Boolean SelectLastItemCanExecute(Object parameter)
        {
            if (this.Items == null)
            {
                return false;
            }
            if (this.Items.Count > 0)
            {
                if (this.SelectedIndex == this.Items.Count - 1)
                    return false;
                return true;
            }
            return false;
        }

        public ICommand SelectLastItemCommand
        {
            get
            {
                if (selectLastItemCommand == null)
                    selectLastItemCommand = new ImGearDelegateCommand(new Action<object>(SelectLastItemExecuted), new ImGearFunc<object, bool>(SelectLastItemCanExecute), this);
                return selectLastItemCommand;
            }
        }

        private void SelectPreviousItemExecuted(Object parameter)
        {
            SelectPreviousItem();
        }

        /// <summary>
        /// Enabled only when a selection exists and it is not at index 0; this matches the guard
        /// inside SelectPreviousItem.
        /// </summary>
        private Boolean SelectPreviousItemCanExecute(Object parameter)
        {
            if (SelectedItems != null)
            {
                if (SelectedItems.Count > 0)
                {
                    int currentPageIndex = this.Items.IndexOf(this.SelectedItem);
                    if (currentPageIndex > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public ICommand SelectPreviousItemCommand
        {
            get
            {
                if (selectPreviousItemCommand == null)
                    selectPreviousItemCommand = new ImGearDelegateCommand(new Action<object>(SelectPreviousItemExecuted), new ImGearFunc<object, bool>(SelectPreviousItemCanExecute), this);
                return selectPreviousItemCommand;
            }
        }

        private void SelectNextItemExecuted(Object parameter)
        {
            SelectNextItem();
        }

        private Boolean SelectNextItemCanExecute(Object parameter)
        {
            if (SelectedItems != null)
            {
                if (SelectedItems.Count > 0)
                {
                    int currentPageIndex = this.Items.IndexOf(this.SelectedItem);
                    if (currentPageIndex < this.Items.Count - 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public ICommand SelectNextItemCommand
        {
            get
            {
                if (selectNextItemCommand == null)
                    selectNextItemCommand = new ImGearDelegateCommand(new Action<object>(SelectNextItemExecuted), new ImGearFunc<object, bool>(SelectNextItemCanExecute), this);
                return selectNextItemCommand;
            }
        }

        private void SelectPreviousBandItemExecuted(Object parameter)
        {
            SelectPreviousBandItem();
        }

        /// <summary>
        /// Needs the wrap panel to learn HorizontalItemCount. It is false before the template is
        /// applied and when the selection is within the first band.
        /// </summary>
        private Boolean SelectPreviousBandItemCanExecute(Object parameter)
        {
            ImGearVirtualizingWrapPanel panel = this.GetVisualChild<ImGearVirtualizingWrapPanel>(this);
            if (panel == null)
            {
                return false;
            }
            int itemCount = panel.HorizontalItemCount;

            if (SelectedItems != null)
            {
                if (SelectedItems.Count > 0)
                {
                    int currentPageIndex = this.Items.IndexOf(this.SelectedItem);
                    if (currentPageIndex - itemCount >= 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public ICommand SelectPreviousBandItemCommand
        {
            get
            {
                if (selectPreviousBandItemCommand == null)
                    selectPreviousBandItemCommand = new ImGearDelegateCommand(new Action<object>(SelectPreviousBandItemExecuted), new ImGearFunc<object, bool>(SelectPreviousBandItemCanExecute), this);
                return selectPreviousBandItemCommand;
            }
        }

        private void SelectNextBandItemExecuted(Object parameter)
        {
            SelectNextBandItem();
        }

        /// <summary>
        /// True when a full band step forward stays inside Items. With 10 items, 4 per band and
        /// item 5 selected, 5 + 4 = 9 is valid; with item 6 selected, 10 is not.
        /// </summary>
        private Boolean SelectNextBandItemCanExecute(Object parameter)
        {
            ImGearVirtualizingWrapPanel panel = this.GetVisualChild<ImGearVirtualizingWrapPanel>(this);
            if (panel == null)
            {
                return false;
            }
            int itemCount = panel.HorizontalItemCount;

            if (SelectedItems != null)
            {
                if (SelectedItems.Count > 0)
                {
                    int currentPageIndex = this.Items.IndexOf(this.SelectedItem);
                    if (currentPageIndex + itemCount < this.Items.Count)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public ICommand SelectNextBandItemCommand
        {
            get
            {
                if (selectNextBandItemCommand == null)
                    selectNextBandItemCommand = new ImGearDelegateCommand(new Action<object>(SelectNextBandItemExecuted), new ImGearFunc<object, bool>(SelectNextBandItemCanExecute), this);
                return selectNextBandItemCommand;
            }
        }

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Raised by LoadARTPage at most once per thumbnail page while no annotation page is cached
        /// for it. Handlers fill e.ARTPage for the page given in e.thumbnailPage.
        /// </summary>
        public event ImGearMarksLoadingEventHandler MarksLoading;

        protected void OnMarksLoading(ImGearMarksLoadingEventArgs e)
        {
            if (MarksLoading != null)
            {
                MarksLoading(this, e);
            }
        }

        /// <summary>
        /// Raised on every selection change and item-collection change so command CanExecute states
        /// can be re-queried.
        /// </summary>
        public event EventHandler RequerySuggested;

        protected void OnRequerySuggested(EventArgs e)
        {
            if (RequerySuggested != null)
            {
                RequerySuggested(this, e);
            }
        }

        #endregion

        /// <summary>Creates or identifies the element used to display a specified item.</summary>
        /// <returns>Returns a new item container element.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Every generated container is an ImGearThumbnailListItem, which
            // PrepareContainerForItemOverride and the worker handlers cast to.
            return new ImGearThumbnailListItem();
        }

        /// <summary>
        /// A value type, so the worker gets its own copy. The page, mark scale and count it fills
        /// travel back only through e.Result. Equality compares Content by reference, which lets
        /// pendingRequests.Contains reject a second result for the same item object.
        /// </summary>
        private struct PageLoadRequest
        {
            public DependencyObject Element;
            public int PageNumber;
            public int PageCount;
            public string Caption;
            public int ItemIndex;
            public double ItemWidth;
            public double ItemHeight;
            public ImGearPage Page;
            public ImGearARTPage ARTPage;
            public double MarkScale;
            public ImGearThumbnailPage ThumbnailPage;
            public object Content;
            public override bool Equals(object obj)
            {
                return ((PageLoadRequest)obj).Content == this.Content;
            }
            public override int GetHashCode()
            {
                return Content.GetHashCode();
            }
            public static bool operator ==(PageLoadRequest left, PageLoadRequest right)
            {
                if (ReferenceEquals(left, null))
                {
                    return (ReferenceEquals(right, null));
                }
                return left.Equals(right);
            }
            public static bool operator !=(PageLoadRequest left, PageLoadRequest right)
            {
                if (ReferenceEquals(left, null))
                {
                    return (!ReferenceEquals(right, null));
                }
                return !left.Equals(right);
            }
        }
        /// <summary>
        /// Cached thumbnail for one page. MarkScale is the factor from thumbnail pixels back to
        /// page pixels, 1 when no shrinking took place. A null Page records a load that produced
        /// nothing.
        /// </summary>
        struct PageCacheEntry
        {
            public ImGearPage Page;
            public double MarkScale;
            public int PageCount;
        }


        /// <summary>
        /// Applies one loaded result to its container on the UI thread. Base container preparation
        /// is delayed until this point for ImGearThumbnailListItem containers, because
        /// PrepareContainerForItemOverride does not call the base for them.
        /// </summary>
        private void ApplyLoadedPage(PageLoadRequest request)
        {
            ImGearARTPage artPage = null;
            if (request.Page != null)
            {
                // With DisplayMarks off, the thumbnail gets a new empty ART page rather than the
                // cached one, so it draws no marks.
                if (DisplayMarks)
                    artPage = request.ARTPage;
                else
                    artPage = new ImGearARTPage();

                ImGearPresentationPageDisplay display = new ImGearPresentationPageDisplay(request.Page, artPage);
                // Lets marks stored in page coordinates line up with the shrunk thumbnail; a
                // MarkScale of 16 matches a page shrunk to one sixteenth.
                display.SetMarkScale(request.MarkScale);

                request.Element.SetValue(ImGearThumbnailListItem.CaptionProperty, request.Caption);
                request.Element.SetValue(ImGearThumbnailListItem.PageNumberProperty, request.PageNumber);
                request.Element.SetValue(ImGearThumbnailListItem.PageCountProperty, request.PageCount);
                request.Element.SetValue(ImGearThumbnailListItem.PageDisplayProperty, display);

                // If this item is the selected one, its ART page also goes into the selected
                // display.
                if (SelectedPageDisplay != null && this.Items.IndexOf(request.Content) == selectedItemIndex && SelectedItems.Count > 0)
                {
                    SelectedPageDisplay.ARTPage = request.ARTPage;
                }
            }
            base.PrepareContainerForItemOverride(request.Element, request.Content);
        }

        /// <summary>
        /// Takes results newest first, up to eight per tick. Twenty queued results therefore need
        /// three ticks, about 60 ms at the 20 ms interval.
        /// </summary>
        private void ProcessPendingRequests()
        {
            for (int i = 0; i < 8; i++)
            {
                if (pendingRequests.Count > 0)
                {
                    ApplyLoadedPage(pendingRequests[pendingRequests.Count - 1]);
                    pendingRequests.RemoveAt(pendingRequests.Count - 1);
                }
                else
                    return;
            }
        }
        
        /// <summary>
        /// True only when the stream is detected as the MSXPS format.
        /// </summary>
        private bool IsConvertibleFormat(Stream stream)
        {
            IImGearFormat format = ImGearFileFormats.Detect(stream);
            return (format.ID == ImGearFormats.MSXPS);
        }

        /// <summary>
        /// Loads the page, saves it as PDF into a memory stream and loads the saved copy back, with
        /// PDF support initialized before and terminated after.
        /// </summary>
        private ImGearPage ConvertPage(Stream stream, int pageNumber)
        {
            ImGearPDF.Initialize();
            ImGearPage page = ImGearFileFormats.LoadPage(stream, pageNumber);
            MemoryStream converted = new MemoryStream();
            ImGearFileFormats.SavePage(page, converted, 0, ImGearSavingModes.OVERWRITE, ImGearSavingFormats.PDF);
            converted.Position = 0;
            if (page is ImGearPDFPage)
            {
                ((ImGearPDFPage)page).Dispose();
            }
            ImGearPage convertedPage = ImGearFileFormats.LoadPage(converted, 0);
            ImGearPDF.Terminate();
            return convertedPage;
        }


        /// <summary>
        /// Checks whether page conversion can be used.
        /// </summary>
        /// <returns>false always</returns>
        private bool CheckConversionSupport()
        {
            return false;
        }

        /// <summary>
        /// Caches the first answer, and an exception from the check counts as no support.
        /// </summary>
        private bool IsConversionSupported()
        {
            if (!conversionChecked)
            {
                try
                {
                    conversionSupported = CheckConversionSupport();
                }
                catch
                {
                    conversionSupported = false;
                }
            }
            conversionChecked = true;
            return conversionSupported;
        }

        /// <summary>
        /// Loads one page by zero-based number and reports the source's page count. A Stream is
        /// read in place; the caller holds the lock on that stream object, so two workers never
        /// read it at once. A string is opened as a file path, read-only and sharing read and
        /// write; a missing file or any other source type gives null with a count of 1.
        /// </summary>
        private ImGearPage LoadPage(object source, int pageNumber, out int pageCount)
        {
            pageCount = 1;
            if (source is Stream)
            {
                bool convert = false;
                pageCount = ImGearFileFormats.GetPageCount((Stream)source);
                if (IsConversionSupported())
                    convert = IsConvertibleFormat((Stream)source);
                if (convert && IsConversionSupported())
                    return ConvertPage(((Stream)source), pageNumber);
                return (ImGearFileFormats.LoadPage(((Stream)source), pageNumber));
            }
            else if (source is string)
            {
                if (!File.Exists(source.ToString()))
                    return null;
                else
                {
                    using (FileStream stream = new FileStream(source.ToString(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        bool convert = false;
                        pageCount = ImGearFileFormats.GetPageCount(stream);
                        if (IsConversionSupported())
                            convert = IsConvertibleFormat(stream);
                        if (convert && IsConversionSupported())
                            return ConvertPage(stream, pageNumber);
                        return (ImGearFileFormats.LoadPage(stream, pageNumber));
                    }
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Runs on the UI thread after each thumbnail worker and always gives its semaphore slot
        /// back. A cancelled run only frees the slot. Otherwise the result is queued if its
        /// container still points at this worker and no result for the same item is already queued.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                workerSemaphore.Release();
            }
            else
            {
                PageLoadRequest request;
                request = (PageLoadRequest)e.Result;

                // A result counts only for the container whose current worker produced it.
                if (((ImGearThumbnailListItem)request.Element).ThumbnailBackgroundWorker == sender && !pendingRequests.Contains(request))
                    pendingRequests.Add(request);
                workerSemaphore.Release();
            }
        }

        /// <summary>
        /// Starts loading the item's page in the background; ApplyLoadedPage shows it in the container when it is loaded.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            ImGearThumbnailListItem container = element as ImGearThumbnailListItem;
            if (container == null)
            {
                base.PrepareContainerForItemOverride(element, item);
                return;
            }
            // A recycled container may still have a worker running for its old item; cancelling
            // first keeps that result from being applied to the new item.
            CancelLoading(container);

            PageLoadRequest request = new PageLoadRequest();
            request.Element = element;
            request.Content = item;
            request.ThumbnailPage = item is ImGearThumbnailPage ? (ImGearThumbnailPage)item : new ImGearThumbnailPage(item);
            // Display numbers are one-based, so zero-based page 0 is shown as 1.
            request.PageNumber = request.ThumbnailPage.PageNumber + 1;
            request.Caption = request.ThumbnailPage.Caption;
            request.ItemIndex = this.Items.IndexOf(item);
            // The item size is captured now, so the worker sizes the thumbnail from the values at
            // preparation time.
            request.ItemWidth = ItemWidth;
            request.ItemHeight = ItemHeight;
            // Runs on the UI thread and raises MarksLoading if this page has no cached annotations
            // yet.
            request.ARTPage = LoadARTPage(request.ThumbnailPage);

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            // Stored on the container so the completion handler can tell this worker's result from
            // that of an earlier, superseded worker.
            container.ThumbnailBackgroundWorker = worker;
            container.IsWorking = true;
            worker.RunWorkerAsync(request);
        }

        /// <summary>
        /// Cancels the loading of a container that is cleared or reused.
        /// </summary>
        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            if (element is ImGearThumbnailListItem)
                CancelLoading((ImGearThumbnailListItem)element);
            base.ClearContainerForItemOverride(element, item);
        }

        /// <summary>
        /// CancelAsync only requests a stop, and the worker may still finish. Clearing
        /// ThumbnailBackgroundWorker makes the completion identity check fail, and removing queued
        /// requests stops results that already arrived from being applied.
        /// </summary>
        private void CancelLoading(ImGearThumbnailListItem container)
        {
            if (container.IsWorking && container.ThumbnailBackgroundWorker != null)
                container.ThumbnailBackgroundWorker.CancelAsync();
            container.ThumbnailBackgroundWorker = null;
            container.IsWorking = false;
            pendingRequests.RemoveAll(r => r.Element == container);
        }

        /// <summary>
        /// Loads a thumbnail's page (or takes it from pageInfoCache) and records it there, one of three workers at a time.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            PageLoadRequest request = (PageLoadRequest)e.Argument;
            // Blocks this worker thread until one of the three slots is free. Cancellation is
            // checked after the wait, so a container scrolled away while queued skips the load.
            workerSemaphore.WaitOne();
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            try
            {
                object source = request.ThumbnailPage.Source;
                // Every access to a source happens under its own lock, so a cache miss is handled
                // only once and a stream is never read by two workers at a time.
                lock (source)
                {
                    if (!pageInfoCache.Contains(request.ThumbnailPage))
                    {
                        PageCacheEntry entry = new PageCacheEntry();
                        entry.MarkScale = 1.0;
                        entry.PageCount = 1;
                        // An in-memory page is used as is, a document page is picked by zero-based
                        // number with the document's page count, and anything else goes through
                        // LoadPage.
                        if (source is ImGearPage)
                            entry.Page = (ImGearPage)source;
                        else if (source is ImGearDocument)
                        {
                            entry.Page = ((ImGearDocument)source).Pages[request.ThumbnailPage.PageNumber];
                            entry.PageCount = ((ImGearDocument)source).Pages.Count;
                        }
                        else
                            entry.Page = LoadPage(source, request.ThumbnailPage.PageNumber, out entry.PageCount);
                        if (entry.Page != null && entry.Page.DIB != null)
                        {
                            // The thumbnail fits the item; the marks keep page coordinates, MarkScale takes them to the thumbnail's.
                            double scale = Math.Min(request.ItemWidth / entry.Page.DIB.Width, request.ItemHeight / entry.Page.DIB.Height);
                            // Only shrinks, never enlarges. A 2048 by 1024 page in a 128 by 144
                            // box gives min(0.0625, 0.140625) = 0.0625, so the thumbnail is 128 by
                            // 64 and MarkScale is 16.
                            if (scale < 1.0)
                            {
                                // In-memory pages are cloned first so the resize does not change
                                // the caller's page; pages loaded here are new objects and are
                                // resized in place.
                                if (source is ImGearPage || source is ImGearDocument)
                                    entry.Page = entry.Page.Clone();
                                // The truncated size is kept at least 1, so a very thin page still
                                // has one pixel in each direction.
                                ImGearProcessing.Resize(entry.Page, Math.Max(1, (int)(entry.Page.DIB.Width * scale)), Math.Max(1, (int)(entry.Page.DIB.Height * scale)), ImGearInterpolationOptions.BILINEAR);
                                entry.MarkScale = 1.0 / scale;
                            }
                        }
                        // A missing page is cached with size 0, so it is not loaded again while
                        // the entry stays. The selected-page worker also skips a full load for it.
                        pageInfoCache.Add(request.ThumbnailPage, entry, entry.Page == null ? 0 : GetPageSize(entry.Page));
                    }
                    // Read back from the cache, whether just added or found there already, so hits
                    // and misses fill the request the same way.
                    PageCacheEntry cached = pageInfoCache.GetValue(request.ThumbnailPage);
                    request.Page = cached.Page;
                    request.MarkScale = cached.MarkScale;
                    request.PageCount = cached.PageCount;
                }
            }
            catch (Exception)
            {
            }
            ((ImGearThumbnailListItem)request.Element).IsWorking = false;
            // IsWorking is cleared on the worker thread just before this. Cancel repeats the
            // pending check, so a result that finishes after CancelAsync is reported as cancelled
            // and dropped. A failed load leaves Page null, and the container then gets only base
            // preparation.
            e.Cancel = worker.CancellationPending;
            e.Result = request;
        }

        /// <summary>
        /// An item that is already an ImGearThumbnailListItem serves as its own container.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is ImGearThumbnailListItem;
        }

    }

}
