using ImageGear.ART;
using ImageGear.Core;
using System.Windows;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// Default annotation objects.
    /// </summary>
    public class ImGearAnnotationTemplates : DependencyObject
    {
        /// <summary>
        /// The text template dependency property.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(ImGearARTText), typeof(ImGearAnnotationTemplates), new PropertyMetadata(null));
        /// <summary>
        /// The rectangle template dependency property.
        /// </summary>
        public static readonly DependencyProperty RectangleProperty =
            DependencyProperty.Register("Rectangle", typeof(ImGearARTRectangle), typeof(ImGearAnnotationTemplates), new PropertyMetadata(null));
        /// <summary>
        /// The ellipse template dependency property.
        /// </summary>
        public static readonly DependencyProperty EllipseProperty =
            DependencyProperty.Register("Ellipse", typeof(ImGearARTEllipse), typeof(ImGearAnnotationTemplates), new PropertyMetadata(null));
        /// <summary>
        /// The line template dependency property.
        /// </summary>
        public static readonly DependencyProperty LineProperty =
            DependencyProperty.Register("Line", typeof(ImGearARTLine), typeof(ImGearAnnotationTemplates), new PropertyMetadata(null));
        /// <summary>
        /// The polygon template dependency property.
        /// </summary>
        public static readonly DependencyProperty PolygonProperty =
            DependencyProperty.Register("Polygon", typeof(ImGearARTPolygon), typeof(ImGearAnnotationTemplates), new PropertyMetadata(null));
        /// <summary>
        /// The polyline template dependency property.
        /// </summary>
        public static readonly DependencyProperty PolylineProperty =
            DependencyProperty.Register("Polyline", typeof(ImGearARTPolyline), typeof(ImGearAnnotationTemplates), new PropertyMetadata(null));
        /// <summary>
        /// The poly ruler template dependency property.
        /// </summary>
        public static readonly DependencyProperty PolyRulerProperty =
            DependencyProperty.Register("PolyRuler", typeof(ImGearARTPolyRuler), typeof(ImGearAnnotationTemplates), new PropertyMetadata(null));
        /// <summary>
        /// The curve template dependency property.
        /// </summary>
        public static readonly DependencyProperty CurveProperty =
            DependencyProperty.Register("Curve", typeof(ImGearARTCurve), typeof(ImGearAnnotationTemplates), new PropertyMetadata(null));
        /// <summary>
        /// The point template dependency property.
        /// </summary>
        public static readonly DependencyProperty PointProperty =
            DependencyProperty.Register("Point", typeof(ImGearARTPoint), typeof(ImGearAnnotationTemplates), new PropertyMetadata(null));
        /// <summary>
        /// The freehand template dependency property.
        /// </summary>
        public static readonly DependencyProperty FreehandProperty =
            DependencyProperty.Register("Freehand", typeof(ImGearARTPolyline), typeof(ImGearAnnotationTemplates), new PropertyMetadata(null));
        /// <summary>
        /// The image template dependency property.
        /// </summary>
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(ImGearARTImage), typeof(ImGearAnnotationTemplates), new PropertyMetadata(null));
        /// <summary>
        /// The ruler template dependency property.
        /// </summary>
        public static readonly DependencyProperty RulerProperty =
            DependencyProperty.Register("Ruler", typeof(ImGearARTRuler), typeof(ImGearAnnotationTemplates), new PropertyMetadata(null));
        /// <summary>
        /// The protractor template dependency property.
        /// </summary>
        public static readonly DependencyProperty ProtractorProperty =
            DependencyProperty.Register("Protractor", typeof(ImGearARTProtractor), typeof(ImGearAnnotationTemplates), new PropertyMetadata(null));

        /// <summary>
        /// Initializes a new instance of the <see cref="ImGearAnnotationTemplates"/> class.
        /// </summary>
        public ImGearAnnotationTemplates()
            : base()
        {
            // These defaults are shared by every template built below, so changing one here
            // changes every template that receives it.
            int defaultLineWidth = 127;
            int defaultPointSize = 1;
            string defaultFontFamily = "Arial";
            float defaultFontSize = 11.25f;
            ImGearARTFontStyles defaultFontStyle = ImGearARTFontStyles.Normal;
            // The three colors are reassigned region by region. Each region sets the colors it
            // passes before it constructs its template, so a region that skipped an assignment
            // would pick up the previous region's color.
            ImageGear.Core.ImGearRGBQuad borderColor, foreColor, backColor;
            // One default rectangle is passed to Text, Rectangle, Ellipse and Image.
            ImageGear.Core.ImGearRectangle rect = new ImGearRectangle();
            // This two-element array is passed to Polygon, Polyline, PolyRuler, Curve and
            // Freehand. Point, Ruler and Protractor index into it, so it must keep at least two
            // elements.
            ImageGear.Core.ImGearPoint[] pts = new ImGearPoint[2];

            #region Text
            borderColor = new ImGearRGBQuad(255, 255, 0);
            foreColor = new ImGearRGBQuad(0, 0, 0);
            backColor = new ImGearRGBQuad(0, 0, 0);
            // Only this template uses backColor. Here foreColor (black) goes into the border
            // object with width 1, while borderColor (yellow) is passed separately.
            Text = new ImGearARTText(rect, "Text", backColor, ImGearARTTextType.TransparentTypedWithArrow, -1, borderColor,
                new ImGearARTBorder(foreColor, 1, ImGearARTPenStyle.Solid), false, defaultLineWidth, defaultFontFamily,
                defaultFontSize, defaultFontStyle, null, null);
            #endregion Text

            #region Rectangle
            borderColor = new ImGearRGBQuad(255, 0, 0);
            foreColor = new ImGearRGBQuad(0, 0, 0);
            Rectangle = new ImGearARTRectangle(rect, borderColor, foreColor, ImGearARTPenStyle.Solid, 1, defaultLineWidth);
            #endregion Rectangle

            #region Ellipse
            borderColor = new ImGearRGBQuad(255, 255, 0);
            foreColor = new ImGearRGBQuad(0, 0, 0);
            Ellipse = new ImGearARTEllipse(rect, borderColor, foreColor, ImGearARTPenStyle.Solid, 1, defaultLineWidth);
            #endregion Ellipse

            #region Line
            foreColor = new ImGearRGBQuad(255, 0, 255);
            // Line takes two fresh points rather than entries of pts.
            Line = new ImGearARTLine(new ImGearPoint(), new ImGearPoint(), foreColor, ImGearARTPenStyle.Solid, 1, defaultLineWidth);
            #endregion Line

            #region Polygon
            borderColor = new ImGearRGBQuad(0, 0, 255);
            foreColor = new ImGearRGBQuad(0, 0, 0);
            // Polygon, Polyline and Freehand all receive the same pts array.
            Polygon = new ImGearARTPolygon(pts, borderColor, foreColor, ImGearARTPenStyle.Solid, 1, defaultLineWidth);
            #endregion Polygon

            #region Polyline
            foreColor = new ImGearRGBQuad(0, 255, 0);
            Polyline = new ImGearARTPolyline(pts, foreColor, ImGearARTPenStyle.Solid, 1, defaultLineWidth, false);
            #endregion Polyline

            #region PolyRuler
            foreColor = new ImGearRGBQuad(255, 255, 0);
            PolyRuler = new ImGearARTPolyRuler(pts, foreColor);
            #endregion PolyRuler

            #region Curve
            foreColor = new ImGearRGBQuad(255, 255, 255);
            Curve = new ImGearARTCurve(pts, foreColor, ImGearARTPenStyle.Solid, 1, 0.6f, defaultLineWidth);
            #endregion Curve

            #region Point
            foreColor = new ImGearRGBQuad(128, 0, 0);
            // With a two-element pts, pts[pts.Length - 1] is pts[1], the same point Ruler and
            // Protractor use as their second point.
            Point = new ImGearARTPoint(pts[pts.Length - 1], foreColor, defaultPointSize, defaultLineWidth);
            #endregion Point

            #region Freehand
            foreColor = new ImGearRGBQuad(0, 255, 255);
            // Freehand uses the same ImGearARTPolyline type and arguments as Polyline. The only
            // difference is the color: (0, 255, 255) here and (0, 255, 0) for Polyline. It is
            // still stored under its own property.
            Freehand = new ImGearARTPolyline(pts, foreColor, ImGearARTPenStyle.Solid, 1, defaultLineWidth, false);
            #endregion Freehand

            #region Image
            // Image takes only the shared rectangle and no colors.
            Image = new ImGearARTImage(rect);
            #endregion Image

            #region Ruler
            foreColor = new ImGearRGBQuad(255, 255, 0);
            // Ruler's end points are the two entries of pts.
            Ruler = new ImGearARTRuler(pts[0], pts[1], foreColor);
            #endregion Ruler

            #region Protractor
            foreColor = new ImGearRGBQuad(255, 0, 0);
            // pts[1] is passed as both the second and the third point, so those two points start
            // out equal.
            Protractor = new ImGearARTProtractor(pts[0], pts[1], pts[1], foreColor);
            #endregion Protractor
        }

        /// <summary>
        /// Gets or sets the text template.
        /// </summary>
        public ImGearARTText Text
        {
            // The registered default is null, but the constructor assigns every template. A getter
            // here and below therefore returns null only after a caller sets null.
            get { return (ImGearARTText)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the rectangle template.
        /// </summary>
        public ImGearARTRectangle Rectangle
        {
            get { return (ImGearARTRectangle)GetValue(RectangleProperty); }
            set { SetValue(RectangleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ellipse template.
        /// </summary>
        public ImGearARTEllipse Ellipse
        {
            get { return (ImGearARTEllipse)GetValue(EllipseProperty); }
            set { SetValue(EllipseProperty, value); }
        }

        /// <summary>
        /// Gets or sets the line template.
        /// </summary>
        public ImGearARTLine Line
        {
            get { return (ImGearARTLine)GetValue(LineProperty); }
            set { SetValue(LineProperty, value); }
        }

        /// <summary>
        /// Gets or sets the polygon template.
        /// </summary>
        public ImGearARTPolygon Polygon
        {
            get { return (ImGearARTPolygon)GetValue(PolygonProperty); }
            set { SetValue(PolygonProperty, value); }
        }

        /// <summary>
        /// Gets or sets the polyline template.
        /// </summary>
        public ImGearARTPolyline Polyline
        {
            get { return (ImGearARTPolyline)GetValue(PolylineProperty); }
            set { SetValue(PolylineProperty, value); }
        }

        /// <summary>
        /// Gets or sets the poly ruler template.
        /// </summary>
        public ImGearARTPolyRuler PolyRuler
        {
            get { return (ImGearARTPolyRuler)GetValue(PolyRulerProperty); }
            set { SetValue(PolyRulerProperty, value); }
        }

        /// <summary>
        /// Gets or sets the curve template.
        /// </summary>
        public ImGearARTCurve Curve
        {
            get { return (ImGearARTCurve)GetValue(CurveProperty); }
            set { SetValue(CurveProperty, value); }
        }

        /// <summary>
        /// Gets or sets the point template.
        /// </summary>
        public ImGearARTPoint Point
        {
            get { return (ImGearARTPoint)GetValue(PointProperty); }
            set { SetValue(PointProperty, value); }
        }

        /// <summary>
        /// Gets or sets the freehand template.
        /// </summary>
        public ImGearARTPolyline Freehand
        {
            get { return (ImGearARTPolyline)GetValue(FreehandProperty); }
            set { SetValue(FreehandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the image template.
        /// </summary>
        public ImGearARTImage Image
        {
            get { return (ImGearARTImage)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ruler template.
        /// </summary>
        public ImGearARTRuler Ruler
        {
            get { return (ImGearARTRuler)GetValue(RulerProperty); }
            set { SetValue(RulerProperty, value); }
        }

        /// <summary>
        /// Gets or sets the protractor template.
        /// </summary>
        public ImGearARTProtractor Protractor
        {
            get { return (ImGearARTProtractor)GetValue(ProtractorProperty); }
            set { SetValue(ProtractorProperty, value); }
        }
    }
}
