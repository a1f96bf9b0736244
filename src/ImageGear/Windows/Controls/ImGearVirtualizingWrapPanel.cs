using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// A virtualizing wrap panel for ImGearThumbnailList: it lays the items out in bands
    /// (rows when scrolling vertically, columns when scrolling horizontally), creates
    /// containers only for the items in view and scrolls through IScrollInfo.
    /// </summary>
    public class ImGearVirtualizingWrapPanel : VirtualizingPanel, IScrollInfo
    {
        /// <summary>
        /// Identifies the ScrollDirection dependency property.
        /// </summary>
        public static readonly DependencyProperty ScrollDirectionProperty =
            DependencyProperty.Register("ScrollDirection", typeof(ImGearScrollDirection), typeof(ImGearVirtualizingWrapPanel),
                new FrameworkPropertyMetadata(ImGearScrollDirection.Vertical, FrameworkPropertyMetadataOptions.AffectsMeasure, OnScrollDirectionChanged));

        /// <summary>
        /// Extent, viewport and offset are in device-independent units. The offset is kept between
        /// 0 and extent minus viewport on each axis.
        /// </summary>
        private Size extent = new Size(0, 0);
        private Size viewport = new Size(0, 0);
        private Point offset = new Point(0, 0);
        /// <summary>
        /// Always at least 1, so the divisions by it in measure, GetItemRect and BringIndexIntoView
        /// never divide by zero.
        /// </summary>
        private int itemsPerBand = 1;

        // Layout values read from the owning list at each measure (the list's defaults until then).
        private double itemWidth = 128.0;
        private double itemHeight = 144.0;
        private double xSpacing = 4.0;
        private double ySpacing = 4.0;
        private Thickness itemsMargin = new Thickness(5.0, 5.0, 0.0, 0.0);

        /// <summary>
        /// Gets or sets the scroll direction: Vertical wraps items in rows, Horizontal in columns.
        /// </summary>
        public ImGearScrollDirection ScrollDirection
        {
            get { return (ImGearScrollDirection)GetValue(ScrollDirectionProperty); }
            set { SetValue(ScrollDirectionProperty, value); }
        }

        /// <summary>
        /// Gets the number of items in one band (a row when scrolling vertically, a column when scrolling horizontally).
        /// </summary>
        public int HorizontalItemCount { get { return itemsPerBand; } }

        private bool IsVertical { get { return ScrollDirection == ImGearScrollDirection.Vertical; } }

        private double CellWidth { get { return itemWidth + xSpacing; } }

        private double CellHeight { get { return itemHeight + ySpacing; } }

        private int ItemCount
        {
            get
            {
                ItemsControl owner = ItemsControl.GetItemsOwner(this);
                return owner == null ? 0 : owner.Items.Count;
            }
        }

        /// <summary>
        /// The offset is reset because its axis changes meaning. AffectsMeasure on the property
        /// triggers the new layout.
        /// </summary>
        private static void OnScrollDirectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImGearVirtualizingWrapPanel panel = (ImGearVirtualizingWrapPanel)d;
            panel.offset = new Point(0, 0);
            if (panel.ScrollOwner != null)
            {
                panel.ScrollOwner.InvalidateScrollInfo();
            }
        }

        #region Layout

        /// <summary>
        /// Measures the panel: computes the bands, the extent and the viewport, creates the
        /// containers of the items in view and removes the others.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            ImGearThumbnailList list = ItemsControl.GetItemsOwner(this) as ImGearThumbnailList;
            if (list != null)
            {
                itemWidth = list.ItemWidth;
                itemHeight = list.ItemHeight;
                xSpacing = list.XSpacing;
                ySpacing = list.YSpacing;
                itemsMargin = list.ItemsMargin;
            }
            int count = ItemCount;

            // Items per band from the space across the scroll direction.
            double across = IsVertical ? availableSize.Width - itemsMargin.Left - itemsMargin.Right + xSpacing
                                       : availableSize.Height - itemsMargin.Top - itemsMargin.Bottom + ySpacing;
            // n items need n cells minus one spacing, hence the spacing added above. Example:
            // width 500, margins 5 and 0, items 128 wide with spacing 4 give 499 / 132 = 3 per
            // row. An infinite size puts every item in one band, and the band holds at least 1
            // even when the list is empty.
            if (double.IsInfinity(across))
                itemsPerBand = Math.Max(1, count);
            else
                itemsPerBand = Math.Max(1, (int)(across / (IsVertical ? CellWidth : CellHeight)));

            // Rounds up: 10 items at 3 per band make 4 bands.
            int bands = (count + itemsPerBand - 1) / itemsPerBand;
            // Math.Min keeps a single short band only as wide as its items.
            int columns = IsVertical ? Math.Min(count, itemsPerBand) : bands;
            int rows = IsVertical ? bands : Math.Min(count, itemsPerBand);
            // The trailing spacing is dropped, and Math.Max keeps an empty list at just the
            // margins. Example: 10 items, 3 per row, cells 132 by 148 give 5 + 3*132 - 4 = 397
            // wide and 5 + 4*148 - 4 = 593 high.
            Size newExtent = new Size(
                itemsMargin.Left + itemsMargin.Right + Math.Max(0.0, columns * CellWidth - xSpacing),
                itemsMargin.Top + itemsMargin.Bottom + Math.Max(0.0, rows * CellHeight - ySpacing));
            // When unconstrained, the viewport equals the extent, so nothing scrolls.
            Size newViewport = new Size(
                double.IsInfinity(availableSize.Width) ? newExtent.Width : availableSize.Width,
                double.IsInfinity(availableSize.Height) ? newExtent.Height : availableSize.Height);
            // The ScrollViewer is invalidated only on a real change, so a measure with the same
            // sizes does not start another layout of it. Clamp pulls the offset back when the list
            // shrinks.
            if (newExtent != extent || newViewport != viewport)
            {
                extent = newExtent;
                viewport = newViewport;
                offset = new Point(Clamp(offset.X, extent.Width - viewport.Width), Clamp(offset.Y, extent.Height - viewport.Height));
                if (ScrollOwner != null)
                {
                    ScrollOwner.InvalidateScrollInfo();
                }
            }

            int first, last;
            // Partly shown bands are included so that their items are realized too.
            GetVisibleRange(false, out first, out last);

            // InternalChildren must be touched before ItemContainerGenerator is used.
            UIElementCollection children = InternalChildren;
            IItemContainerGenerator generator = ItemContainerGenerator;
            if (generator != null && first <= last)
            {
                GeneratorPosition start = generator.GeneratorPositionFromIndex(first);
                // A zero Offset means the item at first is already realized at child Index.
                // Otherwise the new child goes after the realized child at Index.
                int childIndex = start.Offset == 0 ? start.Index : start.Index + 1;
                // Allowing a start at a realized item returns existing containers with isNew
                // false, so only new ones are inserted and prepared.
                using (generator.StartAt(start, GeneratorDirection.Forward, true))
                {
                    for (int i = first; i <= last; i++, childIndex++)
                    {
                        bool isNew;
                        UIElement child = generator.GenerateNext(out isNew) as UIElement;
                        if (child == null)
                        {
                            break;
                        }
                        if (isNew)
                        {
                            if (childIndex >= children.Count)
                                AddInternalChild(child);
                            else
                                InsertInternalChild(childIndex, child);
                            generator.PrepareItemContainer(child);
                        }
                        // Every container is measured at the fixed item size, whatever its
                        // content.
                        child.Measure(new Size(itemWidth, itemHeight));
                    }
                }
            }
            // With CacheItemContainers set, realized containers are kept. Otherwise everything
            // outside first..last is removed, and with the empty range -1..-1 every child is
            // removed.
            if (generator != null && (list == null || !list.CacheItemContainers))
            {
                RemoveItemsOutside(generator, first, last);
            }
            // The desired size is the viewport, not the extent; scrolling covers the rest.
            return newViewport;
        }

        /// <summary>
        /// Arranges each realized container at its cell, moved by the scroll offset.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            IItemContainerGenerator generator = ItemContainerGenerator;
            for (int i = 0; generator != null && i < InternalChildren.Count; i++)
            {
                // Offset 0 maps child i to its item index. A negative index means no item, and the
                // child is skipped.
                int itemIndex = generator.IndexFromGeneratorPosition(new GeneratorPosition(i, 0));
                if (itemIndex < 0)
                {
                    continue;
                }
                Rect cell = GetItemRect(itemIndex);
                // Scrolling moves the children themselves, which is why every offset change has to
                // lay out again.
                cell.Offset(-offset.X, -offset.Y);
                InternalChildren[i].Arrange(cell);
            }
            return finalSize;
        }

        /// <summary>
        /// Removes the containers of removed, replaced or moved items.
        /// </summary>
        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    // Children of removed, replaced or moved items are dropped before the base
                    // call. Other actions only remeasure.
                    if (args.ItemUICount > 0)
                        RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
                    break;
            }
            base.OnItemsChanged(sender, args);
            InvalidateMeasure();
        }

        /// <summary>
        /// Scrolls the band of the item at the index into view (ListBox.ScrollIntoView of an item not realized).
        /// </summary>
        protected override void BringIndexIntoView(int index)
        {
            if (index < 0 || index >= ItemCount)
            {
                return;
            }
            // The band is placed at the top (or left). With 3 per band, index 7 is band 2, and the
            // offset becomes 2 * 148 = 296 for 148-high cells. The setter clamps it.
            int band = index / itemsPerBand;
            if (IsVertical)
                SetVerticalOffset(band * CellHeight);
            else
                SetHorizontalOffset(band * CellWidth);
        }

        private void RemoveItemsOutside(IItemContainerGenerator generator, int first, int last)
        {
            // Walks backwards because each removal shifts the positions of later children.
            for (int i = InternalChildren.Count - 1; i >= 0; i--)
            {
                GeneratorPosition position = new GeneratorPosition(i, 0);
                int itemIndex = generator.IndexFromGeneratorPosition(position);
                if (itemIndex < first || itemIndex > last)
                {
                    // The generator entry and the child are removed at the same position so that
                    // they stay in step.
                    generator.Remove(position, 1);
                    RemoveInternalChildRange(i, 1);
                }
            }
        }

        private Rect GetItemRect(int index)
        {
            // Example: 3 per band, vertical, 132 by 148 cells, margin 5. Index 7 is band 2,
            // position 1, so x = 5 + 132 = 137 and y = 5 + 296 = 301.
            int band = index / itemsPerBand;
            int position = index % itemsPerBand;
            int column = IsVertical ? position : band;
            int row = IsVertical ? band : position;
            return new Rect(itemsMargin.Left + column * CellWidth, itemsMargin.Top + row * CellHeight, itemWidth, itemHeight);
        }

        // The items of the bands in view: partly shown bands too, or only the fully shown ones.
        private void GetVisibleRange(bool fullyVisible, out int first, out int last)
        {
            int count = ItemCount;
            double band = IsVertical ? CellHeight : CellWidth;
            double item = IsVertical ? itemHeight : itemWidth;
            double start = (IsVertical ? offset.Y - itemsMargin.Top : offset.X - itemsMargin.Left);
            double size = IsVertical ? viewport.Height : viewport.Width;
            int firstBand, lastBand;
            if (fullyVisible)
            {
                // The 0.001 absorbs rounding, so a band lying exactly at the edge counts as fully
                // shown. Math.Max keeps at least one band when the viewport is smaller than an
                // item. Example: offset 0, top margin 5, cell 148, item 144 and viewport 400 give
                // start -5 and fully shown bands 0 to 1.
                firstBand = (int)Math.Ceiling(start / band - 0.001);
                lastBand = Math.Max(firstBand, (int)Math.Floor((start + size - item) / band + 0.001));
            }
            else
            {
                // In the same example with partly shown bands, floor(-5/148) = -1, clamped to 0
                // below, and ceil(395/148) - 1 = 2.
                firstBand = (int)Math.Floor(start / band);
                lastBand = (int)Math.Ceiling((start + size) / band) - 1;
            }
            // A margin can make firstBand -1, hence the clamp at 0, and last stops at the final
            // item. An empty list, or a start past the end, gives -1, -1.
            first = Math.Max(0, firstBand) * itemsPerBand;
            last = Math.Min(count - 1, (lastBand + 1) * itemsPerBand - 1);
            if (count == 0 || first > last)
            {
                first = -1;
                last = -1;
            }
        }

        /// <summary>
        /// When max is negative (extent smaller than viewport), the result is 0.
        /// </summary>
        private static double Clamp(double value, double max)
        {
            return Math.Max(0.0, Math.Min(value, max));
        }

        #endregion

        #region Scrolling for the list

        /// <summary>
        /// Gets the indexes of the first and last item of the bands fully in view (-1 when there is none).
        /// </summary>
        /// <param name="firstVisibleItemIndex">The index of the first item in view.</param>
        /// <param name="lastVisibleItemIndex">The index of the last item in view.</param>
        public void GetBandItems(out int firstVisibleItemIndex, out int lastVisibleItemIndex)
        {
            GetVisibleRange(true, out firstVisibleItemIndex, out lastVisibleItemIndex);
        }

        /// <summary>
        /// Scrolls to the end, so that the last item is in view.
        /// </summary>
        public void MakeLastItemVisible()
        {
            // The setter clamps, so a list shorter than the view stays at offset 0.
            if (IsVertical)
                SetVerticalOffset(extent.Height - viewport.Height);
            else
                SetHorizontalOffset(extent.Width - viewport.Width);
        }

        #endregion

        #region IScrollInfo

        /// <summary>Gets or sets whether the panel can scroll vertically.</summary>
        public bool CanVerticallyScroll { get; set; }

        /// <summary>Gets or sets whether the panel can scroll horizontally.</summary>
        public bool CanHorizontallyScroll { get; set; }

        /// <summary>Gets the width of the extent.</summary>
        public double ExtentWidth { get { return extent.Width; } }

        /// <summary>Gets the height of the extent.</summary>
        public double ExtentHeight { get { return extent.Height; } }

        /// <summary>Gets the width of the viewport.</summary>
        public double ViewportWidth { get { return viewport.Width; } }

        /// <summary>Gets the height of the viewport.</summary>
        public double ViewportHeight { get { return viewport.Height; } }

        /// <summary>Gets the horizontal scroll offset.</summary>
        public double HorizontalOffset { get { return offset.X; } }

        /// <summary>Gets the vertical scroll offset.</summary>
        public double VerticalOffset { get { return offset.Y; } }

        /// <summary>Gets or sets the ScrollViewer that owns the panel.</summary>
        public ScrollViewer ScrollOwner { get; set; }

        /// <summary>Scrolls back one band (one column when scrolling horizontally).</summary>
        public void LineUp()
        {
            if (IsVertical)
                SetVerticalOffset(offset.Y - CellHeight);
            else
                LineLeft();
        }

        /// <summary>Scrolls forward one band (one column when scrolling horizontally).</summary>
        public void LineDown()
        {
            if (IsVertical)
                SetVerticalOffset(offset.Y + CellHeight);
            else
                LineRight();
        }

        /// <summary>Scrolls left by one item width and spacing.</summary>
        public void LineLeft()
        {
            SetHorizontalOffset(offset.X - CellWidth);
        }

        /// <summary>Scrolls right by one item width and spacing.</summary>
        public void LineRight()
        {
            SetHorizontalOffset(offset.X + CellWidth);
        }

        /// <summary>Scrolls back one viewport in the scroll direction.</summary>
        public void PageUp()
        {
            if (IsVertical)
                SetVerticalOffset(offset.Y - viewport.Height);
            else
                PageLeft();
        }

        /// <summary>Scrolls forward one viewport in the scroll direction.</summary>
        public void PageDown()
        {
            if (IsVertical)
                SetVerticalOffset(offset.Y + viewport.Height);
            else
                PageRight();
        }

        /// <summary>Scrolls left by one viewport width.</summary>
        public void PageLeft()
        {
            SetHorizontalOffset(offset.X - viewport.Width);
        }

        /// <summary>Scrolls right by one viewport width.</summary>
        public void PageRight()
        {
            SetHorizontalOffset(offset.X + viewport.Width);
        }

        /// <summary>Scrolls back one band.</summary>
        public void MouseWheelUp()
        {
            LineUp();
        }

        /// <summary>Scrolls forward one band.</summary>
        public void MouseWheelDown()
        {
            LineDown();
        }

        /// <summary>Scrolls left one column.</summary>
        public void MouseWheelLeft()
        {
            LineLeft();
        }

        /// <summary>Scrolls right one column.</summary>
        public void MouseWheelRight()
        {
            LineRight();
        }

        /// <summary>Sets the horizontal scroll offset, kept within the extent.</summary>
        public void SetHorizontalOffset(double offset)
        {
            double value = Clamp(offset, extent.Width - viewport.Width);
            // Nothing is raised when the clamped value is unchanged. The parameter hides the
            // field, hence this.offset. Because offset is a Point field, X is assigned in place.
            if (value != this.offset.X)
            {
                this.offset.X = value;
                OnOffsetChanged();
            }
        }

        /// <summary>Sets the vertical scroll offset, kept within the extent.</summary>
        public void SetVerticalOffset(double offset)
        {
            double value = Clamp(offset, extent.Height - viewport.Height);
            if (value != this.offset.Y)
            {
                this.offset.Y = value;
                OnOffsetChanged();
            }
        }

        /// <summary>
        /// Scrolls the band of the container that holds the visual into view.
        /// </summary>
        /// <returns>The item's rectangle in the panel after scrolling, or Rect.Empty.</returns>
        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            // Looks for the realized child that is, or contains, the visual.
            for (int i = 0; visual != null && ItemContainerGenerator != null && i < InternalChildren.Count; i++)
            {
                UIElement child = InternalChildren[i];
                if (child != visual && !child.IsAncestorOf(visual))
                {
                    continue;
                }
                int itemIndex = ItemContainerGenerator.IndexFromGeneratorPosition(new GeneratorPosition(i, 0));
                if (itemIndex < 0)
                {
                    return Rect.Empty;
                }
                Rect cell = GetItemRect(itemIndex);
                if (IsVertical)
                {
                    // A cell above the view goes to the top less the margin, matching
                    // BringIndexIntoView. A cell below the view is aligned with the bottom edge.
                    if (cell.Top < offset.Y)
                        SetVerticalOffset(cell.Top - itemsMargin.Top);
                    else if (cell.Bottom > offset.Y + viewport.Height)
                        SetVerticalOffset(cell.Bottom - viewport.Height);
                }
                else
                {
                    if (cell.Left < offset.X)
                        SetHorizontalOffset(cell.Left - itemsMargin.Left);
                    else if (cell.Right > offset.X + viewport.Width)
                        SetHorizontalOffset(cell.Right - viewport.Width);
                }
                // The returned rectangle is relative to the viewport after scrolling.
                cell.Offset(-offset.X, -offset.Y);
                return cell;
            }
            return Rect.Empty;
        }

        /// <summary>
        /// Measure, not only arrange, is invalidated because the realized range depends on the
        /// offset.
        /// </summary>
        private void OnOffsetChanged()
        {
            if (ScrollOwner != null)
            {
                ScrollOwner.InvalidateScrollInfo();
            }
            InvalidateMeasure();
        }

        #endregion
    }
}
