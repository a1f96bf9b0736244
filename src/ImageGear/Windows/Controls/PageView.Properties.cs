/*
 * Connects the page view's mouse tool, keyboard and scroll bars to the display and annotation
 * layers. The chosen MouseTool decides which annotation controller name and mark type are used,
 * and the mark-type setter maps back onto MouseTool. Pointer and Shift/Ctrl state go to
 * annotationModeController. Screen points and element rectangles are converted to image
 * coordinates through Display before being tested or measured. UpdateMode decides whether changes
 * redraw at once. The in-progress mark lives on a separate display's ART page, which the
 * InProgressMark property reads and replaces.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ImageGear.Core;
using ImageGear.Display;
using ImageGear.ART;
using System.Windows.Threading;

namespace ImageGear.Windows.Controls
{
    public partial class PageView : Control, IImGearCommandManager, IImGearScrollableView
    {
        #region Public Properties

        /// <summary>
        ///  Get/set whether hand-pan is enabled.
        /// </summary>
        [Obsolete("Set the MouseTool property to HandPan instead.")]
        public bool IsHandPanEnabled
        {
            get { return (bool)GetValue(IsHandPanEnabledProperty); }
            set { SetValue(IsHandPanEnabledProperty, value); }
        }

        /// <summary>
        /// Turning the flag on selects the HandPan tool. Turning it off clears the tool to None
        /// only if HandPan is still selected, so clearing the flag never overrides another tool
        /// chosen since.
        /// </summary>
        static private void OnIsHandPanEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d == null)
                return;

            // The new value is boxed, so it is unboxed before comparing; a false value takes the
            // else branch.
            if ((bool)e.NewValue == true)
            {
                (d as PageView).MouseTool = ImGearMouseTool.HandPan;
            }
            else if ((d as PageView).MouseTool == ImGearMouseTool.HandPan)
            {
                (d as PageView).MouseTool = ImGearMouseTool.None;
            }
        }

        /// <summary>
        /// Determines whether a display point lies on the image page.
        /// </summary>
        private bool IsPointOnPage(Point point)
        {
            // With no display, page or bitmap there is nothing to hit-test, so the point counts as
            // off the page instead of throwing.
            if (Display == null)
                return false;

            if(Display.Page == null)
                return false;
            if(Display.Page.DIB == null)
                return false;

            // ConvertCoordinates converts the array in place, which is why the result is read back
            // from displayCoords[0] after the call.
            ImGearDoublePoint[] displayCoords = new ImGearDoublePoint[] { new ImGearDoublePoint(point.X, point.Y) };
            Display.ConvertCoordinates(this, ImGearCoordConvModes.DEVICE_TO_IMAGE, displayCoords);

            // Image coordinates are rounded to whole pixels; Math.Round rounds halves to even, so
            // 10.5 becomes 10 and 11.5 becomes 12.
            ImGearPoint[] imagePoints = new ImGearPoint[] { new ImGearPoint((int)Math.Round(displayCoords[0].X), (int)Math.Round(displayCoords[0].Y)) };

            int width = Display.Page.DIB.Width;
            int height = Display.Page.DIB.Height;
           
            // The accepted range is 0 to width and 0 to height, both ends included. With a 100×50
            // page, X=100, Y=50 is on the page, X=101 is off, and X=-1 falls through every branch
            // to the final false.
            for (int index = 0; index < imagePoints.Length; ++index )
            {
                if (imagePoints[index].X > width)
                    return false;
                else if (imagePoints[index].Y > height)
                    return false;
                else if(imagePoints[index].X >= 0)
                {
                    if(imagePoints[index].Y >= 0)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the bounds of an element in image page coordinates by converting
        /// its display coordinates.
        /// </summary>
        private ImGearRectangle GetElementBounds(FrameworkElement element)
        {
            // Returns an empty rectangle when there is no page to convert against.
            if(Display == null || Display.Page == null || Display.Page.DIB == null)
                return new ImGearRectangle();

            // Bounds come from the element's Canvas.Left/Top and its Width/Height, so the
            // bottom-right corner is Left+Width, Top+Height in display coordinates.
            double xpos = Canvas.GetLeft(element);
            double ypos = Canvas.GetTop(element);
            double xposBR = xpos + element.Width;
            double yposBR = ypos + element.Height;

            // Both corners are converted in one call so they share the same display transform.
            ImGearDoublePoint[] displayCoords = new ImGearDoublePoint[] { new ImGearDoublePoint(xpos, ypos), new ImGearDoublePoint(xposBR, yposBR) };
            Display.ConvertCoordinates(this, ImGearCoordConvModes.DEVICE_TO_IMAGE, displayCoords);

            int startLeft = (int)Math.Round(displayCoords[0].X);
            int startTop = (int)Math.Round(displayCoords[0].Y);
            // Abs keeps the size positive when the transform flips an axis, but the origin stays
            // the first corner's converted point. Example: corners converting to (50,20) and
            // (10,80) give origin (50,20), width 40, height 60.
            int width = Math.Abs(startLeft - (int)Math.Round(displayCoords[1].X));
            int height = Math.Abs(startTop - (int)Math.Round(displayCoords[1].Y));

            return new ImGearRectangle(startLeft, startTop, width, height);
        }

        private void MagnifierView_Loaded(object sender, RoutedEventArgs e)
        {
            // Capturing the mouse when the magnifier appears keeps mouse input routed to this view
            // while the magnifier is shown over it.
            CaptureMouse();

            // Update zoom value from display
            ImGearZoomInfo zoomInfo = Display.GetZoomInfo(this);
            // The magnifier zoom is relative to the current view zoom. A magnifier Zoom of 2 over
            // a view at 0.5 gives an absolute zoom of 1.0 on that axis.
            double zoomFactor = MouseToolSettings.Magnifier.Zoom * zoomInfo.Horizontal.Value;
            double zoomFactorY = MouseToolSettings.Magnifier.Zoom * zoomInfo.Vertical.Value;
            magnifierView.Display.UpdateZoomFrom(new ImGearZoomInfo(zoomFactor, zoomFactorY, true, true));
            magnifierView.Update(true);

            // The magnifier display is refreshed before UpdateMagnifierView positions or fills it
            // from the updated zoom.
            UpdateMagnifierView();

            // A Z-index of 1 draws the magnifier above Panel children left at the default of 0.
            Panel.SetZIndex(magnifierView, 1);
        }

        /// <summary>
        /// These three forwarders pass pointer positions unchanged to the annotation mode
        /// controller, which does the hit-testing and mark editing.
        /// </summary>
        private void ForwardPointerMove(double x, double y)
        {
            annotationModeController.OnPointerMove(x, y);
        }

        private void ForwardPointerDown(double x, double y)
        {
            annotationModeController.OnPointerDown(x, y);
        }

        private void ForwardPointerUp(double x, double y)
        {
            annotationModeController.OnPointerUp(x, y);
        }

        private void ReleaseCapture()
        {
            // The isCapturing flag is cleared together with the WPF capture so the two stay in
            // step.
            isCapturing = false;
            ReleaseMouseCapture();
        }

        private void PageView_MouseEnter(object sender, MouseEventArgs e)
        {
            // Only the magnifier tool swaps the cursor on entry; other tools leave the current
            // cursor as it is.
            if (MouseTool == ImGearMouseTool.Magnifier)
            {
                this.Cursor = MouseToolSettings.Magnifier.Cursor;
            }
        }

        /// <summary>
        /// Copies how one page display renders (orientation, LUT, resampling, anti-aliasing and
        /// background) to another. The target is then forced to no fit mode, top-left alignment and
        /// hidden scroll bars, so it shows the image at its own zoom from the origin.
        /// </summary>
        private void CopyDisplaySettings(IImGearPageDisplay fromPageDisplay, IImGearPageDisplay toPageDisplay)
        {
            toPageDisplay.Orientation.Value = fromPageDisplay.Orientation.Value;
            toPageDisplay.LUT = fromPageDisplay.LUT;
            toPageDisplay.Resampling.Method = fromPageDisplay.Resampling.Method;
            toPageDisplay.Layout.FitMode = ImGearFitModes.ImFitNone;
            toPageDisplay.Layout.Alignment.Horizontal = ImGearAlignmentHModes.LEFT;
            toPageDisplay.Layout.Alignment.Vertical = ImGearAlignmentVModes.TOP;
            ImGearScrollInfo scrollInfo = new ImGearScrollInfo();
            scrollInfo.Horizontal.Mode = ImGearScrollBarModes.HIDE;
            scrollInfo.Vertical.Mode = ImGearScrollBarModes.HIDE;
            // The hidden scroll settings are applied against magnifierView, whatever display is
            // passed as the target.
            toPageDisplay.UpdateScrollFrom(magnifierView, scrollInfo);
            toPageDisplay.AntiAliasing.Method = fromPageDisplay.AntiAliasing.Method;
            toPageDisplay.AntiAliasing.Threshold = fromPageDisplay.AntiAliasing.Threshold;
            toPageDisplay.ColorAntiAliasing.Method = fromPageDisplay.ColorAntiAliasing.Method;
            // The background color is copied one channel at a time, including Reserved, not by
            // assigning the color object.
            toPageDisplay.Background.Color.Red = fromPageDisplay.Background.Color.Red;
            toPageDisplay.Background.Color.Green = fromPageDisplay.Background.Color.Green;
            toPageDisplay.Background.Color.Blue = fromPageDisplay.Background.Color.Blue;
            toPageDisplay.Background.Color.Reserved = fromPageDisplay.Background.Color.Reserved;
            toPageDisplay.Background.Mode = fromPageDisplay.Background.Mode;
        }

        /// <summary>
        /// Maps the current mouse tool to the name of the annotation controller that handles it.
        /// CreateCustomMark uses CustomMarkController when one is set. That case and any tool not
        /// listed, such as HandPan or None, fall back to the modify-mark controller.
        /// </summary>
        internal string CurrentCreationToolName
        {
            get
            {
                switch(MouseTool)
                {
                    case ImGearMouseTool.CreateEllipseMark:
                        return ImGearCustomMarkControllerConstants.CreateEllipseController;
                    case ImGearMouseTool.CreateLineMark:
                        return ImGearCustomMarkControllerConstants.CreateLineController;
                    case ImGearMouseTool.CreatePointMark:
                        return ImGearCustomMarkControllerConstants.CreatePointController;
                    case ImGearMouseTool.CreatePolygonMark:
                        return ImGearCustomMarkControllerConstants.CreatePolygonController;
                    case ImGearMouseTool.CreatePolyRulerMark:
                        return ImGearCustomMarkControllerConstants.CreatePolyRulerController;
                    case ImGearMouseTool.CreatePolylineMark:
                        return ImGearCustomMarkControllerConstants.CreatePolylineController;
                    case ImGearMouseTool.CreateProtractorMark:
                        return ImGearCustomMarkControllerConstants.CreateProtractorController;
                    case ImGearMouseTool.CreateRectangleMark:
                        return ImGearCustomMarkControllerConstants.CreateRectangleController;
                    case ImGearMouseTool.CreateRulerMark:
                        return ImGearCustomMarkControllerConstants.CreateRulerController;
                    case ImGearMouseTool.CreateFreehandMark:
                        return ImGearCustomMarkControllerConstants.CreateFreehandController;
                    case ImGearMouseTool.CreateCurveMark:
                        return ImGearCustomMarkControllerConstants.CreateCurveController;
                    case ImGearMouseTool.SelectMark:
                        return ImGearCustomMarkControllerConstants.ModifyMarkController;
                    case ImGearMouseTool.CreateImageMark:
                        return ImGearCustomMarkControllerConstants.CreateImageController;
                    case ImGearMouseTool.CreateTextMark:
                        return ImGearCustomMarkControllerConstants.CreateTextController;
                    case ImGearMouseTool.CreateCustomMark:
                        if (CustomMarkController != null)
                            return CustomMarkController;
                        else
                            return ImGearCustomMarkControllerConstants.ModifyMarkController;
                }

                return ImGearCustomMarkControllerConstants.ModifyMarkController;
            }
        }

        /// <summary>
        /// Two-way mapping between MouseTool and ART mark type. Reading it gives None for
        /// SelectMark and for every non-creation tool. Writing None or any unlisted type selects
        /// SelectMark, so setting None and reading it back returns None.
        /// </summary>
        internal ImGearARTMarkType CurrentCreationToolMarkType
        {
            get
            {
                switch(MouseTool)
                {
                    case ImGearMouseTool.CreateLineMark:
                        return ImGearARTMarkType.ImGearARTMarkLine;
                    case ImGearMouseTool.CreatePointMark:
                        return ImGearARTMarkType.ImGearARTMarkPoint;
                    case ImGearMouseTool.CreatePolygonMark:
                        return ImGearARTMarkType.ImGearARTMarkPolygon;
                    case ImGearMouseTool.CreatePolylineMark:
                        return ImGearARTMarkType.ImGearARTMarkPolyline;
                    case ImGearMouseTool.CreateProtractorMark:
                        return ImGearARTMarkType.ImGearARTMarkProtractor;
                    case ImGearMouseTool.CreateRectangleMark:
                        return ImGearARTMarkType.ImGearARTMarkRectangle;
                    case ImGearMouseTool.CreateRulerMark:
                        return ImGearARTMarkType.ImGearARTMarkRuler;
                    case ImGearMouseTool.CreateFreehandMark:
                        return ImGearARTMarkType.ImGearARTMarkFreehand;
                    case ImGearMouseTool.CreateCurveMark:
                        return ImGearARTMarkType.ImGearARTMarkCurve;
                    case ImGearMouseTool.SelectMark:
                        return ImGearARTMarkType.ImGearARTMarkNone;
                    case ImGearMouseTool.CreateImageMark:
                        return ImGearARTMarkType.ImGearARTMarkImage;
                    case ImGearMouseTool.CreateEllipseMark:
                        return ImGearARTMarkType.ImGearARTMarkEllipse;
                    case ImGearMouseTool.CreateCustomMark:
                        return ImGearARTMarkType.ImGearARTMarkCustom;
                    case ImGearMouseTool.CreateTextMark:
                        return ImGearARTMarkType.ImGearARTMarkText;
                    case ImGearMouseTool.CreatePolyRulerMark:
                        return ImGearARTMarkType.ImGearARTMarkPolyRuler;
                }

                return ImGearARTMarkType.ImGearARTMarkNone;
            }
            set
            {
                switch (value)
                {
                    case ImGearARTMarkType.ImGearARTMarkCurve:
                        MouseTool = ImGearMouseTool.CreateCurveMark;
                        break;
                    case ImGearARTMarkType.ImGearARTMarkEllipse:
                        MouseTool = ImGearMouseTool.CreateEllipseMark;
                        break;
                    case ImGearARTMarkType.ImGearARTMarkFreehand:
                        MouseTool = ImGearMouseTool.CreateFreehandMark;
                        break;
                    case ImGearARTMarkType.ImGearARTMarkImage:
                        MouseTool = ImGearMouseTool.CreateImageMark;
                        break;
                    case ImGearARTMarkType.ImGearARTMarkLine:
                        MouseTool = ImGearMouseTool.CreateLineMark;
                        break;
                    case ImGearARTMarkType.ImGearARTMarkPoint:
                        MouseTool = ImGearMouseTool.CreatePointMark;
                        break;
                    case ImGearARTMarkType.ImGearARTMarkPolygon:
                        MouseTool = ImGearMouseTool.CreatePolygonMark;
                        break;
                    case ImGearARTMarkType.ImGearARTMarkPolyline:
                        MouseTool = ImGearMouseTool.CreatePolylineMark;
                        break;
                    case ImGearARTMarkType.ImGearARTMarkRectangle:
                        MouseTool = ImGearMouseTool.CreateRectangleMark;
                        break;
                    case ImGearARTMarkType.ImGearARTMarkRuler:
                        MouseTool = ImGearMouseTool.CreateRulerMark;
                        break;
                    case ImGearARTMarkType.ImGearARTMarkPolyRuler:
                        MouseTool = ImGearMouseTool.CreatePolyRulerMark;
                        break;
                    case ImGearARTMarkType.ImGearARTMarkText:
                        MouseTool = ImGearMouseTool.CreateTextMark;
                        break;
                    case ImGearARTMarkType.ImGearARTMarkProtractor:
                        MouseTool = ImGearMouseTool.CreateProtractorMark;
                        break;
                    case ImGearARTMarkType.ImGearARTMarkCustom:
                        MouseTool = ImGearMouseTool.CreateCustomMark;
                        break;
                    // Any mark type without a creation tool, including None, switches to selecting
                    // and editing existing marks.
                    default:
                        MouseTool = ImGearMouseTool.SelectMark;
                        break;
                }
            }
        }

        /// <summary>
        /// Get/set whether scrolling with the mouse wheel is enabled.
        /// </summary>
        public bool IsMouseWheelScrollEnabled
        {
            get { return (bool)GetValue(IsMouseWheelScrollEnabledProperty); }
            set { SetValue(IsMouseWheelScrollEnabledProperty, value); }
        }

        /// <summary>
        /// Modifier state is held by the annotation controller, which uses it while selecting or
        /// editing marks.
        /// </summary>
        private void SetShiftHeld(bool held)
        {
            annotationModeController.SetShiftHeld(held);
        }

        private void SetCtrlHeld(bool held)
        {
            annotationModeController.SetCtrlHeld(held);
        }

        private void PageView_LostFocus(object sender, RoutedEventArgs e)
        {
            // Key-up events go to the focused element, so a Shift or Ctrl released after focus
            // leaves would never be seen. Both modifiers are therefore cleared here to avoid them
            // staying stuck as held.
            if (MouseTool == ImGearMouseTool.SelectMark && AnnotationsAreAvailable() ==  true)
            {
                SetShiftHeld(false);
                SetCtrlHeld(false);
            }
        }

        /// <summary>
        /// Handles key up events.
        /// </summary>
        private void PageView_KeyUp(object sender, KeyEventArgs e)
        {
            // Left and right variants of each modifier both clear the same flag, and Shift and
            // Ctrl are checked independently.
            if (MouseTool == ImGearMouseTool.SelectMark && AnnotationsAreAvailable() == true)
            {
                if (e.Key == Key.LeftShift||e.Key == Key.RightShift)//shift
                {
                    SetShiftHeld(false);
                }

                if (e.Key == Key.LeftCtrl||e.Key == Key.RightCtrl)//ctrl
                {
                    SetCtrlHeld(false);
                }
            }
        }

        /// <summary>
        /// Works out where a scroll bar would move for a scroll event type and clamps the result to
        /// Minimum..Maximum. Example: Value 95, LargeChange 10, Maximum 100, LargeIncrement gives
        /// 105, clamped to 100. Other types, such as ThumbTrack, keep the current value before
        /// clamping.
        /// </summary>
        private static double ComputeScrollValue(ScrollBar scrollBar, ScrollEventType type)
        {
            double newValue = scrollBar.Value;
            switch (type)
            {
                case ScrollEventType.SmallIncrement:
                    newValue += scrollBar.SmallChange;
                    break;
                case ScrollEventType.SmallDecrement:
                    newValue -= scrollBar.SmallChange;
                    break;
                case ScrollEventType.LargeDecrement:
                    newValue -= scrollBar.LargeChange;
                    break;
                case ScrollEventType.LargeIncrement:
                    newValue += scrollBar.LargeChange;
                    break;
                case ScrollEventType.First:
                    newValue = scrollBar.Minimum;
                    break;
                case ScrollEventType.Last:
                    newValue = scrollBar.Maximum;
                    break;
                default:
                    break;
            }

            newValue = Math.Max(Math.Min(newValue, scrollBar.Maximum), scrollBar.Minimum);
            return newValue;
        }

        private void ElementHorizontalScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            if (Display != null)
            {
                // The new scroll position is truncated to an integer before it reaches the
                // display, so 12.7 scrolls to 12.
                Display.HandleScroll(this, ImGearScrollBarType.Horizontal, (int)e.NewValue);
            }
        }

        private void ElementVerticalScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            if (Display != null)
            {
                Display.HandleScroll(this, ImGearScrollBarType.Vertical, (int)e.NewValue);
            }
        }

        /// <summary>
        /// Get/set current update mode.
        /// </summary>
        public ImGearUpdateMode UpdateMode
        {
            // A plain field; changing the mode does not redraw anything by itself.
            get { return updateMode; }
            set { updateMode = value; }
        }

        /// <summary>
        /// In manual mode this does nothing, and the caller must call Update to show changes.
        /// </summary>
        private void UpdateIfAutomatic()
        {
            if (this.UpdateMode == ImGearUpdateMode.Automatic)
            {
                Update();
            }
        }

        private void RefreshAnnotations(bool partial)
        {
            // Annotation redraws follow the same rule as Update: they happen only in automatic
            // mode, and partial is passed through to UpdateAnnotations.
            if (this.UpdateMode == ImGearUpdateMode.Automatic)
            {
                UpdateAnnotations(partial);
            }
        }

        /// <summary>
        /// Update control
        /// </summary>
        /// <overloads>
        /// Update control
        /// </overloads>
        public void Update()
        {
            // The parameterless form delegates to the overload with false.
            Update(false);
        }

        internal bool AreAnnotationsHidden
        {
            // A plain flag read and written by other parts of the control; setting it does not
            // redraw.
            get { return annotationsHidden; }
            set { annotationsHidden = value; }
        }

        /// <summary>
        /// Settings are passed by ref so the handle size set here is kept by the caller even if the
        /// render settings are a value type.
        /// </summary>
        private void ApplyAnnotationSettings(ref ImGearRenderSettings settings)
        {
            if (MouseToolSettings != null && MouseToolSettings.Annotation != null)
            {
                // Handle size is applied only when annotation tool settings exist; otherwise the
                // settings keep their current handle size.
                settings.SetHandleSize(MouseToolSettings.Annotation.HandleSize);
            }
        }

        /// <summary>
        /// The in-progress mark is kept on the ART page of a separate display. This returns that
        /// page, or null when the display or its internal page display is missing.
        /// </summary>
        internal ImGearARTPage GetInProgressARTPage()
        {
            if (inProgressDisplay == null || inProgressDisplay.InternalUseOnly() == null)
                return null;
            // The internal display object is cast to ImGearPageDisplay to reach its ART page.
            return (inProgressDisplay.InternalUseOnly() as ImGearPageDisplay).ARTPage as ImGearARTPage;
        }

        /// <summary>
        /// Get the InProgressMark. Setting the InProgressMark will clear the current in progress mark, if there is any.
        /// </summary>
        public ImGearARTMark InProgressMark
        {
            get
            {
                // Returns null when annotations are unavailable or when there is no in-progress
                // page.
                if (AnnotationsAreAvailable() == false)
                    return null;

                if (this.GetInProgressARTPage() != null)
                    return GetInProgressARTPage().MarkGet(0);
                return null;
            }
            set
            {
                // Setting replaces whatever is in progress: all marks are removed first, so a null
                // value just clears it. When annotations are unavailable or there is no
                // in-progress page, the value is dropped without any effect.
                if (AnnotationsAreAvailable() == true)
                {
                    if (this.GetInProgressARTPage() != null)
                    {
                        GetInProgressARTPage().RemoveMarks();
                        if (value != null)
                            GetInProgressARTPage().AddMark(value, ImGearARTCoordinatesType.IMAGE_COORD);
                        // The annotations are invalidated after every replacement, including a
                        // clear, so the old in-progress mark stops being drawn.
                        InvalidateAnnotations(true);
                    }
                }
            }
        }
        #endregion //Public Properties

    }
}
