using System;
using ImageGear.ART;
using ImageGear.Display;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// The mark edits of the context menu and the mark commands, for the mark under the mouse or the selected marks.
    /// </summary>
    internal class GenericAnnotationMenu
    {
        protected readonly IArtContext context;
        protected readonly ImGearARTMark mark;

        internal GenericAnnotationMenu(IArtContext context) : this(context, null) { }

        internal GenericAnnotationMenu(IArtContext context, ImGearARTMark mark)
        {
            this.context = context;
            this.mark = mark;
        }

        // Placeholders until issue 6 (mark commands, context menu and properties window) lands.
        internal object preparingContextMenuItem(object item) { throw new NotImplementedException(); }
        internal ImGearARTMark GetHighlightedMark() { throw new NotImplementedException(); }
        internal ImGearARTMark getMark() { throw new NotImplementedException(); }
        internal void CutSelectedMarks() { throw new NotImplementedException(); }
        internal void EndEditing() { throw new NotImplementedException(); }
        internal void PasteMark() { throw new NotImplementedException(); }
        internal void DeleteMark() { throw new NotImplementedException(); }
        internal void BringMarkToFront() { throw new NotImplementedException(); }
        internal void SendMarkToBack() { throw new NotImplementedException(); }
        internal void SetMarkThickness(int thickness) { throw new NotImplementedException(); }
        internal void SetMarkStartHeadType(ImGearARTLineHeadType headType) { throw new NotImplementedException(); }
        internal void SetMarkEndHeadType(ImGearARTLineHeadType headType) { throw new NotImplementedException(); }
        internal void SetMarkStyle(ImGearARTPenStyle style) { throw new NotImplementedException(); }
        internal void SetMarkPrecision(int precision) { throw new NotImplementedException(); }
        internal void SetMarkOrientation(ImGearOrientationModes orientation) { throw new NotImplementedException(); }
        internal void SetMarkImageFitMode(ImGearFitModes fitMode) { throw new NotImplementedException(); }
        internal void CloseMark(bool closed) { throw new NotImplementedException(); }
        internal void SetMarkStartHeadLength(int length) { throw new NotImplementedException(); }
        internal void SetEndLength(int length) { throw new NotImplementedException(); }
        internal void SetTextBorderShading(bool shading) { throw new NotImplementedException(); }
        internal void SetPinAlignment(ImGearARTPinAlignment pinAlignment) { throw new NotImplementedException(); }
    }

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
