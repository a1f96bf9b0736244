/*
 * Checks ScrollBarIncrement.ResolveIncrement: an Absolute increment returns its value unchanged,
 * and a Relative one is that fraction of the length passed in, so 0.1 of 500 gives 50, compared to
 * 9 decimal places.
 */
using ImageGear.Windows.Controls;
using Xunit;

namespace ImageGear19.Windows.Controls.Tests
{
    public class ScrollBarIncrementTests
    {
        [Fact]
        public void AbsoluteReturnsValue()
        {
            var increment = new ScrollBarIncrement(16, ScrollBarIncrementType.Absolute);

            Assert.Equal(16, increment.ResolveIncrement(500));
        }

        [Fact]
        public void RelativeScalesByLength()
        {
            var increment = new ScrollBarIncrement(0.1, ScrollBarIncrementType.Relative);

            Assert.Equal(50, increment.ResolveIncrement(500), 9);
        }
    }
}
