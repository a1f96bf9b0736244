/*
 * Checks two id-to-string lookups, StringDecoder.DecodeString and StringDecoder2.GetString. The
 * first test pairs an id from one table with an id from the other and requires both to give the
 * same string, since the same name has a different id in each table. The second test pins down the
 * exact names that some ids must give.
 */
using PageBindings;
using Xunit;

namespace ImageGear19.Windows.Controls.Tests
{
    public class StringDecoderTests
    {
        [Fact]
        public void PropertyWatchersDecodeToTheNamesThePropertiesRegisterUnder()
        {
            // PageView's OnDisplayChanged watches each view property by the id of its own table;
            // the static constructor registers the property under the other id.
            Assert.Equal(StringDecoder2.GetString(769315607), StringDecoder.DecodeString(769315636)); // AliasMode
            Assert.Equal(StringDecoder2.GetString(769315604), StringDecoder.DecodeString(769315634)); // MaxCachedPages
            // Which side is the expected argument makes no difference to the outcome; only the
            // failure message changes.
            Assert.Equal(StringDecoder.DecodeString(769315600), StringDecoder2.GetString(769315592)); // ColorAliasMode
            Assert.Equal(StringDecoder2.GetString(769315605), StringDecoder.DecodeString(769315632)); // FitMode
            Assert.Equal(StringDecoder2.GetString(769315602), StringDecoder.DecodeString(769315598)); // AlignmentHMode
            Assert.Equal(StringDecoder.DecodeString(769315601), StringDecoder2.GetString(769315615)); // ClipRectangle
            Assert.Equal(StringDecoder.DecodeString(769315694), StringDecoder2.GetString(769315609)); // OrientationMode
            Assert.Equal(StringDecoder.DecodeString(769315695), StringDecoder2.GetString(769315606)); // Rotation
            Assert.Equal(StringDecoder.DecodeString(769315692), StringDecoder2.GetString(769315596)); // OrientationFallback
        }

        [Fact]
        public void DisplayWatchersAndThumbnailNotifierDecodeToTheDisplaysPageProperties()
        {
            Assert.Equal("Page", StringDecoder.DecodeString(769315640));
            Assert.Equal("ARTPage", StringDecoder.DecodeString(769315641));
            // Ids are looked up per table: the same number is also passed to StringDecoder in the
            // first test.
            Assert.Equal("ARTPage", StringDecoder2.GetString(769315694));
            Assert.Equal("DICOMDisplaySettings", StringDecoder.DecodeString(769315639));
        }
    }
}
