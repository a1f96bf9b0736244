// Stand-in for the ImageGear for .NET SDK (namespace ImageGear.ART), written from this library's callers.
// Marks keep their geometry as image-coordinate points; an ART page keeps its marks in z-order and raises its events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ImageGear.Core;

namespace ImageGear.ART
{
    public enum ImGearARTMarkType
    {
        ImGearARTMarkNone,
        ImGearARTMarkRectangle,
        ImGearARTMarkEllipse,
        ImGearARTMarkLine,
        ImGearARTMarkPolyline,
        ImGearARTMarkFreehand,
        ImGearARTMarkPolygon,
        ImGearARTMarkText,
        ImGearARTMarkRuler,
        ImGearARTMarkPolyRuler,
        ImGearARTMarkPoint,
        ImGearARTMarkCurve,
        ImGearARTMarkImage,
        ImGearARTMarkProtractor,
        ImGearARTMarkCustom
    }

    public enum ImGearARTPenStyle { Solid, Dash, Dot, DashDot, DashDotDot }

    public enum ImGearARTLineHeadType { None, Arrow, FilledArrow, Circle, Square }

    public enum ImGearARTPinAlignment { None, TopLeft, TopRight, BottomLeft, BottomRight }

    public enum ImGearARTTextType { Typed, TransparentTyped, TypedWithArrow, TransparentTypedWithArrow }

    [Flags]
    public enum ImGearARTFontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4 }

    public enum ImGearARTCoordinatesType { IMAGE_COORD, DEVICE_COORD }

    public partial class ImGearARTBorder
    {
        public ImGearARTBorder(ImGearRGBQuad color, int thickness, ImGearARTPenStyle style)
        {
            Color = color;
            Thickness = thickness;
            Style = style;
        }

        public ImGearRGBQuad Color { get; set; }
        public int Thickness { get; set; }
        public ImGearARTPenStyle Style { get; set; }
    }

    /// <summary>An annotation mark: its type, its points in image coordinates, colours, pen and opacity.</summary>
    public abstract partial class ImGearARTMark
    {
        protected ImGearARTMark(ImGearARTMarkType type, ImGearPoint[] points, ImGearRGBQuad foreColor, ImGearARTPenStyle penStyle, int thickness, int opacity)
        {
            Type = type;
            Points = points.Select(p => p == null ? new ImGearPoint() : new ImGearPoint(p.X, p.Y)).ToArray();
            ForeColor = foreColor;
            PenStyle = penStyle;
            Thickness = thickness;
            Opacity = opacity;
        }

        public ImGearARTMarkType Type { get; protected set; }
        public ImGearPoint[] Points { get; set; }
        public ImGearRGBQuad ForeColor { get; set; }
        public ImGearRGBQuad BackColor { get; set; }
        public ImGearARTPenStyle PenStyle { get; set; }
        public int Thickness { get; set; }
        public int Opacity { get; set; }
        public bool Selected { get; set; }

        /// <summary>Gets the bounding rectangle of the mark's points, in image coordinates.</summary>
        public ImGearRectangle Bounds
        {
            get
            {
                if (Points.Length == 0)
                    return new ImGearRectangle();
                int left = Points.Min(p => p.X), top = Points.Min(p => p.Y);
                return new ImGearRectangle(left, top, Points.Max(p => p.X) - left, Points.Max(p => p.Y) - top);
            }
        }

        public virtual ImGearARTMark Clone()
        {
            ImGearARTMark clone = (ImGearARTMark)MemberwiseClone();
            clone.Points = Points.Select(p => new ImGearPoint(p.X, p.Y)).ToArray();
            clone.Selected = false;
            return clone;
        }
    }

    public partial class ImGearARTRectangle : ImGearARTMark
    {
        public ImGearARTRectangle(ImGearRectangle rect, ImGearRGBQuad borderColor, ImGearRGBQuad fillColor, ImGearARTPenStyle penStyle, int thickness, int opacity)
            : base(ImGearARTMarkType.ImGearARTMarkRectangle, Corners(rect), borderColor, penStyle, thickness, opacity)
        {
            BackColor = fillColor;
        }

        internal static ImGearPoint[] Corners(ImGearRectangle rect)
        {
            return new[] { new ImGearPoint(rect.Left, rect.Top), new ImGearPoint(rect.Right, rect.Bottom) };
        }
    }

    public partial class ImGearARTEllipse : ImGearARTRectangle
    {
        public ImGearARTEllipse(ImGearRectangle rect, ImGearRGBQuad borderColor, ImGearRGBQuad fillColor, ImGearARTPenStyle penStyle, int thickness, int opacity)
            : base(rect, borderColor, fillColor, penStyle, thickness, opacity)
        {
            Type = ImGearARTMarkType.ImGearARTMarkEllipse;
        }
    }

    public partial class ImGearARTText : ImGearARTMark
    {
        public ImGearARTText(ImGearRectangle rect, string text, ImGearRGBQuad backColor, ImGearARTTextType textType, int pinIndex,
            ImGearRGBQuad borderColor, ImGearARTBorder border, bool borderShading, int opacity, string fontFamily, float fontSize,
            ImGearARTFontStyles fontStyle, ImGearPoint pinPoint, ImGearARTMark pinnedMark)
            : base(ImGearARTMarkType.ImGearARTMarkText, ImGearARTRectangle.Corners(rect), border.Color, border.Style, border.Thickness, opacity)
        {
            Text = text;
            BackColor = backColor;
            TextType = textType;
            BorderColor = borderColor;
            BorderShading = borderShading;
            FontFamily = fontFamily;
            FontSize = fontSize;
            FontStyle = fontStyle;
        }

        public string Text { get; set; }
        public ImGearARTTextType TextType { get; set; }
        public ImGearRGBQuad BorderColor { get; set; }
        public string FontFamily { get; set; }
        public float FontSize { get; set; }
        public ImGearARTFontStyles FontStyle { get; set; }
    }

    public partial class ImGearARTLine : ImGearARTMark
    {
        public ImGearARTLine(ImGearPoint start, ImGearPoint end, ImGearRGBQuad color, ImGearARTPenStyle penStyle, int thickness, int opacity)
            : base(ImGearARTMarkType.ImGearARTMarkLine, new[] { start, end }, color, penStyle, thickness, opacity)
        {
        }
    }

    public partial class ImGearARTPolyline : ImGearARTMark
    {
        public ImGearARTPolyline(ImGearPoint[] points, ImGearRGBQuad color, ImGearARTPenStyle penStyle, int thickness, int opacity, bool closed)
            : base(ImGearARTMarkType.ImGearARTMarkPolyline, points, color, penStyle, thickness, opacity)
        {
            Closed = closed;
        }

        public bool Closed { get; set; }
    }

    public partial class ImGearARTPolygon : ImGearARTMark
    {
        public ImGearARTPolygon(ImGearPoint[] points, ImGearRGBQuad borderColor, ImGearRGBQuad fillColor, ImGearARTPenStyle penStyle, int thickness, int opacity)
            : base(ImGearARTMarkType.ImGearARTMarkPolygon, points, borderColor, penStyle, thickness, opacity)
        {
            BackColor = fillColor;
        }
    }

    public partial class ImGearARTCurve : ImGearARTMark
    {
        public ImGearARTCurve(ImGearPoint[] points, ImGearRGBQuad color, ImGearARTPenStyle penStyle, int thickness, float tension, int opacity)
            : base(ImGearARTMarkType.ImGearARTMarkCurve, points, color, penStyle, thickness, opacity)
        {
            Tension = tension;
        }

        public float Tension { get; set; }
    }

    public partial class ImGearARTPoint : ImGearARTMark
    {
        public ImGearARTPoint(ImGearPoint point, ImGearRGBQuad color, int size, int opacity)
            : base(ImGearARTMarkType.ImGearARTMarkPoint, new[] { point }, color, ImGearARTPenStyle.Solid, size, opacity)
        {
        }
    }

    public partial class ImGearARTImage : ImGearARTMark
    {
        public ImGearARTImage(ImGearRectangle rect)
            : base(ImGearARTMarkType.ImGearARTMarkImage, ImGearARTRectangle.Corners(rect), new ImGearRGBQuad(), ImGearARTPenStyle.Solid, 0, 255)
        {
        }

        public ImGearPage Image { get; set; }
    }

    public partial class ImGearARTRuler : ImGearARTMark
    {
        public ImGearARTRuler(ImGearPoint start, ImGearPoint end, ImGearRGBQuad color)
            : base(ImGearARTMarkType.ImGearARTMarkRuler, new[] { start, end }, color, ImGearARTPenStyle.Solid, 1, 255)
        {
        }
    }

    public partial class ImGearARTPolyRuler : ImGearARTMark
    {
        public ImGearARTPolyRuler(ImGearPoint[] points, ImGearRGBQuad color)
            : base(ImGearARTMarkType.ImGearARTMarkPolyRuler, points, color, ImGearARTPenStyle.Solid, 1, 255)
        {
        }
    }

    public partial class ImGearARTProtractor : ImGearARTMark
    {
        public ImGearARTProtractor(ImGearPoint start, ImGearPoint vertex, ImGearPoint end, ImGearRGBQuad color)
            : base(ImGearARTMarkType.ImGearARTMarkProtractor, new[] { start, vertex, end }, color, ImGearARTPenStyle.Solid, 1, 255)
        {
        }
    }

    public partial class ImGearARTMarkEventArgs : EventArgs
    {
        public ImGearARTMarkEventArgs(ImGearARTMark mark, int index)
        {
            Mark = mark;
            Index = index;
        }

        public ImGearARTMark Mark { get; private set; }
        public int Index { get; private set; }
    }

    public delegate void ImGearARTMarkEventHandler(object sender, ImGearARTMarkEventArgs e);

    /// <summary>An annotation page: its marks in z-order, the first at the back.</summary>
    public partial class ImGearARTPage : ImGearAnnotationPage
    {
        private readonly List<ImGearARTMark> marks = new List<ImGearARTMark>();

        public event ImGearARTMarkEventHandler MarkAdded;
        public event ImGearARTMarkEventHandler MarkRemoved;
        public event ImGearARTMarkEventHandler MarkChanged;
        public event ImGearARTMarkEventHandler MarkZOrderChanged;
        public event ImGearARTMarkEventHandler MarkSelectionChanged;

        public int MarkCount { get { return marks.Count; } }

        public ImGearARTMark MarkGet(int index)
        {
            return index >= 0 && index < marks.Count ? marks[index] : null;
        }

        public int AddMark(ImGearARTMark mark, ImGearARTCoordinatesType coordinatesType)
        {
            marks.Add(mark);
            Raise(MarkAdded, mark);
            return marks.Count - 1;
        }

        public void RemoveMarks()
        {
            while (marks.Count > 0)
            {
                ImGearARTMark mark = marks[marks.Count - 1];
                marks.RemoveAt(marks.Count - 1);
                Raise(MarkRemoved, mark, marks.Count);
            }
        }

        public int MarkIndexOf(ImGearARTMark mark)
        {
            return marks.IndexOf(mark);
        }

        public void MarkRemove(int index)
        {
            ImGearARTMark mark = marks[index];
            marks.RemoveAt(index);
            Raise(MarkRemoved, mark, index);
        }

        /// <summary>Moves a mark to the top of the z-order.</summary>
        public void MarkBringToFront(int index)
        {
            ImGearARTMark mark = marks[index];
            marks.RemoveAt(index);
            marks.Add(mark);
            Raise(MarkZOrderChanged, mark);
        }

        /// <summary>Moves a mark to the bottom of the z-order.</summary>
        public void MarkSendToBack(int index)
        {
            ImGearARTMark mark = marks[index];
            marks.RemoveAt(index);
            marks.Insert(0, mark);
            Raise(MarkZOrderChanged, mark);
        }

        public void MarkSelect(int index, bool selected)
        {
            if (marks[index].Selected == selected)
                return;
            marks[index].Selected = selected;
            Raise(MarkSelectionChanged, marks[index]);
        }

        /// <summary>Tells the page that a mark's properties or points were changed.</summary>
        public void MarkUpdated(int index)
        {
            Raise(MarkChanged, marks[index]);
        }

        private void Raise(ImGearARTMarkEventHandler handler, ImGearARTMark mark, int index = -2)
        {
            if (handler != null)
                handler(this, new ImGearARTMarkEventArgs(mark, index == -2 ? marks.IndexOf(mark) : index));
        }
    }

    public static class ImGearART
    {
        /// <summary>Loads an ART page from PDF annotations: not available in this stand-in, so it refuses.</summary>
        public static ImGearAnnotationPage LoadPage(Stream stream, int pageNumber)
        {
            ImGearException.ThrowError(ImGearErrorCodes.GenericFormatsPlugin, "Reading annotations is not supported by this stand-in.");
            return null;
        }
    }
}
