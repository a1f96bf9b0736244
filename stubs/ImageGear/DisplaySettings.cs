// Stand-in for the ImageGear for .NET SDK (namespace ImageGear.Display): display settings, zoom and scroll
// descriptions and the scrollable view interface, written from this library's callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ImageGear.Core;

namespace ImageGear.Display
{
    public enum ImGearFitModes { ImFitNone, ImFitToWidth, ImFitToHeight, ImFitToPage }

    public enum ImGearAliasModes { ImAntiAliasNone, SCALE_TO_GRAY, ImAntiAliasFrequencyDomain }

    public enum ImGearColorAliasModes { ImColorAntiAliasNone, ImAntiAliasFrequencyDomain }

    public enum ImGearResampleModes { ImResampleNone, ImResampleFrequencyDomain }

    public enum ImGearAlignmentHModes { LEFT, CENTER, RIGHT }

    public enum ImGearAlignmentVModes { TOP, CENTER, BOTTOM }

    public enum ImGearOrientationModes { TOP_LEFT, TOP_RIGHT, BOTTOM_RIGHT, BOTTOM_LEFT, LEFT_TOP, RIGHT_TOP, RIGHT_BOTTOM, LEFT_BOTTOM }

    public enum ImGearBackgroundModes { SOLID, NONE }

    public enum ImGearScrollBarModes { AUTO, HIDE }

    public enum ImGearScrollBarType { Horizontal, Vertical }

    public enum ImGearCoordConvModes { DEVICE_TO_IMAGE, IMAGE_TO_DEVICE }

    public class ImGearAntiAliasing : ImGearNotifier
    {
        private ImGearAliasModes method = ImGearAliasModes.SCALE_TO_GRAY;
        private int threshold = 50;
        public ImGearAliasModes Method { get { return method; } set { Set(ref method, value, "Method"); } }
        public int Threshold { get { return threshold; } set { Set(ref threshold, value, "Threshold"); } }
    }

    public class ImGearColorAntiAliasing : ImGearNotifier
    {
        private ImGearColorAliasModes method;
        public ImGearColorAliasModes Method { get { return method; } set { Set(ref method, value, "Method"); } }
    }

    public class ImGearResampling : ImGearNotifier
    {
        private ImGearResampleModes method;
        public ImGearResampleModes Method { get { return method; } set { Set(ref method, value, "Method"); } }
    }

    public class ImGearAlignment : ImGearNotifier
    {
        private ImGearAlignmentHModes horizontal = ImGearAlignmentHModes.CENTER;
        private ImGearAlignmentVModes vertical = ImGearAlignmentVModes.CENTER;
        public ImGearAlignmentHModes Horizontal { get { return horizontal; } set { Set(ref horizontal, value, "Horizontal"); } }
        public ImGearAlignmentVModes Vertical { get { return vertical; } set { Set(ref vertical, value, "Vertical"); } }
    }

    /// <summary>Aspect ratio of the vertical to the horizontal zoom, applied when Fixed.</summary>
    public class ImGearAspectRatio : ImGearNotifier
    {
        private bool isFixed = true;
        private double value = 1.0;
        public bool Fixed { get { return isFixed; } set { Set(ref isFixed, value, "Fixed"); } }
        public double Value { get { return value; } set { Set(ref this.value, value, "Value"); } }
    }

    /// <summary>A rectangle of the layout, by its edges.</summary>
    public class ImGearLayoutRectangle : ImGearNotifier
    {
        private int left, top, right, bottom;
        public int Left { get { return left; } set { Set(ref left, value, "Left"); } }
        public int Top { get { return top; } set { Set(ref top, value, "Top"); } }
        public int Right { get { return right; } set { Set(ref right, value, "Right"); } }
        public int Bottom { get { return bottom; } set { Set(ref bottom, value, "Bottom"); } }

        internal void SetEdges(int l, int t, int r, int b)
        {
            Left = l;
            Top = t;
            Right = r;
            Bottom = b;
        }
    }

    public class ImGearLayout : ImGearNotifier
    {
        private ImGearFitModes fitMode = ImGearFitModes.ImFitToPage;
        private bool autoFit = true;

        public ImGearLayout()
        {
            Alignment = new ImGearAlignment();
            AspectRatio = new ImGearAspectRatio();
            ClipRect = new ImGearLayoutRectangle();
            DeviceRect = new ImGearLayoutRectangle();
            ImageRect = new ImGearLayoutRectangle();
        }

        public ImGearFitModes FitMode { get { return fitMode; } set { Set(ref fitMode, value, "FitMode"); } }
        /// <summary>Gets or sets whether the fit mode is applied again when the view's size changes.</summary>
        public bool AutoFit { get { return autoFit; } set { Set(ref autoFit, value, "AutoFit"); } }
        public ImGearAlignment Alignment { get; private set; }
        public ImGearAspectRatio AspectRatio { get; private set; }
        /// <summary>The part of the image shown, in image coordinates.</summary>
        public ImGearLayoutRectangle ClipRect { get; private set; }
        /// <summary>Where the image is drawn on the view, in device coordinates.</summary>
        public ImGearLayoutRectangle DeviceRect { get; private set; }
        /// <summary>The whole image, in image coordinates.</summary>
        public ImGearLayoutRectangle ImageRect { get; private set; }
    }

    public class ImGearBackground : ImGearNotifier
    {
        public ImGearBackground() { Color = new ImGearRGBQuad(128, 128, 128); }
        public ImGearRGBQuad Color { get; set; }
        public ImGearBackgroundModes Mode { get; set; }
    }

    public interface IImGearOrientation
    {
        ImGearOrientationModes Value { get; set; }
    }

    public class ImGearOrientation : ImGearNotifier, IImGearOrientation
    {
        private ImGearOrientationModes value;
        public ImGearOrientationModes Value { get { return value; } set { Set(ref this.value, value, "Value"); } }
    }

    public class ImGearChannel : ImGearNotifier
    {
    }

    public class ImGearChannels : List<ImGearChannel>, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
    }

    public class ImGearDICOMDisplaySettings
    {
        public event EventHandler DisplaySummaryLUTUpdated;
        public ImGearLUT DisplaySummaryLUT { get; set; }
    }

    public class ImGearZoomComponent
    {
        public double Value { get; set; }
        public bool Fixed { get; set; }
    }

    public class ImGearZoomInfo
    {
        public ImGearZoomInfo() : this(1.0, 1.0, false, false) { }

        public ImGearZoomInfo(double horizontal, double vertical, bool horizontalFixed, bool verticalFixed)
        {
            Horizontal = new ImGearZoomComponent { Value = horizontal, Fixed = horizontalFixed };
            Vertical = new ImGearZoomComponent { Value = vertical, Fixed = verticalFixed };
        }

        public ImGearZoomComponent Horizontal { get; private set; }
        public ImGearZoomComponent Vertical { get; private set; }
    }

    public class ImGearScrollBarInfo
    {
        public ImGearScrollBarModes Mode { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        public int Page { get; set; }
        public int Pos { get; set; }
    }

    public class ImGearScrollInfo
    {
        public ImGearScrollInfo()
        {
            Horizontal = new ImGearScrollBarInfo();
            Vertical = new ImGearScrollBarInfo();
        }

        public ImGearScrollBarInfo Horizontal { get; private set; }
        public ImGearScrollBarInfo Vertical { get; private set; }

        internal ImGearScrollBarInfo Get(ImGearScrollBarType type)
        {
            return type == ImGearScrollBarType.Horizontal ? Horizontal : Vertical;
        }
    }

    /// <summary>A view that shows a display: its client area and its scroll bars.</summary>
    public interface IImGearScrollableView
    {
        ImGearRectangle ClientRectangle { get; }
        void EnableScrollBar(ImGearScrollBarType type, bool enable);
        ImGearSize GetScrollBarDimensions(ImGearScrollBarType type);
        void GetScrollParams(ImGearScrollBarType type, ref ImGearScrollInfo info);
        bool IsScrollBarVisible(ImGearScrollBarType type);
        void SetScrollParams(ImGearScrollBarType type, ImGearScrollInfo info, bool redraw);
        void ShowScrollBar(ImGearScrollBarType type, bool show);
    }

    public abstract class ImGearDisplayScaleSettings
    {
    }

    /// <summary>The display scales the page's bitmap itself before WPF shows it.</summary>
    public class ImGearNativeDisplayScaleSettings : ImGearDisplayScaleSettings
    {
    }

    /// <summary>WPF scales the page's bitmap when it draws it.</summary>
    public class ImGearWpfDisplayScaleSettings : ImGearDisplayScaleSettings
    {
        public bool UpdateLayoutOnly { get; set; }
    }

    public class ImGearRenderSettings
    {
        public double HandleSize { get; private set; }

        public void SetHandleSize(double size)
        {
            HandleSize = size;
        }
    }
}
