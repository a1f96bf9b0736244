using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.ComponentModel;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// An image converter used to convert FrameworkElements into a RendertargetBitmap.
    /// </summary>
	public class ImGearImageConverter : IValueConverter
	{
        /// <summary>
        /// Construct a new ImGearImageConverter.
        /// </summary>
		public ImGearImageConverter()
		{

		}
        #region IValueConverter Members

        /// <summary>
        /// Convert a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
            FrameworkElement element = null;
            // In design mode, pending dispatcher work is pumped first so the element has a chance
            // to lay out before it is measured.
            if (DesignerProperties.GetIsInDesignMode(parameter as DependencyObject) == true)
            {
                DoEvents();
            }

            // The element rendered comes from the converter parameter. The bound value is not
            // read.
            element = parameter as FrameworkElement;
            // Width and Height are NaN when not set explicitly, and NaN > 0 is false. An
            // auto-sized element therefore yields null, not a bitmap.
            if (!(element.Width > 0) || !(element.Height > 0))
            {
                return null;
            }

            element.UpdateLayout();
            // Measuring against infinite space lets the element report its natural size. It is
            // then arranged at the origin at that size.
            Size size = new Size(double.PositiveInfinity, double.PositiveInfinity);
            element.Measure(size);
            element.Arrange(new Rect(element.DesiredSize));
            
            // The bitmap size comes from Width and Height, not DesiredSize. Convert.ToInt32 rounds
            // half to even, so 100.5 gives 100 and 101.5 gives 102. At 96 DPI, one pixel matches
            // one device-independent unit.
            RenderTargetBitmap bitmap = new RenderTargetBitmap(System.Convert.ToInt32(element.Width), System.Convert.ToInt32(element.Height), 96d, 96d, System.Windows.Media.PixelFormats.Pbgra32);
            bitmap.Render(element);

            return bitmap;
		}


        private void DoEvents()
        {
            // A nested frame runs until the Render-priority callback clears Continue. Queued work
            // of higher priority, and Render work queued earlier, is processed before this method
            // returns.
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Render,
            new DispatcherOperationCallback(delegate(object parameter)
            {
                frame.Continue = false;
                return null;
            }), null);

            Dispatcher.PushFrame(frame);
        }

        /// <summary>
        /// Throws a NotImplementedException.
        /// </summary>
        /// <param name="value">The value produced by the bind target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Does not return.</returns>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            throw new NotImplementedException();
        }

        #endregion
	}
}
