using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ImageGear.Core;
using ImageGear.Display;

namespace ImageGear.Windows.Controls
{
    public partial class PageView
    {
        /// <summary>
        /// Initializes a new <see cref="PageView"/> that updates itself automatically.
        /// </summary>
        public PageView()
        {
            // Small changes are absolute and large changes are relative. SetScrollParams resolves
            // both against one percent of the bar's page, for example 5.0 for a page of 500.
            horizontalSmallChange = new ScrollBarIncrement(10, ScrollBarIncrementType.Absolute);
            horizontalLargeChange = new ScrollBarIncrement(90, ScrollBarIncrementType.Relative);
            verticalSmallChange = new ScrollBarIncrement(10, ScrollBarIncrementType.Absolute);
            verticalLargeChange = new ScrollBarIncrement(90, ScrollBarIncrementType.Relative);
            // Each instance gets its own settings objects here; a default held in property
            // metadata would be shared by every control.
            MouseToolSettings = new ImGearMouseToolSettings();
            ImageScaleSettings = new ImGearWpfDisplayScaleSettings();
            AnnotationScaleSettings = new ImGearWpfDisplayScaleSettings();
            updateMode = ImGearUpdateMode.Automatic;

            // Dropping needs AllowDrop as well as the Drop handler.
            AllowDrop = true;
            Drop += PageView_Drop;
            LostFocus += PageView_LostFocus;
            KeyUp += PageView_KeyUp;
            MouseEnter += PageView_MouseEnter;
        }

        /// <summary>
        /// Takes the template's scroll bars and canvases, and shows the display in them.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Handlers are removed from the old parts first, so reapplying a template neither
            // leaves them on discarded parts nor subscribes twice.
            if (HorizontalScrollBarElement != null)
                HorizontalScrollBarElement.Scroll -= ElementHorizontalScrollBar_Scroll;
            if (VerticalScrollBarElement != null)
                VerticalScrollBarElement.Scroll -= ElementVerticalScrollBar_Scroll;
            if (Canvas != null)
                Canvas.SizeChanged -= Canvas_SizeChanged;

            HorizontalScrollBarElement = GetTemplateChild(HorizontalScrollBarElementName) as ScrollBar;
            VerticalScrollBarElement = GetTemplateChild(VerticalScrollBarElementName) as ScrollBar;
            Canvas = GetTemplateChild(CanvasElementName) as Canvas;
            InProgressMarkCanvasPart = GetTemplateChild(InProgressMarkCanvasElementName) as Canvas;

            if (HorizontalScrollBarElement != null)
                HorizontalScrollBarElement.Scroll += ElementHorizontalScrollBar_Scroll;
            if (VerticalScrollBarElement != null)
                VerticalScrollBarElement.Scroll += ElementVerticalScrollBar_Scroll;
            if (Canvas != null)
                Canvas.SizeChanged += Canvas_SizeChanged;
            // Missing template parts stay null, and every user of them checks for that.
            isLoaded = true;
            UpdateIfAutomatic();
        }

        private void Canvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateIfAutomatic();
        }

        /// <summary>
        /// Renders the display: the page (unless only the annotations changed), then its marks; raises <see cref="Updated"/>.
        /// </summary>
        internal void Update(bool annotationsOnly)
        {
            // Nothing can be drawn before the template supplies a canvas, and Updated is not
            // raised then.
            if (Canvas == null)
                return;
            if (Display == null)
            {
                // Without a display both canvases are cleared, so no stale page or mark stays
                // visible.
                Canvas.Children.Clear();
                if (InProgressMarkCanvasPart != null)
                    InProgressMarkCanvasPart.Children.Clear();
            }
            else
            {
                if (!annotationsOnly)
                    Display.Draw(Canvas, this, ImageScaleSettings);
                DrawAnnotations(this);
            }
            // Raised after every update that reaches this point, including the clearing one.
            if (updatedHandler != null)
                updatedHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Draws the display's marks on the canvas and the mark in progress on its own canvas.
        /// </summary>
        private void DrawAnnotations(object state)
        {
            // Cleared first, so the flag is reset even when nothing can be drawn.
            annotationsPending = false;
            if (Canvas == null || Display == null)
                return;
            ImGearRenderSettings settings = new ImGearRenderSettings();
            ApplyAnnotationSettings(ref settings);
            // While marks are hidden, null is passed in place of each mark page.
            Display.DrawAnnotations(Canvas, this, AnnotationScaleSettings, settings, AreAnnotationsHidden ? null : Display.ARTPage);
            if (InProgressMarkCanvasPart != null)
                Display.DrawAnnotations(InProgressMarkCanvasPart, this, AnnotationScaleSettings, settings, AreAnnotationsHidden ? null : GetInProgressARTPage());
        }

        /// <summary>
        /// Scrolls vertically with the mouse wheel when <see cref="IsMouseWheelScrollEnabled"/> is set.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            // Off by default, because the property is registered without metadata and a bool
            // defaults to false.
            if (!IsMouseWheelScrollEnabled || Display == null || VerticalScrollBarElement == null)
                return;
            // A positive Delta means the wheel rolled away from the user, which scrolls up by one
            // SmallChange.
            ScrollEventType type = e.Delta > 0 ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement;
            Display.HandleScroll(this, ImGearScrollBarType.Vertical, (int)ComputeScrollValue(VerticalScrollBarElement, type));
            // Marking the event handled stops an outer container from also scrolling.
            e.Handled = true;
        }

        #region IImGearScrollableView

        /// <summary>
        /// Gets the area of the control that shows the page, in device coordinates.
        /// </summary>
        public ImGearRectangle ClientRectangle
        {
            get
            {
                // Before the template is applied, the whole control size is used instead.
                if (Canvas == null)
                    return new ImGearRectangle(0, 0, (int)ActualWidth, (int)ActualHeight);
                return new ImGearRectangle(0, 0, (int)Canvas.ActualWidth, (int)Canvas.ActualHeight);
            }
        }

        private ScrollBar GetScrollBar(ImGearScrollBarType type)
        {
            return type == ImGearScrollBarType.Horizontal ? HorizontalScrollBarElement : VerticalScrollBarElement;
        }

        public void EnableScrollBar(ImGearScrollBarType type, bool enable)
        {
            ScrollBar bar = GetScrollBar(type);
            if (bar != null)
                bar.IsEnabled = enable;
        }

        public ImGearSize GetScrollBarDimensions(ImGearScrollBarType type)
        {
            ScrollBar bar = GetScrollBar(type);
            return bar == null ? new ImGearSize(0, 0) : new ImGearSize((int)bar.ActualWidth, (int)bar.ActualHeight);
        }

        public void GetScrollParams(ImGearScrollBarType type, ref ImGearScrollInfo info)
        {
            ScrollBar bar = GetScrollBar(type);
            if (bar == null)
                return;
            ImGearScrollBarInfo barInfo = type == ImGearScrollBarType.Horizontal ? info.Horizontal : info.Vertical;
            barInfo.Min = (int)bar.Minimum;
            barInfo.Max = (int)bar.Maximum;
            barInfo.Page = (int)bar.ViewportSize;
            barInfo.Pos = (int)bar.Value;
        }

        public bool IsScrollBarVisible(ImGearScrollBarType type)
        {
            ScrollBar bar = GetScrollBar(type);
            // A Hidden bar counts as not visible.
            return bar != null && bar.Visibility == Visibility.Visible;
        }

        /// <summary>
        /// Sets a scroll bar's range, page and position; its small and large changes come from the ScrollBarIncrement values.
        /// </summary>
        public void SetScrollParams(ImGearScrollBarType type, ImGearScrollInfo info, bool redraw)
        {
            ScrollBar bar = GetScrollBar(type);
            if (bar == null)
                return;
            bool horizontal = type == ImGearScrollBarType.Horizontal;
            ImGearScrollBarInfo barInfo = horizontal ? info.Horizontal : info.Vertical;
            // The range is set before Value because a range control coerces Value into Min..Max.
            // Setting Pos first could clamp it against the old range.
            bar.Minimum = barInfo.Min;
            bar.Maximum = barInfo.Max;
            bar.ViewportSize = barInfo.Page;
            bar.Value = barInfo.Pos;
            bar.SmallChange = (horizontal ? HorizontalSmallChange : VerticalSmallChange).ResolveIncrement(barInfo.Page / 100.0);
            bar.LargeChange = (horizontal ? HorizontalLargeChange : VerticalLargeChange).ResolveIncrement(barInfo.Page / 100.0);
        }

        public void ShowScrollBar(ImGearScrollBarType type, bool show)
        {
            ScrollBar bar = GetScrollBar(type);
            if (bar != null)
                bar.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion
    }
}
