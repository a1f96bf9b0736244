// Stand-in for the ImageGear for .NET SDK (namespaces ImageGear.Formats and ImageGear.Formats.PDF), written from this library's callers.
// Decodes BMP, PNG, JPEG, GIF and TIFF with WPF's own BitmapDecoder (each frame a page); no PDF or XPS reading or writing.
using System;
using System.IO;
using System.Windows.Media.Imaging;
using ImageGear.Core;

namespace ImageGear.Formats
{
    public enum ImGearFormats
    {
        ImGearFFUnknown,
        BMP,
        PNG,
        JPEG,
        GIF,
        TIFF,
        MSXPS
    }

    public enum ImGearSavingFormats
    {
        PDF
    }

    public enum ImGearSavingModes
    {
        OVERWRITE
    }

    public interface IImGearFormat
    {
        ImGearFormats ID { get; }
    }

    public static class ImGearFileFormats
    {
        private class Format : IImGearFormat
        {
            public ImGearFormats ID { get; set; }
        }

        /// <summary>
        /// Only the five formats that WPF decodes are recognized here; anything else, PDF and XPS
        /// included, comes back as ImGearFFUnknown, whereas ImageGear detects PDF and many more.
        /// </summary>
        public static IImGearFormat Detect(Stream stream)
        {
            ImGearFormats id = ImGearFormats.ImGearFFUnknown;
            try
            {
                BitmapDecoder decoder = Decode(stream);
                if (decoder is BmpBitmapDecoder) id = ImGearFormats.BMP;
                else if (decoder is PngBitmapDecoder) id = ImGearFormats.PNG;
                else if (decoder is JpegBitmapDecoder) id = ImGearFormats.JPEG;
                else if (decoder is GifBitmapDecoder) id = ImGearFormats.GIF;
                else if (decoder is TiffBitmapDecoder) id = ImGearFormats.TIFF;
            }
            catch (ImGearException)
            {
            }
            return new Format { ID = id };
        }

        public static int GetPageCount(Stream stream)
        {
            return Decode(stream).Frames.Count;
        }

        public static ImGearPage LoadPage(Stream stream, int pageNumber)
        {
            BitmapDecoder decoder = Decode(stream);
            if (pageNumber < 0 || pageNumber >= decoder.Frames.Count)
                ImGearException.ThrowError(ImGearErrorCodes.IntPropCode, "Page number out of range: " + pageNumber);
            return new ImGearPage(new ImGearDIB(decoder.Frames[pageNumber]));
        }

        /// <summary>Loads <paramref name="count"/> pages from <paramref name="firstPage"/> on; -1 loads to the last page.</summary>
        public static ImGearDocument LoadDocument(Stream stream, int firstPage, int count)
        {
            BitmapDecoder decoder = Decode(stream);
            int last = count < 0 ? decoder.Frames.Count : Math.Min(decoder.Frames.Count, firstPage + count);
            ImGearDocument document = new ImGearDocument();
            for (int i = firstPage; i < last; i++)
                document.Pages.Add(new ImGearPage(new ImGearDIB(decoder.Frames[i])));
            return document;
        }

        public static void SavePage(ImGearPage page, Stream stream, int pageNumber, ImGearSavingModes mode, ImGearSavingFormats format)
        {
            // Every call throws FormatNotSupported and writes nothing to the stream, unlike
            // ImageGear, which saves the page in the requested format.
            ImGearException.ThrowError(ImGearErrorCodes.FormatNotSupported, "Saving " + format + " is not supported by this stand-in.");
        }

        private static BitmapDecoder Decode(Stream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
            try
            {
                return BitmapDecoder.Create(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
            }
            catch (Exception e) when (e is NotSupportedException || e is FileFormatException || e is ArgumentException)
            {
                ImGearException.ThrowError(ImGearErrorCodes.FormatNotSupported, e.Message);
                return null;
            }
        }
    }
}

namespace ImageGear.Formats.PDF
{
    /// <summary>PDF support: not available in this stand-in, so initializing it refuses.</summary>
    public static class ImGearPDF
    {
        public static void Initialize()
        {
            ImGearException.ThrowError(ImGearErrorCodes.GenericFormatsPlugin, "PDF is not supported by this stand-in.");
        }

        public static void Terminate()
        {
        }
    }

    public class ImGearPDFPage : ImGearPage, IDisposable
    {
        public ImGearPDFPage(ImGearDIB dib) : base(dib) { }

        public void Dispose()
        {
        }
    }
}
