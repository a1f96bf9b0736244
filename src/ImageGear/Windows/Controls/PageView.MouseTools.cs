using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ImageGear.Core;
using ImageGear.Display;

namespace ImageGear.Windows.Controls
{
    public partial class PageView
    {
        /// <summary>
        /// Takes the cursor of the new tool; <paramref name="annotationMode"/> tells that the annotation tools were in use and end here.
        /// </summary>
        private void OnMouseToolChanged(ImGearMouseTool mouseTool, bool annotationMode)
        {
            // Ends any drag of the old tool first, releasing capture and removing its band or
            // magnifier, before the new cursor is applied.
            EndViewingTool();
            savedCursor = GetToolCursor(mouseTool);
            Cursor = savedCursor;
            // Switching to an annotation tool enters annotation mode. Leaving annotation tools
            // only refreshes the controller, and only if it was ever created.
            if (IsAnnotationTool(mouseTool) && AnnotationsAreAvailable())
                ApplyAnnotationMode(AnnotationMode);
            else if (annotationMode && annotationModeController != null)
                annotationModeController.Refresh();
        }

        /// <summary>
        /// Relies on enum order: every value from SelectMark onward counts as an annotation tool. A
        /// new viewing tool must be declared before SelectMark.
        /// </summary>
        private static bool IsAnnotationTool(ImGearMouseTool mouseTool)
        {
            return mouseTool >= ImGearMouseTool.SelectMark;
        }

        private Cursor GetToolCursor(ImGearMouseTool mouseTool)
        {
            ImGearMouseToolSettings s = MouseToolSettings;
            switch (mouseTool)
            {
                // A null cursor sets no cursor of its own on the element.
                case ImGearMouseTool.None: return null;
                case ImGearMouseTool.HandPan: return s.HandPan.Cursor;
                case ImGearMouseTool.Select: return s.Select.Cursor;
                case ImGearMouseTool.RectangleZoom: return s.RectangleZoom.Cursor;
                case ImGearMouseTool.ZoomIn: return s.ZoomIn.Cursor;
                case ImGearMouseTool.ZoomOut: return s.ZoomOut.Cursor;
                case ImGearMouseTool.Magnifier: return s.Magnifier.Cursor;
                case ImGearMouseTool.SelectMark: return Cursors.Arrow;
                // Every annotation tool other than SelectMark gets the cross.
                default: return Cursors.Cross;
            }
        }

        /// <summary>
        /// Tells whether a viewing tool may act at <paramref name="point"/>: anywhere for the image interaction area, else on the page.
        /// </summary>
        private bool IsInInteractionArea(Point point)
        {
            ImGearMouseToolSettings s = MouseToolSettings;
            // Tools not listed, including Magnifier, default to Device and so need the point to be
            // on the page.
            ImGearInteractionArea area = ImGearInteractionArea.Device;
            switch (MouseTool)
            {
                case ImGearMouseTool.HandPan: area = s.HandPan.InteractionArea; break;
                case ImGearMouseTool.Select: area = s.Select.InteractionArea; break;
                case ImGearMouseTool.RectangleZoom: area = s.RectangleZoom.InteractionArea; break;
                case ImGearMouseTool.ZoomIn: area = s.ZoomIn.InteractionArea; break;
                case ImGearMouseTool.ZoomOut: area = s.ZoomOut.InteractionArea; break;
            }
            return area == ImGearInteractionArea.Image || IsPointOnPage(point);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Focus is taken before the checks below, so a click focuses the view even when no
            // display is set.
            Focus();
            if (Display == null || Canvas == null)
                return;
            Point point = e.GetPosition(Canvas);
            // Annotation tools get the canvas point and return before capture, so isCapturing
            // stays false for them.
            if (IsAnnotationTool(MouseTool))
            {
                if (AnnotationsAreAvailable())
                    ForwardPointerDown(point.X, point.Y);
                return;
            }
            // The magnifier skips the interaction-area test; None ignores the press.
            if (MouseTool == ImGearMouseTool.None || (MouseTool != ImGearMouseTool.Magnifier && !IsInInteractionArea(point)))
                return;
            mouseDownPoint = point;
            lastMousePosition = point;
            switch (MouseTool)
            {
                // Zoom in and out act on the press alone and return before capture, so no drag
                // follows.
                case ImGearMouseTool.ZoomIn:
                    ZoomAt(point, MouseToolSettings.ZoomIn.ZoomFactor);
                    return;
                case ImGearMouseTool.ZoomOut:
                    ZoomAt(point, MouseToolSettings.ZoomOut.ZoomFactor);
                    return;
                case ImGearMouseTool.HandPan:
                    // Scroll positions are kept from the press, so each move pans by the total
                    // offset from the press point, not by the last step.
                    lastScrollPosition = new Point(HorizontalScrollBarElement.Value, VerticalScrollBarElement.Value);
                    break;
                case ImGearMouseTool.Select:
                case ImGearMouseTool.RectangleZoom:
                    System.Windows.Shapes.Rectangle band = SelectionBand();
                    band.Style = MouseTool == ImGearMouseTool.Select ? MouseToolSettings.Select.SelectionStyle : MouseToolSettings.RectangleZoom.SelectionStyle;
                    PlaceBand(band, point);
                    // Z index 2 puts the band above canvas children with a lower index.
                    Panel.SetZIndex(band, 2);
                    Canvas.Children.Add(band);
                    break;
                case ImGearMouseTool.Magnifier:
                    // One magnifier view, made at the first press; its display takes the current page and ART page at each press.
                    if (magnifierView == null)
                        magnifierView = new PageView { IsHitTestVisible = false, Display = new ImGearPresentationPageDisplay() };
                    magnifierView.Width = MouseToolSettings.Magnifier.Width;
                    magnifierView.Height = MouseToolSettings.Magnifier.Height;
                    magnifierView.Display.Page = Display.Page;
                    magnifierView.Display.ARTPage = Display.ARTPage;
                    CopyDisplaySettings(Display, magnifierView.Display);
                    // Subscribed on each press and unsubscribed in EndViewingTool, so handlers do
                    // not pile up on the reused magnifier.
                    magnifierView.Loaded += MagnifierView_Loaded;
                    Canvas.Children.Add(magnifierView);
                    break;
            }
            isCapturing = true;
            CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (Display == null || Canvas == null)
                return;
            Point point = e.GetPosition(Canvas);
            if (IsAnnotationTool(MouseTool))
            {
                if (AnnotationsAreAvailable())
                    ForwardPointerMove(point.X, point.Y);
                return;
            }
            if (!isCapturing)
                return;
            lastMousePosition = point;
            switch (MouseTool)
            {
                case ImGearMouseTool.HandPan:
                    // Dragging right scrolls left. For example, press-time scroll 200 and a
                    // 30-pixel move right give 200 - 30 = 170.
                    Display.HandleScroll(this, ImGearScrollBarType.Horizontal, (int)(lastScrollPosition.X - (point.X - mouseDownPoint.X)));
                    Display.HandleScroll(this, ImGearScrollBarType.Vertical, (int)(lastScrollPosition.Y - (point.Y - mouseDownPoint.Y)));
                    break;
                case ImGearMouseTool.Select:
                case ImGearMouseTool.RectangleZoom:
                    PlaceBand(SelectionBand(), point);
                    break;
                case ImGearMouseTool.Magnifier:
                    // Until the magnifier has loaded, moves do not update it.
                    if (magnifierView != null && magnifierView.IsLoaded)
                        UpdateMagnifierView();
                    break;
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (Display == null || Canvas == null)
            {
                // The display was cleared mid-drag: letting the mouse go ends the drag (OnLostMouseCapture).
                ReleaseMouseCapture();
                return;
            }
            Point point = e.GetPosition(Canvas);
            if (IsAnnotationTool(MouseTool))
            {
                if (AnnotationsAreAvailable())
                    ForwardPointerUp(point.X, point.Y);
                return;
            }
            if (!isCapturing)
                return;
            if (MouseTool == ImGearMouseTool.Select || MouseTool == ImGearMouseTool.RectangleZoom)
            {
                System.Windows.Shapes.Rectangle band = SelectionBand();
                PlaceBand(band, point);
                bool select = MouseTool == ImGearMouseTool.Select;
                int minimumArea = select ? MouseToolSettings.Select.MinimumArea : MouseToolSettings.RectangleZoom.MinimumArea;
                // A click without movement gives a 0 × 0 band and is ignored even when the minimum
                // area is zero. For example, 10 × 4 = 40 passes a minimum of 25.
                if (band.Width * band.Height >= minimumArea && band.Width > 0 && band.Height > 0)
                {
                    ImGearRectangle bounds = GetElementBounds(band);
                    if (select)
                        MouseToolSettings.Select.SelectionRectangle = bounds;
                    else
                        ZoomToRectangle(bounds);
                }
            }
            // Reached for every captured viewing tool, pan and magnifier included, not only the
            // bands.
            EndViewingTool();
        }

        /// <summary>
        /// Losing the mouse (a context menu opening, another window activated, a dialog) ends a drag of a viewing tool
        /// and the annotation gesture as a release does.
        /// </summary>
        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            base.OnLostMouseCapture(e);
            if (isCapturing)
                EndViewingTool();
            // The controller gets a pointer-up whenever it exists, so an annotation gesture cut
            // off by lost capture is closed.
            if (annotationModeController != null)
            {
                Point point = e.GetPosition(Canvas);
                annotationModeController.OnPointerUp(point.X, point.Y);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Shift and Ctrl are tracked only while the mark-selection tool is active and
            // annotations are available.
            if (MouseTool == ImGearMouseTool.SelectMark && AnnotationsAreAvailable())
            {
                if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
                    SetShiftHeld(true);
                if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                    SetCtrlHeld(true);
            }
        }

        /// <summary>
        /// Ends a drag of a viewing tool: releases the mouse and takes the rubber band and the magnifier off the canvas.
        /// </summary>
        private void EndViewingTool()
        {
            if (isCapturing)
                ReleaseCapture();
            if (Canvas == null)
                return;
            // Both bands are removed whatever the tool. Removing an element that is not on the
            // canvas does nothing.
            Canvas.Children.Remove(MouseToolSettings.Select.SelectionVisual);
            Canvas.Children.Remove(MouseToolSettings.RectangleZoom.SelectionVisual);
            if (magnifierView != null)
            {
                // The magnifier itself is kept for reuse; only its handler and its place on the
                // canvas go.
                magnifierView.Loaded -= MagnifierView_Loaded;
                Canvas.Children.Remove(magnifierView);
            }
        }

        private System.Windows.Shapes.Rectangle SelectionBand()
        {
            return MouseTool == ImGearMouseTool.Select ? MouseToolSettings.Select.SelectionVisual : MouseToolSettings.RectangleZoom.SelectionVisual;
        }

        /// <summary>
        /// Normalises a drag in any direction. For example, press (50,80) and mouse (20,100) give
        /// left 20, top 80, width 30, height 20.
        /// </summary>
        private void PlaceBand(FrameworkElement band, Point point)
        {
            Canvas.SetLeft(band, Math.Min(point.X, mouseDownPoint.X));
            Canvas.SetTop(band, Math.Min(point.Y, mouseDownPoint.Y));
            band.Width = Math.Abs(point.X - mouseDownPoint.X);
            band.Height = Math.Abs(point.Y - mouseDownPoint.Y);
        }

        /// <summary>
        /// Multiplies the zoom by <paramref name="factor"/>, keeping the image point under <paramref name="point"/> in place.
        /// </summary>
        private void ZoomAt(Point point, double factor)
        {
            // The image point is taken under the old zoom, before ScrollTo changes it.
            ImGearDoublePoint[] imagePoint = new ImGearDoublePoint[] { new ImGearDoublePoint(point.X, point.Y) };
            Display.ConvertCoordinates(this, ImGearCoordConvModes.DEVICE_TO_IMAGE, imagePoint);
            ImGearZoomInfo zoom = Display.GetZoomInfo(this);
            ScrollTo(imagePoint[0], new ImGearZoomInfo(zoom.Horizontal.Value * factor, zoom.Vertical.Value * factor, true, true), point);
        }

        /// <summary>
        /// Zooms so that an image rectangle fills the view, centred.
        /// </summary>
        private void ZoomToRectangle(ImGearRectangle bounds)
        {
            ImGearRectangle client = ClientRectangle;
            // The smaller ratio makes the whole rectangle fit. Max(1, …) avoids dividing by zero
            // for a zero-width or zero-height rectangle. For example, client 800 × 600 and bounds
            // 200 × 100 give min(4, 6) = 4.
            double zoom = Math.Min((double)client.Width / Math.Max(1, bounds.Width), (double)client.Height / Math.Max(1, bounds.Height));
            ImGearDoublePoint center = new ImGearDoublePoint(bounds.Left + bounds.Width / 2.0, bounds.Top + bounds.Height / 2.0);
            ScrollTo(center, new ImGearZoomInfo(zoom, zoom, true, true), new Point(client.Width / 2.0, client.Height / 2.0));
        }

        private void ScrollTo(ImGearDoublePoint imagePoint, ImGearZoomInfo zoom, Point devicePoint)
        {
            // The zoom must be set first, because the scroll offsets below are in zoomed units.
            // For example, image x 100 at zoom 2 placed at device x 150 scrolls to 200 - 150 = 50.
            // Casting truncates toward zero.
            Display.UpdateZoomFrom(zoom);
            Display.HandleScroll(this, ImGearScrollBarType.Horizontal, (int)(imagePoint.X * zoom.Horizontal.Value - devicePoint.X));
            Display.HandleScroll(this, ImGearScrollBarType.Vertical, (int)(imagePoint.Y * zoom.Vertical.Value - devicePoint.Y));
        }

        /// <summary>
        /// Centres the magnifier on the mouse and shows in it the image around the point under the mouse.
        /// </summary>
        private void UpdateMagnifierView()
        {
            double width = MouseToolSettings.Magnifier.Width, height = MouseToolSettings.Magnifier.Height;
            Canvas.SetLeft(magnifierView, lastMousePosition.X - width / 2);
            Canvas.SetTop(magnifierView, lastMousePosition.Y - height / 2);
            // The point is converted with the main view's display, then scrolled in the magnifier
            // at the magnifier's own zoom, so that image point sits at the magnifier's centre.
            ImGearDoublePoint[] imagePoint = new ImGearDoublePoint[] { new ImGearDoublePoint(lastMousePosition.X, lastMousePosition.Y) };
            Display.ConvertCoordinates(this, ImGearCoordConvModes.DEVICE_TO_IMAGE, imagePoint);
            ImGearZoomInfo zoom = magnifierView.Display.GetZoomInfo(magnifierView);
            magnifierView.Display.HandleScroll(magnifierView, ImGearScrollBarType.Horizontal, (int)(imagePoint[0].X * zoom.Horizontal.Value - width / 2));
            magnifierView.Display.HandleScroll(magnifierView, ImGearScrollBarType.Vertical, (int)(imagePoint[0].Y * zoom.Vertical.Value - height / 2));
        }
    }
}
