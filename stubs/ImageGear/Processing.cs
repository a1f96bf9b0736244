// Stand-in for the ImageGear for .NET SDK (namespace ImageGear.Processing), written from this library's callers:
// resizing a page, done through WPF's own bitmap scaling.
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ImageGear.Core;

namespace ImageGear.Processing
{
    public enum ImGearInterpolationOptions { BILINEAR }

    public static class ImGearProcessing
    {
        /// <summary>Resizes the page's DIB in place to <paramref name="newWidth"/> x <paramref name="newHeight"/>; WPF's scaler smooths.</summary>
        public static void Resize(ImGearPage page, int newWidth, int newHeight, ImGearInterpolationOptions interpolation)
        {
            BitmapSource bitmap = new FormatConvertedBitmap(page.DIB.ToBitmapSource(), PixelFormats.Bgra32, null, 0);
            page.DIB = new ImGearDIB(new TransformedBitmap(bitmap, new ScaleTransform((double)newWidth / bitmap.PixelWidth, (double)newHeight / bitmap.PixelHeight)));
        }
    }
}
