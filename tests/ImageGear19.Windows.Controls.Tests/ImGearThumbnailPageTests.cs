/*
 * Checks equality of ImGearThumbnailPage. Two instances with the same source and page number are
 * equal under Equals, ==, != and GetHashCode even when their third constructor argument differs,
 * and a different page number makes them unequal. Comparing with null on either side of == and !=
 * gives the expected answer without throwing.
 */
using ImageGear.Windows.Controls;
using Xunit;

namespace ImageGear19.Windows.Controls.Tests
{
    public class ImGearThumbnailPageTests
    {
        /// <summary>
        /// Every instance within a test shares this one source reference.
        /// </summary>
        private readonly object source = new object();

        [Fact]
        public void SameSourceAndPageAreEqual()
        {
            var a = new ImGearThumbnailPage(source, 2, "first");
            var b = new ImGearThumbnailPage(source, 2, "second");

            Assert.True(a.Equals(b));
            Assert.True(a.Equals((object)b));
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            Assert.True(a == b);
            Assert.False(a != b);
        }

        [Fact]
        public void OtherPageNumberIsNotEqual()
        {
            var a = new ImGearThumbnailPage(source, 1);
            var b = new ImGearThumbnailPage(source, 2);

            Assert.False(a.Equals(b));
            Assert.False(a == b);
            Assert.True(a != b);
        }

        [Fact]
        public void NullHandling()
        {
            var a = new ImGearThumbnailPage(source, 1);
            ImGearThumbnailPage none = null;

            Assert.False(a == null);
            Assert.False(null == a);
            Assert.True(a != null);
            Assert.True(null != a);
            Assert.True(none == null);
            Assert.False(none != null);
            Assert.False(a.Equals(null));
        }
    }
}
