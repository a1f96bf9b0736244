using System;
using System.Collections.Generic;
using ImageGear.ART;
using ImageGear.Core;
using ImageGear.Display;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// Creates, selects and moves marks with the mouse for a <see cref="PageView"/>, through its <see cref="IArtContext"/>.
    /// Pointer positions are device coordinates on the view's canvas; marks keep image coordinates.
    /// A mark being created lives on the in-progress ART page (<see cref="IArtContext.GetInProgressPage"/>) and moves to
    /// the display's ART page when it is finished.
    /// </summary>
    internal class AnnotationModeController
    {
        /// <summary>How a mark is drawn with the mouse.</summary>
        private enum Gesture { Drag, Click, Freehand, Poly }

        private readonly IArtContext context;
        private ImGearAnnotationMode mode = ImGearAnnotationMode.Edit;
        /// <summary>
        /// pressed is set only by a press this controller acted on. movingMarks and panning are the
        /// two SelectMark drags, and EndDrag ends both together.
        /// </summary>
        private bool shiftHeld, ctrlHeld, pressed, movingMarks, panning;

        // The mark being created, how it is drawn, its clicked points (poly marks) and its own colours.
        private ImGearARTMark creating;
        private ImGearMouseTool creatingTool;
        private Gesture gesture;
        private readonly List<ImGearPoint> polyPoints = new List<ImGearPoint>();
        /// <summary>
        /// Environment.TickCount at the last press on the mark in progress, used to detect a double
        /// click.
        /// </summary>
        private int lastPressTick;
        /// <summary>
        /// These are the mark's own colours, set aside while it may be drawn in the creator colour;
        /// FinishCreation puts them back.
        /// </summary>
        private ImGearRGBQuad savedForeColor, savedBackColor;
        private int savedOpacity;

        // SelectMark drags: the press in image (moving) or device (panning) coordinates, what was applied so far.
        private ImGearDoublePoint dragStart;
        /// <summary>
        /// movedX and movedY count the whole image pixels already applied, so each move adds only
        /// the difference.
        /// </summary>
        private int movedX, movedY, panStartX, panStartY;

        internal AnnotationModeController(IArtContext context)
        {
            this.context = context;
        }

        /// <summary>The page changed: drops the mark in progress and any drag.</summary>
        internal void Refresh()
        {
            CancelCreation();
            EndDrag();
        }

        internal void EnterEditMode() { SetMode(ImGearAnnotationMode.Edit); }
        internal void EnterRunMode() { SetMode(ImGearAnnotationMode.Run); }
        internal void EnterViewMode() { SetMode(ImGearAnnotationMode.View); }

        private void SetMode(ImGearAnnotationMode newMode)
        {
            mode = newMode;
            // Setting a mode, even the current one, drops the mark in progress and any drag.
            Refresh();
        }

        /// <summary>Shift held: a click on a mark toggles it in the selection instead of selecting it alone.</summary>
        internal void SetShiftHeld(bool held) { shiftHeld = held; }

        /// <summary>Ctrl held: dragging with SelectMark pans the view instead of moving marks.</summary>
        internal void SetCtrlHeld(bool held) { ctrlHeld = held; }

        /// <summary>
        /// Pointer pressed at a device point: starts or continues a mark, or selects marks, or starts a pan.
        /// Edit mode does all; Run mode only pans; View mode does nothing.
        /// </summary>
        internal void OnPointerDown(double x, double y)
        {
            if (mode == ImGearAnnotationMode.View || ArtPage == null)
                return;
            bool selectTool = context.MouseTool == ImGearMouseTool.SelectMark;
            // Ctrl with SelectMark is tested before the mode, so Run mode can still pan.
            if (selectTool && ctrlHeld)
            {
                StartPan(x, y);
            }
            else if (mode != ImGearAnnotationMode.Edit)
            {
                return;
            }
            else if (selectTool)
            {
                SelectAt(x, y);
            }
            else if (IsCreateTool(context.MouseTool))
            {
                // When image interaction is off, a create press that converts to a point outside
                // the image is ignored.
                if (!context.IsImageInteraction() && !IsOnImage(x, y))
                    return;
                // A press with another tool, or while a drag, click or freehand mark is in
                // progress, drops that mark first. Only a poly mark with the same tool takes
                // further points.
                if (creating != null && (gesture != Gesture.Poly || creatingTool != context.MouseTool))
                    CancelCreation();
                if (creating == null)
                    StartCreation(x, y);
                else
                    AddPolyPoint(x, y);
            }
            else
            {
                return;
            }
            // This is reached only when the press was acted on. The early returns leave pressed
            // false, so the matching release does nothing.
            pressed = true;
            context.CaptureMouse();
        }

        /// <summary>Pointer moved: grows the mark in progress, moves the selected marks or pans.</summary>
        internal void OnPointerMove(double x, double y)
        {
            // The coordinate conversions below need the display.
            if (context.Display == null)
                return;
            if (panning)
            {
                Pan(x, y);
            }
            else if (movingMarks)
            {
                MoveSelected(x, y);
            }
            else if (creating != null && (pressed || gesture == Gesture.Poly))
            {
                // Poly marks follow the pointer with no button down; the other gestures follow it
                // only while pressed.
                ImGearPoint p = ToImage(x, y);
                // A drag keeps its first point as the anchor and replaces the second point; a
                // click moves its single point.
                if (gesture == Gesture.Drag)
                    creating.Points = new[] { creating.Points[0], p };
                else if (gesture == Gesture.Click)
                    creating.Points = new[] { p };
                else if (gesture == Gesture.Freehand)
                {
                    ImGearPoint last = creating.Points[creating.Points.Length - 1];
                    // A point is appended only when the rounded image point changes, so a still
                    // pointer adds no duplicates.
                    if (last.X != p.X || last.Y != p.Y)
                        creating.Points = Append(creating.Points, p);
                }
                else
                    ShowPoly(p);
                context.InvalidateAnnotations(true);
            }
        }

        /// <summary>Pointer released: finishes drag, click and freehand marks and ends moving or panning.</summary>
        internal void OnPointerUp(double x, double y)
        {
            if (!pressed)
                return;
            // Poly marks are not finished on release. They end by a double click, by auto close,
            // or on a protractor's third point.
            if (creating != null && gesture != Gesture.Poly && context.Display != null)
            {
                // The move comes first so the mark's last point is the release point before it is
                // judged and finished.
                OnPointerMove(x, y);
                FinishCreation();
            }
            pressed = false;
            context.ReleaseCapture();
            EndDrag();
        }

        /// <summary>Makes the properties window of a mark on the display's ART page.</summary>
        internal IImGearMarkEditorWindow CreateEditorWindow(ImGearARTMark mark)
        {
            return new MarkEditorWindow(context.Display == null ? null : context.Display.ARTPage as ImGearARTPage);
        }

        private ImGearARTPage ArtPage
        {
            get { return context.Display == null ? null : context.Display.ARTPage as ImGearARTPage; }
        }

        private static bool IsCreateTool(ImGearMouseTool tool)
        {
            // This relies on the create tools being one contiguous range of the enum. A tool
            // outside CreateRectangleMark..CreateCustomMark is not a create tool.
            return tool >= ImGearMouseTool.CreateRectangleMark && tool <= ImGearMouseTool.CreateCustomMark;
        }

        private bool IsOnImage(double x, double y)
        {
            ImGearPage page = context.Display.Page;
            if (page == null || page.DIB == null)
                return false;
            ImGearDoublePoint p = ToImageExact(x, y);
            // The bounds are inclusive, so a point on the far edge, at exactly Width or Height,
            // counts as on the image.
            return p.X >= 0 && p.Y >= 0 && p.X <= page.DIB.Width && p.Y <= page.DIB.Height;
        }

        #region Creating marks

        /// <summary>
        /// Starts a mark at a device point: clones the tool's template (a custom mark comes from the MarkCreating
        /// handler), raises MarkCreating and puts the mark the handler leaves on the in-progress page.
        /// </summary>
        private void StartCreation(double x, double y)
        {
            ImGearMouseTool tool = context.MouseTool;
            string controller;
            ImGearARTMark mark = CloneTemplate(tool, out controller);
            ImGearMarkCreatingEventArgs args = new ImGearMarkCreatingEventArgs(controller, mark);
            // The handler can replace the mark through args. A null mark, as with a custom mark
            // the handler does not supply, starts nothing.
            context.HandleMarkCreating(ref args);
            mark = args.Mark;
            if (mark == null)
                return;

            ImGearPoint p = ToImage(x, y);
            // The gesture is taken from the mark the handler returned, so a handler can change it
            // by changing the mark's type.
            gesture = GestureOf(tool, mark);
            polyPoints.Clear();
            // Click and freehand start with the press point. A drag starts with two equal points,
            // and the second is a separate object that later moves replace. Poly points come from
            // ShowPoly below.
            if (gesture == Gesture.Click || gesture == Gesture.Freehand)
                mark.Points = new[] { p };
            else if (gesture == Gesture.Drag)
                mark.Points = new[] { p, new ImGearPoint(p.X, p.Y) };
            if (mark is ImGearARTImage && context.DefaultImage() != null)
                ((ImGearARTImage)mark).Image = context.DefaultImage();

            // The colours are saved before the creator colour overrides them. BackColor is
            // replaced only when the mark has one, so a mark without fill stays without.
            savedForeColor = mark.ForeColor;
            savedBackColor = mark.BackColor;
            savedOpacity = mark.Opacity;
            if (!context.DrawPreviewEnabled())
            {
                System.Windows.Media.Color color = context.GetCreatorColor();
                mark.ForeColor = new ImGearRGBQuad(color.R, color.G, color.B);
                if (mark.BackColor != null)
                    mark.BackColor = new ImGearRGBQuad(color.R, color.G, color.B);
                mark.Opacity = context.GetCreatorOpacity();
            }

            creating = mark;
            creatingTool = tool;
            // Double-click timing starts at this press.
            lastPressTick = Environment.TickCount;
            ImGearARTPage inProgress = context.GetInProgressPage();
            if (inProgress != null)
            {
                // The in-progress page holds only the mark being created.
                inProgress.RemoveMarks();
                inProgress.AddMark(mark, ImGearARTCoordinatesType.IMAGE_COORD);
            }
            if (gesture == Gesture.Poly)
            {
                // The first clicked point, then a floating point at the same place that follows
                // the pointer.
                polyPoints.Add(p);
                ShowPoly(p);
            }
            context.InvalidateAnnotations(true);
        }

        /// <summary>
        /// A further click on a poly mark. A second press within DoubleClickThreshold ms ends the mark (a protractor
        /// ends on its third point instead). With auto close, a click within PolyMarkPointRadius device pixels of the
        /// first point ends a polyline of 3 or more points, closed. With auto rollback, a click within that radius of
        /// the last point takes that point back instead of adding one.
        /// </summary>
        private void AddPolyPoint(double x, double y)
        {
            int now = Environment.TickCount;
            // The unchecked difference stays right when TickCount wraps. For example, last =
            // int.MaxValue - 100 and now = int.MinValue + 100 give 201 ms.
            bool doubleClick = unchecked(now - lastPressTick) <= context.DoubleClickThreshold();
            lastPressTick = now;
            bool protractor = creating.Type == ImGearARTMarkType.ImGearARTMarkProtractor;
            ImGearPoint p = ToImage(x, y);
            int radius = context.PolyMarkPointRadius();
            // A double click adds no point, and the points clicked so far, without the floating
            // one, make the mark. A protractor ignores the double click altogether.
            if (doubleClick)
            {
                if (!protractor)
                    FinishCreation();
                return;
            }
            // The distance is measured in device pixels, so the radius is the same on screen at
            // any zoom.
            if (creating is ImGearARTPolyline && context.IsPolylineAutoClose() && polyPoints.Count >= 3 && DeviceDistance(polyPoints[0], x, y) <= radius)
            {
                ((ImGearARTPolyline)creating).Closed = true;
                FinishCreation();
                return;
            }
            // Rollback needs at least two points, so the first point is never taken back.
            if (context.IsPolyMarkAutoRollback() && polyPoints.Count >= 2 && DeviceDistance(polyPoints[polyPoints.Count - 1], x, y) <= radius)
                polyPoints.RemoveAt(polyPoints.Count - 1);
            else
                polyPoints.Add(p);
            ShowPoly(p);
            context.InvalidateAnnotations(true);
            // A protractor ends on its third clicked point, after it has been shown.
            if (protractor && polyPoints.Count == 3)
                FinishCreation();
        }

        /// <summary>Shows the clicked points of a poly mark and a last point that follows the pointer.</summary>
        private void ShowPoly(ImGearPoint floating)
        {
            creating.Points = Append(polyPoints.ToArray(), floating);
        }

        /// <summary>
        /// Ends the mark in progress: a mark too small to see is discarded, otherwise it gets its own colours back
        /// and is added to the display's ART page; then, with IsResetToolEnabled, the tool becomes SelectMark.
        /// </summary>
        private void FinishCreation()
        {
            ImGearARTMark mark = creating;
            // The floating point is dropped; only the clicked points remain.
            if (gesture == Gesture.Poly)
                mark.Points = polyPoints.ToArray();
            // The size is judged before CancelCreation clears creating and polyPoints; the local
            // mark still holds the mark.
            bool keep = IsBigEnough(mark);
            CancelCreation();
            ImGearARTPage page = ArtPage;
            // A discarded mark only leaves the in-progress page, and the tool is not reset.
            if (!keep || page == null)
                return;
            mark.ForeColor = savedForeColor;
            mark.BackColor = savedBackColor;
            mark.Opacity = savedOpacity;
            // Rectangle-like marks drawn in any direction are rewritten as their bounds' top-left
            // and bottom-right corners.
            if (gesture == Gesture.Drag && IsRectType(mark))
            {
                ImGearRectangle r = mark.Bounds;
                mark.Points = new[] { new ImGearPoint(r.Left, r.Top), new ImGearPoint(r.Right, r.Bottom) };
            }
            page.AddMark(mark, ImGearARTCoordinatesType.IMAGE_COORD);
            if (context.IsResetToolEnabled())
                context.MouseTool = ImGearMouseTool.SelectMark;
        }

        /// <summary>
        /// Rect marks need a width and a height, two-point marks two distinct points, freehand two points, polygons
        /// three, protractors exactly three, other poly marks two. With auto rollback, a poly mark whose length in
        /// device pixels is below PolyMarkAutoRollbackThreshold is rolled back (discarded).
        /// </summary>
        private bool IsBigEnough(ImGearARTMark mark)
        {
            ImGearPoint[] pts = mark.Points;
            switch (gesture)
            {
                case Gesture.Click:
                    return true;
                case Gesture.Drag:
                    ImGearRectangle r = mark.Bounds;
                    // A rectangle-like mark needs both a width and a height. Other drag marks need
                    // one of them, so a horizontal or vertical line counts.
                    return IsRectType(mark) ? r.Width > 0 && r.Height > 0 : r.Width > 0 || r.Height > 0;
                case Gesture.Freehand:
                    return pts.Length >= 2;
            }
            if (pts.Length < (mark.Type == ImGearARTMarkType.ImGearARTMarkPolygon || mark.Type == ImGearARTMarkType.ImGearARTMarkProtractor ? 3 : 2))
                return false;
            if (!context.IsPolyMarkAutoRollback())
                return true;
            // The length is summed along the points in device pixels, so the threshold does not
            // depend on zoom.
            double length = 0;
            for (int i = 1; i < pts.Length; i++)
            {
                ImGearDoublePoint d = ToDevice(pts[i]);
                length += DeviceDistance(pts[i - 1], d.X, d.Y);
            }
            return length >= context.PolyMarkAutoRollbackThreshold();
        }

        /// <summary>Drops the mark in progress, if any, and clears the in-progress page.</summary>
        private void CancelCreation()
        {
            creating = null;
            polyPoints.Clear();
            ImGearARTPage inProgress = context.GetInProgressPage();
            // The view is redrawn only when a mark was actually removed.
            if (inProgress != null && inProgress.MarkCount > 0)
            {
                inProgress.RemoveMarks();
                context.InvalidateAnnotations(true);
            }
        }

        private static bool IsRectType(ImGearARTMark mark)
        {
            return mark is ImGearARTRectangle || mark is ImGearARTText || mark is ImGearARTImage;
        }

        private static Gesture GestureOf(ImGearMouseTool tool, ImGearARTMark mark)
        {
            // The freehand tool draws freehand whatever the type of the mark.
            if (tool == ImGearMouseTool.CreateFreehandMark)
                return Gesture.Freehand;
            switch (mark.Type)
            {
                case ImGearARTMarkType.ImGearARTMarkPoint:
                    return Gesture.Click;
                case ImGearARTMarkType.ImGearARTMarkFreehand:
                    return Gesture.Freehand;
                case ImGearARTMarkType.ImGearARTMarkPolyline:
                case ImGearARTMarkType.ImGearARTMarkPolygon:
                case ImGearARTMarkType.ImGearARTMarkCurve:
                case ImGearARTMarkType.ImGearARTMarkPolyRuler:
                case ImGearARTMarkType.ImGearARTMarkProtractor:
                    return Gesture.Poly;
                default:
                    return Gesture.Drag;
            }
        }

        /// <summary>Clones the tool's template and names the tool's controller (for CreateCustomMark: no template).</summary>
        private ImGearARTMark CloneTemplate(ImGearMouseTool tool, out string controller)
        {
            switch (tool)
            {
                case ImGearMouseTool.CreateRectangleMark:
                    controller = ImGearCustomMarkControllerConstants.CreateRectangleController; return context.CloneRectangleTemplate();
                case ImGearMouseTool.CreateEllipseMark:
                    controller = ImGearCustomMarkControllerConstants.CreateEllipseController; return context.CloneEllipseTemplate();
                case ImGearMouseTool.CreateLineMark:
                    controller = ImGearCustomMarkControllerConstants.CreateLineController; return context.CloneLineTemplate();
                case ImGearMouseTool.CreatePolylineMark:
                    controller = ImGearCustomMarkControllerConstants.CreatePolylineController; return context.ClonePolylineTemplate();
                case ImGearMouseTool.CreateFreehandMark:
                    controller = ImGearCustomMarkControllerConstants.CreateFreehandController; return context.CloneFreehandTemplate();
                case ImGearMouseTool.CreatePolygonMark:
                    controller = ImGearCustomMarkControllerConstants.CreatePolygonController; return context.ClonePolygonTemplate();
                case ImGearMouseTool.CreateTextMark:
                    controller = ImGearCustomMarkControllerConstants.CreateTextController; return context.CloneTextTemplate();
                case ImGearMouseTool.CreateRulerMark:
                    controller = ImGearCustomMarkControllerConstants.CreateRulerController; return context.CloneRulerTemplate();
                case ImGearMouseTool.CreatePolyRulerMark:
                    controller = ImGearCustomMarkControllerConstants.CreatePolyRulerController; return context.ClonePolyRulerTemplate();
                case ImGearMouseTool.CreatePointMark:
                    controller = ImGearCustomMarkControllerConstants.CreatePointController; return context.ClonePointTemplate();
                case ImGearMouseTool.CreateCurveMark:
                    controller = ImGearCustomMarkControllerConstants.CreateCurveController; return context.CloneCurveTemplate();
                case ImGearMouseTool.CreateImageMark:
                    controller = ImGearCustomMarkControllerConstants.CreateImageController; return context.CloneImageTemplate();
                case ImGearMouseTool.CreateProtractorMark:
                    controller = ImGearCustomMarkControllerConstants.CreateProtractorController; return context.CloneProtractorTemplate();
            }
            // Any other tool, CreateCustomMark included, gets no template, so the MarkCreating
            // handler has to supply the mark.
            controller = context.CustomMarkController;
            return null;
        }

        #endregion

        #region Selecting, moving and panning

        /// <summary>
        /// Selects the mark under a device point alone, or with Shift toggles it in the selection; a press on no mark
        /// deselects all (with Shift it keeps the selection). A press on a selected mark starts moving the selection.
        /// </summary>
        private void SelectAt(double x, double y)
        {
            ImGearARTPage page = ArtPage;
            // Half the handle size, truncated: a HandleSize of 7 gives 3 device pixels either way.
            int tolerance = (int)(context.HandleSize() / 2);
            int hit = context.Display.HitTestCanvas(new ImGearDoublePoint(x, y), context, context.Canvas, tolerance, tolerance);
            // With Shift, a hit toggles that mark and a miss keeps the selection. Without Shift,
            // only the hit mark stays selected, or none when nothing is hit.
            if (hit >= 0 && shiftHeld)
                page.MarkSelect(hit, !page.MarkGet(hit).Selected);
            else if (hit >= 0 || !shiftHeld)
            {
                for (int i = 0; i < page.MarkCount; i++)
                    page.MarkSelect(i, i == hit);
            }
            context.InvalidateCommands();
            // A move starts only if the hit mark ends up selected, so a Shift click that deselects
            // it does not move anything.
            if (hit >= 0 && page.MarkGet(hit).Selected)
            {
                movingMarks = true;
                // The start is kept exact, so rounding applies to the whole offset rather than to
                // each small move.
                dragStart = ToImageExact(x, y);
                movedX = movedY = 0;
            }
        }

        /// <summary>Shifts the selected marks' points by the whole image pixels the pointer moved since the press.</summary>
        private void MoveSelected(double x, double y)
        {
            ImGearARTPage page = ArtPage;
            if (page == null)
                return;
            ImGearDoublePoint p = ToImageExact(x, y);
            // For example, with a start X of 10.0, a pointer at 12.6 rounds to 3, so dx is 3. At
            // 13.4 it still rounds to 3, so dx is 0 and nothing changes.
            int dx = (int)Math.Round(p.X - dragStart.X) - movedX, dy = (int)Math.Round(p.Y - dragStart.Y) - movedY;
            if (dx == 0 && dy == 0)
                return;
            movedX += dx;
            movedY += dy;
            for (int i = 0; i < page.MarkCount; i++)
            {
                ImGearARTMark mark = page.MarkGet(i);
                if (!mark.Selected)
                    continue;
                foreach (ImGearPoint point in mark.Points)
                {
                    // The points are changed in place, and MarkUpdated then tells the page.
                    point.X += dx;
                    point.Y += dy;
                }
                page.MarkUpdated(i);
            }
        }

        private void StartPan(double x, double y)
        {
            ImGearScrollInfo info = new ImGearScrollInfo();
            // Both calls fill the same info, one per bar.
            context.GetScrollParams(ImGearScrollBarType.Horizontal, ref info);
            context.GetScrollParams(ImGearScrollBarType.Vertical, ref info);
            panStartX = info.Horizontal.Pos;
            panStartY = info.Vertical.Pos;
            dragStart = new ImGearDoublePoint(x, y);
            panning = true;
        }

        private void Pan(double x, double y)
        {
            if (context.Display == null)
                return;
            // The view scrolls against the pointer: a drag 30 device pixels right from position
            // 100 scrolls to 70.
            context.Display.HandleScroll(context, ImGearScrollBarType.Horizontal, (int)(panStartX - (x - dragStart.X)));
            context.Display.HandleScroll(context, ImGearScrollBarType.Vertical, (int)(panStartY - (y - dragStart.Y)));
        }

        private void EndDrag()
        {
            movingMarks = false;
            panning = false;
        }

        #endregion

        #region Coordinates

        /// <summary>
        /// The display must not be null here; callers check it first.
        /// </summary>
        private ImGearDoublePoint ToImageExact(double x, double y)
        {
            ImGearDoublePoint[] points = { new ImGearDoublePoint(x, y) };
            context.Display.ConvertCoordinates(context, ImGearCoordConvModes.DEVICE_TO_IMAGE, points);
            return points[0];
        }

        private ImGearPoint ToImage(double x, double y)
        {
            ImGearDoublePoint p = ToImageExact(x, y);
            // Math.Round rounds halves to even by default, so 2.5 gives 2 and 3.5 gives 4.
            return new ImGearPoint((int)Math.Round(p.X), (int)Math.Round(p.Y));
        }

        private ImGearDoublePoint ToDevice(ImGearPoint p)
        {
            ImGearDoublePoint[] points = { new ImGearDoublePoint(p.X, p.Y) };
            context.Display.ConvertCoordinates(context, ImGearCoordConvModes.IMAGE_TO_DEVICE, points);
            return points[0];
        }

        /// <summary>Gets the distance in device pixels between an image point and a device point.</summary>
        private double DeviceDistance(ImGearPoint imagePoint, double x, double y)
        {
            ImGearDoublePoint d = ToDevice(imagePoint);
            return Math.Sqrt((d.X - x) * (d.X - x) + (d.Y - y) * (d.Y - y));
        }

        private static ImGearPoint[] Append(ImGearPoint[] points, ImGearPoint point)
        {
            ImGearPoint[] result = new ImGearPoint[points.Length + 1];
            Array.Copy(points, result, points.Length);
            // Only the appended point is a new object. The others are the same objects as in
            // points.
            result[points.Length] = new ImGearPoint(point.X, point.Y);
            return result;
        }

        #endregion
    }
}
