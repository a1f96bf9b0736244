// Stand-in for the ImageGear for .NET SDK (namespace ImageGear.Presentation): turns ART marks into WPF shapes
// for the stand-in display. Written from this library's callers; plain drawing, no rendering engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ImageGear.ART;
using ImageGear.Core;

namespace ImageGear.Presentation
{
    public static class ImGearMarkShapes
    {
        /// <summary>Makes the elements that draw <paramref name="mark"/>, placed by <paramref name="toDevice"/>; a selected mark gets handles.</summary>
        public static IEnumerable<FrameworkElement> Create(ImGearARTMark mark, Func<ImGearPoint, Point> toDevice, double handleSize)
        {
            Point[] points = mark.Points.Select(toDevice).ToArray();
            Rect bounds = points.Length > 0 ? new Rect(points[0], points[points.Length - 1]) : Rect.Empty;
            foreach (Point p in points)
                bounds.Union(p);
            Brush stroke = ToBrush(mark.ForeColor), fill = ToBrush(mark.BackColor);
            FrameworkElement element;
            switch (mark.Type)
            {
                case ImGearARTMarkType.ImGearARTMarkRectangle:
                case ImGearARTMarkType.ImGearARTMarkEllipse:
                    Shape box = mark.Type == ImGearARTMarkType.ImGearARTMarkEllipse ? (Shape)new Ellipse() : new Rectangle();
                    box.Fill = fill;
                    element = Place(Stroke(box, mark, stroke), new Rect(points[0], points[1]));
                    break;
                case ImGearARTMarkType.ImGearARTMarkText:
                    ImGearARTText text = (ImGearARTText)mark;
                    TextBlock block = new TextBlock { Text = text.Text, FontFamily = new FontFamily(text.FontFamily ?? "Arial"), FontSize = Math.Max(1, text.FontSize), TextWrapping = TextWrapping.Wrap };
                    element = Place(new Border { Child = block, Background = fill, BorderBrush = stroke, BorderThickness = new Thickness(mark.Thickness) }, new Rect(points[0], points[1]));
                    break;
                case ImGearARTMarkType.ImGearARTMarkImage:
                    ImGearPage image = ((ImGearARTImage)mark).Image;
                    element = Place(image != null && image.DIB != null ? (FrameworkElement)new Image { Source = image.DIB.ToBitmapSource(), Stretch = Stretch.Fill }
                        : new Rectangle { Stroke = Brushes.Gray, StrokeDashArray = new DoubleCollection { 2, 2 } }, new Rect(points[0], points[1]));
                    break;
                case ImGearARTMarkType.ImGearARTMarkPoint:
                    double size = Math.Max(4, mark.Thickness * 2);
                    element = Place(new Ellipse { Fill = stroke }, new Rect(points[0].X - size / 2, points[0].Y - size / 2, size, size));
                    break;
                case ImGearARTMarkType.ImGearARTMarkPolygon:
                    element = Stroke(new Polygon { Points = new PointCollection(points), Fill = fill }, mark, stroke);
                    break;
                default:
                    bool closed = mark is ImGearARTPolyline && ((ImGearARTPolyline)mark).Closed;
                    element = Stroke(closed ? (Shape)new Polygon { Points = new PointCollection(points) } : new Polyline { Points = new PointCollection(points) }, mark, stroke);
                    break;
            }
            element.Opacity = mark.Opacity / 255.0;
            yield return element;
            if (!mark.Selected || bounds.IsEmpty)
                yield break;
            foreach (Point corner in new[] { bounds.TopLeft, bounds.TopRight, bounds.BottomLeft, bounds.BottomRight })
                yield return Place(new Rectangle { Fill = Brushes.White, Stroke = Brushes.Black }, new Rect(corner.X - handleSize / 2, corner.Y - handleSize / 2, handleSize, handleSize));
        }

        private static Shape Stroke(Shape shape, ImGearARTMark mark, Brush stroke)
        {
            shape.Stroke = stroke;
            shape.StrokeThickness = Math.Max(1, mark.Thickness);
            if (mark.PenStyle != ImGearARTPenStyle.Solid)
                shape.StrokeDashArray = mark.PenStyle == ImGearARTPenStyle.Dot ? new DoubleCollection { 1, 2 } : new DoubleCollection { 4, 2 };
            return shape;
        }

        private static FrameworkElement Place(FrameworkElement element, Rect rect)
        {
            Canvas.SetLeft(element, rect.Left);
            Canvas.SetTop(element, rect.Top);
            element.Width = rect.Width;
            element.Height = rect.Height;
            return element;
        }

        private static Brush ToBrush(ImGearRGBQuad color)
        {
            return color == null ? null : new SolidColorBrush(Color.FromRgb(color.Red, color.Green, color.Blue));
        }
    }
}
