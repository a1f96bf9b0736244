using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using ImageGear.ART;
using ImageGear.Core;
using ImageGear.Display;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// The mark edits of the context menu and the mark commands, for the mark under the mouse or the selected marks.
    /// </summary>
    /// <remarks>
    /// Each edit changes the target marks (the mark the menu is for, else every selected mark of the display's ART page)
    /// and tells the page, which raises its events so the view redraws. A mark type without the edited property is left alone.
    /// </remarks>
    internal class GenericAnnotationMenu
    {
        /// <summary>How far, in image pixels, each paste moves the copied marks from where they were last placed.</summary>
        private const int PasteOffset = 10;

        /// <summary>The copied marks for the paste within the control, shared by the menus of every view.</summary>
        private static readonly List<ImGearARTMark> copiedMarks = new List<ImGearARTMark>();

        /// <summary>
        /// A null mark makes the menu act on the selected marks of the page.
        /// </summary>
        protected readonly IArtContext context;
        protected readonly ImGearARTMark mark;

        internal GenericAnnotationMenu(IArtContext context) : this(context, null) { }

        internal GenericAnnotationMenu(IArtContext context, ImGearARTMark mark)
        {
            this.context = context;
            this.mark = mark;
        }

        #region Context menu

        /// <summary>
        /// Clones a context menu entry (and its MenuItem and Separator children) through the view and shows its
        /// checked state: the view's own for view commands, and for mark commands whether its parameter is the mark's value.
        /// </summary>
        /// <param name="item">A MenuItem or Separator; anything else is returned as it is.</param>
        internal object PrepareContextMenuItem(object item)
        {
            object cloned = context.BuildContextMenuItem(item);
            MenuItem menuItem = cloned as MenuItem;
            // A clone that is not a MenuItem is returned as it is, and a null clone gives back the
            // original.
            if (menuItem == null)
                return cloned ?? item;

            context.ApplyMenuState(ref menuItem);
            ShowCheckedState(ref menuItem);
            // Children are copied only when the item has no ItemsSource. They come from the
            // original item, not from the clone.
            if (menuItem.ItemsSource == null)
                foreach (object child in ((MenuItem)item).Items)
                    if (child is MenuItem || child is Separator)
                        menuItem.Items.Add(PrepareContextMenuItem(child));
            return menuItem;
        }

        /// <summary>
        /// Checks a mark command's item when its parameter equals the mark's value. A true / false item without
        /// a parameter becomes a check box whose check mark is the value and is passed as the parameter.
        /// </summary>
        private void ShowCheckedState(ref MenuItem menuItem)
        {
            ImGearARTMark shown = GetHighlightedMark();
            // With no mark shown, or no command, the checked state is left as the clone has it.
            if (shown == null || menuItem.Command == null)
                return;
            object value = Access(shown, menuItem.Command, null);
            if (value == null)
                return;

            // An int value is compared through ParseIntParameter, so the parameter need not be a
            // boxed int.
            if (value is int)
                menuItem.IsChecked = menuItem.CommandParameter != null && context.ParseIntParameter(menuItem.CommandParameter) == (int)value;
            else if (value is bool && menuItem.CommandParameter == null)
            {
                context.BindCheckedToCommandParameter(ref menuItem);
                menuItem.IsCheckable = true;
                menuItem.IsChecked = (bool)value;
            }
            else
                menuItem.IsChecked = Equals(menuItem.CommandParameter, value);
        }

        #endregion

        #region Marks

        /// <summary>
        /// Gets the mark the context menu was opened for, or null when it was opened for the selected marks.
        /// </summary>
        internal ImGearARTMark GetMark()
        {
            return mark;
        }

        /// <summary>
        /// Gets the mark the menu is for, or else the first selected mark of the page.
        /// </summary>
        internal ImGearARTMark GetHighlightedMark()
        {
            if (mark != null)
                return mark;
            // This is the lowest selected mark in z-order.
            List<ImGearARTMark> selected = TargetMarks(Page);
            return selected.Count > 0 ? selected[0] : null;
        }

        /// <summary>
        /// Gets the ART page of the view's display, or null.
        /// </summary>
        private ImGearARTPage Page
        {
            get { return context.Display == null ? null : context.Display.ARTPage as ImGearARTPage; }
        }

        /// <summary>
        /// Gets the marks an edit applies to, in z-order: the menu's mark if it is on the page, else the selected marks.
        /// </summary>
        private List<ImGearARTMark> TargetMarks(ImGearARTPage page)
        {
            List<ImGearARTMark> marks = new List<ImGearARTMark>();
            if (page == null)
                return marks;
            if (mark != null)
            {
                // A menu mark that is no longer on the page gives no targets, with no fall back to
                // the selection.
                if (page.MarkIndexOf(mark) >= 0)
                    marks.Add(mark);
                return marks;
            }
            for (int i = 0; i < page.MarkCount; i++)
                if (page.MarkGet(i).Selected)
                    marks.Add(page.MarkGet(i));
            return marks;
        }

        #endregion

        #region Clipboard and page edits

        /// <summary>
        /// Copies the target marks, then removes them (MarkCutCommand).
        /// </summary>
        internal void CutSelectedMarks()
        {
            // The copy must come first, because the delete removes the marks it reads.
            CopySelectedMarks();
            DeleteMark();
        }

        /// <summary>
        /// Copies the target marks (MarkCopyCommand): keeps clones of them for the paste within the control and,
        /// when the text clipboard is enabled, puts a text form of them on the system clipboard.
        /// </summary>
        internal void CopySelectedMarks()
        {
            List<ImGearARTMark> targets = TargetMarks(Page);
            // With nothing to copy, the earlier copies are kept.
            if (targets.Count == 0)
                return;
            // A new copy replaces everything copied before.
            copiedMarks.Clear();
            StringBuilder text = new StringBuilder();
            foreach (ImGearARTMark target in targets)
            {
                // Clones are stored rather than the page's marks.
                copiedMarks.Add(target.Clone());
                text.AppendLine(Describe(target));
            }
            // The copy within the control happens whether or not the text clipboard is enabled.
            if (context.IsTextClipboardEnabled())
                SetClipboardText(text.ToString());
            context.InvalidateCommands();
        }

        /// <summary>
        /// Gets the text form of a mark: the text of a text mark, else its type and bounds in image coordinates.
        /// </summary>
        private static string Describe(ImGearARTMark target)
        {
            ImGearARTText textMark = target as ImGearARTText;
            if (textMark != null && textMark.Text != null)
                return textMark.Text;
            ImGearRectangle bounds = target.Bounds;
            // For example, "ImGearARTMarkPolygon: 10, 20, 30 x 40".
            return string.Format("{0}: {1}, {2}, {3} x {4}", target.Type, bounds.Left, bounds.Top, bounds.Width, bounds.Height);
        }

        /// <summary>
        /// Puts text on the system clipboard; a clipboard held by another program is skipped.
        /// </summary>
        private static void SetClipboardText(string text)
        {
            try
            {
                // Clipboard.SetText throws an ExternalException when the clipboard cannot be
                // opened.
                System.Windows.Clipboard.SetText(text);
            }
            catch (ExternalException)
            {
            }
        }

        /// <summary>
        /// Adds clones of the copied marks to the page, a few pixels further on at each paste, as the new selection.
        /// </summary>
        internal void PasteMark()
        {
            ImGearARTPage page = Page;
            // With nothing copied, the selection is left unchanged.
            if (page == null || copiedMarks.Count == 0)
                return;
            // The old selection is cleared, so only the pasted marks end up selected.
            for (int i = 0; i < page.MarkCount; i++)
                page.MarkSelect(i, false);
            foreach (ImGearARTMark copied in copiedMarks)
            {
                // The offset is applied to the stored copies themselves, so it adds up: the first
                // paste is 10 pixels from the originals, the second 20.
                foreach (ImGearPoint point in copied.Points)
                {
                    point.X += PasteOffset;
                    point.Y += PasteOffset;
                }
                // A fresh clone goes on the page each time, so the stored copy is never a page
                // mark. The index AddMark returns selects it.
                int index = page.AddMark(copied.Clone(), ImGearARTCoordinatesType.IMAGE_COORD);
                page.MarkSelect(index, true);
            }
            context.InvalidateCommands();
        }

        /// <summary>
        /// Removes the target marks from the page.
        /// </summary>
        internal void DeleteMark()
        {
            ImGearARTPage page = Page;
            // Each mark is found again by reference, because a removal shifts the indices of the
            // marks after it.
            foreach (ImGearARTMark target in TargetMarks(page))
                page.MarkRemove(page.MarkIndexOf(target));
            context.InvalidateCommands();
        }

        /// <summary>
        /// Moves the target marks to the top of the z-order, keeping their order among themselves.
        /// </summary>
        internal void BringMarkToFront()
        {
            ImGearARTPage page = Page;
            // Going up the z-order, each mark goes to the front after the one below it, which
            // keeps their order.
            foreach (ImGearARTMark target in TargetMarks(page))
                page.MarkBringToFront(page.MarkIndexOf(target));
        }

        /// <summary>
        /// Moves the target marks to the bottom of the z-order, keeping their order among themselves.
        /// </summary>
        internal void SendMarkToBack()
        {
            ImGearARTPage page = Page;
            List<ImGearARTMark> targets = TargetMarks(page);
            // The topmost target goes to the back first, and each lower one then goes beneath it.
            // So targets A below B end up as A then B at the bottom.
            targets.Reverse();
            foreach (ImGearARTMark target in targets)
                page.MarkSendToBack(page.MarkIndexOf(target));
        }

        #endregion

        #region Property edits

        internal void SetMarkThickness(int thickness) { Edit(context.SetMarkThicknessCommand, thickness); }
        internal void SetMarkStartHeadType(ImGearARTLineHeadType headType) { Edit(context.SetMarkStartHeadTypeCommand, headType); }
        internal void SetMarkEndHeadType(ImGearARTLineHeadType headType) { Edit(context.SetMarkEndHeadTypeCommand, headType); }
        internal void SetMarkStyle(ImGearARTPenStyle style) { Edit(context.SetMarkStyleCommand, style); }
        internal void SetMarkPrecision(int precision) { Edit(context.SetMarkPrecisionCommand, precision); }
        internal void SetMarkOrientation(ImGearOrientationModes orientation) { Edit(context.SetMarkOrientationCommand, orientation); }
        internal void SetMarkImageFitMode(ImGearFitModes fitMode) { Edit(context.SetMarkImageFitModeCommand, fitMode); }
        internal void CloseMark(bool closed) { Edit(context.SetMarkClosedCommand, closed); }
        internal void SetMarkStartHeadLength(int length) { Edit(context.SetMarkStartLengthCommand, length); }
        internal void SetEndLength(int length) { Edit(context.SetMarkEndLengthCommand, length); }
        internal void SetTextBorderShading(bool shading) { Edit(context.SetMarkTextBorderShadingCommand, shading); }
        internal void SetPinAlignment(ImGearARTPinAlignment pinAlignment) { Edit(context.SetMarkPinAlignmentCommand, pinAlignment); }

        /// <summary>
        /// Sets the property that <paramref name="command"/> edits on each target mark that has it, and tells the page.
        /// </summary>
        private void Edit(ICommand command, object value)
        {
            ImGearARTPage page = Page;
            foreach (ImGearARTMark target in TargetMarks(page))
                if (Access(target, command, value) != null)
                    page.MarkUpdated(page.MarkIndexOf(target));
        }

        /// <summary>
        /// Gets the mark's value of the property that <paramref name="command"/> edits, first setting it to
        /// <paramref name="value"/> unless that is null; null when the mark type has no such property.
        /// </summary>
        private object Access(ImGearARTMark m, ICommand command, object value)
        {
            // A null value means read only, so null can never be set as a value.
            bool set = value != null;
            ImGearARTLine line = m as ImGearARTLine;
            ImGearARTPolyline polyline = m as ImGearARTPolyline;
            ImGearARTText text = m as ImGearARTText;
            ImGearARTImage image = m as ImGearARTImage;

            if (command == context.SetMarkThicknessCommand)
            {
                // These casts unbox, so the value must be exactly int or the named enum. A boxed
                // long or another enum throws InvalidCastException.
                if (set) m.Thickness = (int)value;
                return m.Thickness;
            }
            if (command == context.SetMarkStyleCommand)
            {
                if (set) m.PenStyle = (ImGearARTPenStyle)value;
                return m.PenStyle;
            }
            // A line is tested before a polyline. A mark that is neither falls through to the
            // later tests and gets null.
            if (command == context.SetMarkStartHeadTypeCommand)
            {
                if (line != null) { if (set) line.StartHeadType = (ImGearARTLineHeadType)value; return line.StartHeadType; }
                if (polyline != null) { if (set) polyline.StartHeadType = (ImGearARTLineHeadType)value; return polyline.StartHeadType; }
            }
            if (command == context.SetMarkEndHeadTypeCommand)
            {
                if (line != null) { if (set) line.EndHeadType = (ImGearARTLineHeadType)value; return line.EndHeadType; }
                if (polyline != null) { if (set) polyline.EndHeadType = (ImGearARTLineHeadType)value; return polyline.EndHeadType; }
            }
            if (command == context.SetMarkStartLengthCommand)
            {
                if (line != null) { if (set) line.StartHeadLength = (int)value; return line.StartHeadLength; }
                if (polyline != null) { if (set) polyline.StartHeadLength = (int)value; return polyline.StartHeadLength; }
            }
            if (command == context.SetMarkEndLengthCommand)
            {
                if (line != null) { if (set) line.EndHeadLength = (int)value; return line.EndHeadLength; }
                if (polyline != null) { if (set) polyline.EndHeadLength = (int)value; return polyline.EndHeadLength; }
            }
            if (command == context.SetMarkClosedCommand && polyline != null)
            {
                if (set) polyline.Closed = (bool)value;
                return polyline.Closed;
            }
            if (command == context.SetMarkPrecisionCommand)
            {
                ImGearARTRuler ruler = m as ImGearARTRuler;
                ImGearARTPolyRuler polyRuler = m as ImGearARTPolyRuler;
                ImGearARTProtractor protractor = m as ImGearARTProtractor;
                if (ruler != null) { if (set) ruler.Precision = (int)value; return ruler.Precision; }
                if (polyRuler != null) { if (set) polyRuler.Precision = (int)value; return polyRuler.Precision; }
                if (protractor != null) { if (set) protractor.Precision = (int)value; return protractor.Precision; }
            }
            if (command == context.SetMarkOrientationCommand && image != null)
            {
                if (set) image.Orientation = (ImGearOrientationModes)value;
                return image.Orientation;
            }
            if (command == context.SetMarkImageFitModeCommand && image != null)
            {
                if (set) image.FitMode = (ImGearFitModes)value;
                return image.FitMode;
            }
            if (command == context.SetMarkTextBorderShadingCommand && text != null)
            {
                if (set) text.BorderShading = (bool)value;
                return text.BorderShading;
            }
            if (command == context.SetMarkPinAlignmentCommand && text != null)
            {
                if (set) text.PinAlignment = (ImGearARTPinAlignment)value;
                return text.PinAlignment;
            }
            return null;
        }

        #endregion
    }

    /// <summary>
    /// These subclasses only fix the mark type in their constructors; all behaviour is in
    /// GenericAnnotationMenu.
    /// </summary>
    internal class CurveAnnotation : GenericAnnotationMenu
    {
        internal CurveAnnotation(IArtContext context, ImGearARTCurve mark) : base(context, mark) { }
    }

    internal class PolylineAnnotation : GenericAnnotationMenu
    {
        internal PolylineAnnotation(IArtContext context, ImGearARTPolyline mark) : base(context, mark) { }
    }

    internal class RulerAnnotation : GenericAnnotationMenu
    {
        internal RulerAnnotation(IArtContext context, ImGearARTRuler mark) : base(context, mark) { }
    }

    internal class EllipseAnnotation : GenericAnnotationMenu
    {
        internal EllipseAnnotation(IArtContext context, ImGearARTEllipse mark) : base(context, mark) { }
    }

    internal class RectangleAnnotation : GenericAnnotationMenu
    {
        internal RectangleAnnotation(IArtContext context, ImGearARTRectangle mark) : base(context, mark) { }
    }

    internal class PolygonAnnotation : GenericAnnotationMenu
    {
        internal PolygonAnnotation(IArtContext context, ImGearARTPolygon mark) : base(context, mark) { }
    }

    internal class LineAnnotation : GenericAnnotationMenu
    {
        internal LineAnnotation(IArtContext context, ImGearARTLine mark) : base(context, mark) { }
    }

    internal class TextAnnotation : GenericAnnotationMenu
    {
        internal TextAnnotation(IArtContext context, ImGearARTText mark) : base(context, mark) { }
    }

    internal class ImageAnnotation : GenericAnnotationMenu
    {
        internal ImageAnnotation(IArtContext context, ImGearARTImage mark) : base(context, mark) { }
    }

    internal class PolyRulerAnnotation : GenericAnnotationMenu
    {
        internal PolyRulerAnnotation(IArtContext context, ImGearARTPolyRuler mark) : base(context, mark) { }
    }

    internal class ProtractorAnnotation : GenericAnnotationMenu
    {
        internal ProtractorAnnotation(IArtContext context, ImGearARTProtractor mark) : base(context, mark) { }
    }
}
