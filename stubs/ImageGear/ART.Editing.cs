// Stand-in for the ImageGear for .NET SDK (namespace ImageGear.ART), written from this library's callers.
// The mark properties that the mark commands and the mark's context menu edit; a mark type without one is left alone.
using ImageGear.Display;

namespace ImageGear.ART
{
    public partial class ImGearARTLine
    {
        public ImGearARTLineHeadType StartHeadType { get; set; }
        public ImGearARTLineHeadType EndHeadType { get; set; }
        public int StartHeadLength { get; set; }
        public int EndHeadLength { get; set; }
    }

    public partial class ImGearARTPolyline
    {
        public ImGearARTLineHeadType StartHeadType { get; set; }
        public ImGearARTLineHeadType EndHeadType { get; set; }
        public int StartHeadLength { get; set; }
        public int EndHeadLength { get; set; }
    }

    public partial class ImGearARTRuler
    {
        /// <summary>Gets or sets the number of decimal places of the measurement.</summary>
        public int Precision { get; set; }
    }

    public partial class ImGearARTPolyRuler
    {
        /// <summary>Gets or sets the number of decimal places of the measurement.</summary>
        public int Precision { get; set; }
    }

    public partial class ImGearARTProtractor
    {
        /// <summary>Gets or sets the number of decimal places of the measurement.</summary>
        public int Precision { get; set; }
    }

    public partial class ImGearARTImage
    {
        public ImGearOrientationModes Orientation { get; set; }
        public ImGearFitModes FitMode { get; set; }
    }

    public partial class ImGearARTText
    {
        public bool BorderShading { get; set; }
        public ImGearARTPinAlignment PinAlignment { get; set; }
    }
}
