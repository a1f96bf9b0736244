// Stand-in for the ImageGear for .NET SDK (namespace ImageGear.Display): a plain page display written from this
// library's callers. Zoom, fit modes, alignment, scrolling and device / image coordinate conversion are plain math
// over an IImGearScrollableView; the page is drawn as an Image and the marks as WPF shapes on a Canvas.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ImageGear.ART;
using ImageGear.Core;
using ImageGear.Presentation;

namespace ImageGear.Display
{
    public interface IImGearPageDisplay
    {
        IImGearOrientation Orientation { get; }
        ImGearLUT LUT { get; set; }
        ImGearResampling Resampling { get; }
        ImGearLayout Layout { get; }
        ImGearAntiAliasing AntiAliasing { get; }
        ImGearColorAntiAliasing ColorAntiAliasing { get; }
        ImGearBackground Background { get; }
        void UpdateScrollFrom(IImGearScrollableView view, ImGearScrollInfo info);
    }

    /// <summary>Shows a page and its ART page: the settings, the zoom and scroll state and the math between them.</summary>
    public class ImGearPageDisplay : ImGearNotifier, IImGearPageDisplay
    {
        private static readonly object PageTag = new object();
        private static readonly object MarkTag = new object();

        private ImGearPage page;
        private ImGearAnnotationPage artPage;
        private ImGearChannels channels;
        private ImGearLUT lut;
        private ImGearOrientationModes orientationFallback, orientationMode;
        private int rotation, rotationStep, selectedMarkIndex = -1, hoverMarkIndex = -1, activeMarkIndex = -1;
        private IImGearRectangle clipRectangle;
        private double zoomH = 1, zoomV = 1, scrollX, scrollY, markScale = 1;
        private bool fixedH, fixedV;
        private readonly ImGearScrollInfo scrollModes = new ImGearScrollInfo();
        private BitmapSource bitmap;
        private ImGearPage bitmapPage;

        public ImGearPageDisplay(ImGearPage page, ImGearAnnotationPage artPage)
        {
            Layout = new ImGearLayout();
            AntiAliasing = new ImGearAntiAliasing();
            ColorAntiAliasing = new ImGearColorAntiAliasing();
            Resampling = new ImGearResampling();
            Background = new ImGearBackground();
            Orientation = new ImGearOrientation();
            this.page = page;
            this.artPage = artPage;
        }

        public event EventHandler PageScrolled;
        public event EventHandler PageZoomed;
        public event EventHandler LUTUpdated;

        public ImGearPage Page { get { return page; } set { Set(ref page, value, "Page"); } }
        public ImGearAnnotationPage ARTPage { get { return artPage; } set { Set(ref artPage, value, "ARTPage"); } }
        public ImGearChannels Channels { get { return channels; } set { Set(ref channels, value, "Channels"); } }
        public ImGearDICOMDisplaySettings DICOMDisplaySettings { get; set; }

        public ImGearLUT LUT
        {
            get { return lut; }
            set
            {
                Set(ref lut, value, "LUT");
                if (LUTUpdated != null)
                    LUTUpdated(this, EventArgs.Empty);
            }
        }

        public ImGearLayout Layout { get; private set; }
        public ImGearAntiAliasing AntiAliasing { get; private set; }
        public ImGearColorAntiAliasing ColorAntiAliasing { get; private set; }
        public ImGearResampling Resampling { get; private set; }
        public ImGearBackground Background { get; private set; }
        public IImGearOrientation Orientation { get; set; }
        public ImGearOrientationModes OrientationFallback { get { return orientationFallback; } set { Set(ref orientationFallback, value, "OrientationFallback"); } }
        public ImGearOrientationModes OrientationMode { get { return orientationMode; } set { Set(ref orientationMode, value, "OrientationMode"); } }
        public int Rotation { get { return rotation; } set { Set(ref rotation, value, "Rotation"); } }
        public int RotationStep { get { return rotationStep; } set { Set(ref rotationStep, value, "RotationStep"); } }
        public IImGearRectangle ClipRectangle { get { return clipRectangle; } set { Set(ref clipRectangle, value, "ClipRectangle"); } }
        public int SelectedMarkIndex { get { return selectedMarkIndex; } set { Set(ref selectedMarkIndex, value, "SelectedMarkIndex"); } }
        public int HoverMarkIndex { get { return hoverMarkIndex; } set { Set(ref hoverMarkIndex, value, "HoverMarkIndex"); } }
        public int ActiveMarkIndex { get { return activeMarkIndex; } set { Set(ref activeMarkIndex, value, "ActiveMarkIndex"); } }

        /// <summary>Sets the scale from the page's image coordinates to the ART page's mark coordinates.</summary>
        public void SetMarkScale(double scale)
        {
            markScale = scale;
        }

        public void UpdateZoomFrom(ImGearZoomInfo info)
        {
            fixedH = info.Horizontal.Fixed;
            fixedV = info.Vertical.Fixed;
            if (fixedH)
                zoomH = info.Horizontal.Value;
            if (fixedV)
                zoomV = info.Vertical.Value;
            if (PageZoomed != null)
                PageZoomed(this, EventArgs.Empty);
        }

        /// <summary>Gets the zoom the view shows: the fixed zoom, or the one the fit mode gives.</summary>
        public ImGearZoomInfo GetZoomInfo(IImGearScrollableView view)
        {
            Geometry g = Compute(view);
            return new ImGearZoomInfo(g.ZoomX, g.ZoomY, fixedH, fixedV);
        }

        public void UpdateScrollFrom(IImGearScrollableView view, ImGearScrollInfo info)
        {
            scrollModes.Horizontal.Mode = info.Horizontal.Mode;
            scrollModes.Vertical.Mode = info.Vertical.Mode;
            scrollX = info.Horizontal.Pos;
            scrollY = info.Vertical.Pos;
            if (PageScrolled != null)
                PageScrolled(this, EventArgs.Empty);
        }

        /// <summary>Scrolls to <paramref name="position"/>, in device pixels from the page's edge.</summary>
        public void HandleScroll(IImGearScrollableView view, ImGearScrollBarType type, int position)
        {
            if (type == ImGearScrollBarType.Horizontal)
                scrollX = position;
            else
                scrollY = position;
            Compute(view);
            if (PageScrolled != null)
                PageScrolled(this, EventArgs.Empty);
        }

        public void ConvertCoordinates(IImGearScrollableView view, ImGearCoordConvModes mode, ImGearDoublePoint[] points)
        {
            Geometry g = Compute(view);
            foreach (ImGearDoublePoint p in points)
            {
                if (mode == ImGearCoordConvModes.DEVICE_TO_IMAGE)
                {
                    p.X = (p.X - g.OriginX) / g.ZoomX;
                    p.Y = (p.Y - g.OriginY) / g.ZoomY;
                }
                else
                {
                    p.X = p.X * g.ZoomX + g.OriginX;
                    p.Y = p.Y * g.ZoomY + g.OriginY;
                }
            }
        }

        /// <summary>Gets the index of the topmost mark under a device point (within the tolerances), or -1.</summary>
        public int HitTestCanvas(ImGearDoublePoint devicePoint, IImGearScrollableView view, Canvas canvas, int toleranceX, int toleranceY)
        {
            ImGearARTPage marks = artPage as ImGearARTPage;
            if (marks == null)
                return -1;
            Geometry g = Compute(view);
            for (int i = marks.MarkCount - 1; i >= 0; i--)
            {
                ImGearARTMark mark = marks.MarkGet(i);
                Rect bounds = ToDevice(g, mark.Bounds);
                bounds.Inflate(toleranceX + Math.Max(mark.Thickness, 2), toleranceY + Math.Max(mark.Thickness, 2));
                if (bounds.Contains(devicePoint.X, devicePoint.Y))
                    return i;
            }
            return -1;
        }

        /// <summary>Draws the page as an Image at the bottom of the canvas and updates the layout and the view's scroll bars.</summary>
        public void Draw(Canvas canvas, IImGearScrollableView view, ImGearDisplayScaleSettings scaleSettings)
        {
            RemoveTagged(canvas, PageTag);
            canvas.Background = Background.Mode == ImGearBackgroundModes.SOLID
                ? new SolidColorBrush(Color.FromRgb(Background.Color.Red, Background.Color.Green, Background.Color.Blue)) : null;
            if (page == null || page.DIB == null)
                return;
            if (bitmapPage != page)
            {
                bitmap = page.DIB.ToBitmapSource();
                bitmapPage = page;
            }
            Geometry g = Compute(view);
            // The bitmap is drawn just as the page's DIB gives it: Orientation, Rotation, Channels
            // and LUT are stored but never applied. ImageGear's display, by contrast, renders the
            // page through its orientation and LUT.
            Image image = new Image { Tag = PageTag, Stretch = Stretch.Fill, Width = g.Width, Height = g.Height };
            bool smooth = Resampling.Method == ImGearResampleModes.ImResampleFrequencyDomain || AntiAliasing.Method == ImGearAliasModes.ImAntiAliasFrequencyDomain
                || ColorAntiAliasing.Method == ImGearColorAliasModes.ImAntiAliasFrequencyDomain;
            RenderOptions.SetBitmapScalingMode(image, smooth ? BitmapScalingMode.HighQuality : BitmapScalingMode.NearestNeighbor);
            image.Source = scaleSettings is ImGearNativeDisplayScaleSettings && g.Width * g.Height < 16e6
                ? new TransformedBitmap(bitmap, new ScaleTransform(g.ZoomX, g.ZoomY)) : (BitmapSource)bitmap;
            Canvas.SetLeft(image, g.OriginX);
            Canvas.SetTop(image, g.OriginY);
            canvas.Children.Insert(0, image);

            ImGearRectangle client = view.ClientRectangle;
            Layout.DeviceRect.SetEdges((int)g.OriginX, (int)g.OriginY, (int)(g.OriginX + g.Width), (int)(g.OriginY + g.Height));
            Layout.ImageRect.SetEdges(0, 0, page.DIB.Width, page.DIB.Height);
            Layout.ClipRect.SetEdges((int)(-g.OriginX / g.ZoomX), (int)(-g.OriginY / g.ZoomY),
                (int)((client.Width - g.OriginX) / g.ZoomX), (int)((client.Height - g.OriginY) / g.ZoomY));
            UpdateScrollBar(view, ImGearScrollBarType.Horizontal, g.Width, client.Width, scrollX, KeepsBar(view, ImGearScrollBarType.Horizontal, g, client));
            UpdateScrollBar(view, ImGearScrollBarType.Vertical, g.Height, client.Height, scrollY, KeepsBar(view, ImGearScrollBarType.Vertical, g, client));
        }

        /// <summary>
        /// In Fit width (Fit height) the vertical (horizontal) bar narrows the canvas, which refits the page smaller: a bar that
        /// shows stays while the page fitted to the canvas without it would still overflow, so that showing and hiding it settles.
        /// </summary>
        private bool KeepsBar(IImGearScrollableView view, ImGearScrollBarType type, Geometry g, ImGearRectangle client)
        {
            if (fixedH || !view.IsScrollBarVisible(type))
                return false;
            ImGearSize bar = view.GetScrollBarDimensions(type);
            if (type == ImGearScrollBarType.Vertical && Layout.FitMode == ImGearFitModes.ImFitToWidth)
                return g.Height * (client.Width + bar.Width) / client.Width > client.Height;
            if (type == ImGearScrollBarType.Horizontal && Layout.FitMode == ImGearFitModes.ImFitToHeight)
                return g.Width * (client.Height + bar.Height) / client.Height > client.Width;
            return false;
        }

        /// <summary>Draws the marks of <paramref name="marksPage"/> (none when null) as shapes over the page; selected marks get handles.</summary>
        public void DrawAnnotations(Canvas canvas, IImGearScrollableView view, ImGearDisplayScaleSettings scaleSettings, ImGearRenderSettings renderSettings, ImGearAnnotationPage marksPage)
        {
            RemoveTagged(canvas, MarkTag);
            ImGearARTPage marks = marksPage as ImGearARTPage;
            if (marks == null)
                return;
            Geometry g = Compute(view);
            int index = canvas.Children.Cast<UIElement>().Count(e => e is FrameworkElement && ((FrameworkElement)e).Tag == PageTag);
            for (int i = 0; i < marks.MarkCount; i++)
            {
                ImGearARTMark mark = marks.MarkGet(i);
                foreach (FrameworkElement element in ImGearMarkShapes.Create(mark, p => ToDevice(g, p), renderSettings == null ? 8 : renderSettings.HandleSize))
                {
                    element.Tag = MarkTag;
                    canvas.Children.Insert(index++, element);
                }
            }
        }

        private void UpdateScrollBar(IImGearScrollableView view, ImGearScrollBarType type, double extent, int viewport, double position, bool keep)
        {
            ImGearScrollInfo info = new ImGearScrollInfo();
            ImGearScrollBarInfo bar = info.Get(type);
            bar.Mode = scrollModes.Get(type).Mode;
            bar.Max = Math.Max(0, (int)Math.Ceiling(extent - viewport));
            bar.Page = viewport;
            bar.Pos = (int)position;
            view.SetScrollParams(type, info, true);
            view.ShowScrollBar(type, bar.Mode != ImGearScrollBarModes.HIDE && (bar.Max > 0 || keep));
        }

        private static void RemoveTagged(Canvas canvas, object tag)
        {
            foreach (FrameworkElement e in canvas.Children.OfType<FrameworkElement>().Where(e => e.Tag == tag).ToList())
                canvas.Children.Remove(e);
        }

        private Point ToDevice(Geometry g, ImGearPoint p)
        {
            return new Point(p.X / markScale * g.ZoomX + g.OriginX, p.Y / markScale * g.ZoomY + g.OriginY);
        }

        private Rect ToDevice(Geometry g, ImGearRectangle r)
        {
            return new Rect(ToDevice(g, new ImGearPoint(r.Left, r.Top)), ToDevice(g, new ImGearPoint(r.Right, r.Bottom)));
        }

        private struct Geometry
        {
            public double ZoomX, ZoomY, OriginX, OriginY, Width, Height;
        }

        /// <summary>Works out the zoom, the page's size on the view and its origin, keeping the scroll position in range.</summary>
        private Geometry Compute(IImGearScrollableView view)
        {
            Geometry g = new Geometry();
            ImGearRectangle client = view.ClientRectangle;
            int width = page != null && page.DIB != null ? page.DIB.Width : 1, height = page != null && page.DIB != null ? page.DIB.Height : 1;
            double fit = 1;
            if (client.Width > 0 && client.Height > 0)
            {
                if (Layout.FitMode == ImGearFitModes.ImFitToWidth)
                    fit = (double)client.Width / width;
                else if (Layout.FitMode == ImGearFitModes.ImFitToHeight)
                    fit = (double)client.Height / height;
                else if (Layout.FitMode == ImGearFitModes.ImFitToPage)
                    fit = Math.Min((double)client.Width / width, (double)client.Height / height);
            }
            g.ZoomX = fixedH ? zoomH : fit;
            g.ZoomY = fixedV ? zoomV : g.ZoomX * (Layout.AspectRatio.Fixed ? Layout.AspectRatio.Value : 1);
            // Rounded, so that a page fitted to the client size is not a hair larger than it.
            g.Width = Math.Round(width * g.ZoomX, 6);
            g.Height = Math.Round(height * g.ZoomY, 6);
            scrollX = Math.Max(0, Math.Min(scrollX, g.Width - client.Width));
            scrollY = Math.Max(0, Math.Min(scrollY, g.Height - client.Height));
            g.OriginX = g.Width > client.Width ? -scrollX : Align((int)Layout.Alignment.Horizontal, client.Width - g.Width);
            g.OriginY = g.Height > client.Height ? -scrollY : Align((int)Layout.Alignment.Vertical, client.Height - g.Height);
            g.OriginX += client.Left;
            g.OriginY += client.Top;
            return g;
        }

        private static double Align(int mode, double room)
        {
            return mode == 0 ? 0 : mode == 1 ? room / 2 : room;
        }
    }

    /// <summary>The display a WPF view binds to: a dependency object over an <see cref="ImGearPageDisplay"/>.</summary>
    public class ImGearPresentationPageDisplay : DependencyObject, INotifyPropertyChanged, IImGearPageDisplay
    {
        private readonly ImGearPageDisplay display;

        public ImGearPresentationPageDisplay() : this(null, null) { }

        public ImGearPresentationPageDisplay(ImGearPage page) : this(page, null) { }

        public ImGearPresentationPageDisplay(ImGearPage page, ImGearAnnotationPage artPage)
        {
            display = new ImGearPageDisplay(page, artPage);
            display.PropertyChanged += (sender, e) =>
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, e);
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler PageScrolled { add { display.PageScrolled += value; } remove { display.PageScrolled -= value; } }
        public event EventHandler PageZoomed { add { display.PageZoomed += value; } remove { display.PageZoomed -= value; } }
        public event EventHandler LUTUpdated { add { display.LUTUpdated += value; } remove { display.LUTUpdated -= value; } }

        /// <summary>Gets the display this one presents.</summary>
        public ImGearPageDisplay InternalUseOnly() { return display; }

        public ImGearPage Page { get { return display.Page; } set { display.Page = value; } }
        public ImGearAnnotationPage ARTPage { get { return display.ARTPage; } set { display.ARTPage = value; } }
        public ImGearChannels Channels { get { return display.Channels; } set { display.Channels = value; } }
        public ImGearDICOMDisplaySettings DICOMDisplaySettings { get { return display.DICOMDisplaySettings; } }
        public ImGearLUT LUT { get { return display.LUT; } set { display.LUT = value; } }
        public ImGearLayout Layout { get { return display.Layout; } }
        public ImGearAntiAliasing AntiAliasing { get { return display.AntiAliasing; } }
        public ImGearColorAntiAliasing ColorAntiAliasing { get { return display.ColorAntiAliasing; } }
        public ImGearResampling Resampling { get { return display.Resampling; } }
        public ImGearBackground Background { get { return display.Background; } }
        public IImGearOrientation Orientation { get { return display.Orientation; } }
        public IImGearRectangle ClipRectangle { get { return display.ClipRectangle; } set { display.ClipRectangle = value; } }

        public void SetMarkScale(double scale) { display.SetMarkScale(scale); }
        public void UpdateZoomFrom(ImGearZoomInfo info) { display.UpdateZoomFrom(info); }
        public ImGearZoomInfo GetZoomInfo(IImGearScrollableView view) { return display.GetZoomInfo(view); }
        public void UpdateScrollFrom(IImGearScrollableView view, ImGearScrollInfo info) { display.UpdateScrollFrom(view, info); }
        public void HandleScroll(IImGearScrollableView view, ImGearScrollBarType type, int position) { display.HandleScroll(view, type, position); }
        public void ConvertCoordinates(IImGearScrollableView view, ImGearCoordConvModes mode, ImGearDoublePoint[] points) { display.ConvertCoordinates(view, mode, points); }
        public int HitTestCanvas(ImGearDoublePoint point, IImGearScrollableView view, Canvas canvas, int toleranceX, int toleranceY) { return display.HitTestCanvas(point, view, canvas, toleranceX, toleranceY); }
        public void Draw(Canvas canvas, IImGearScrollableView view, ImGearDisplayScaleSettings scaleSettings) { display.Draw(canvas, view, scaleSettings); }
        public void DrawAnnotations(Canvas canvas, IImGearScrollableView view, ImGearDisplayScaleSettings scaleSettings, ImGearRenderSettings renderSettings, ImGearAnnotationPage marksPage) { display.DrawAnnotations(canvas, view, scaleSettings, renderSettings, marksPage); }
    }
}
