using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ImageGear.Windows.Controls;

namespace Viewer
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // The image files named on the command line become the thumbnails; each page gets one.
            ImGearThumbnailMultiPageAdapter adapter = new ImGearThumbnailMultiPageAdapter();
            adapter.ItemsSource = Environment.GetCommandLineArgs().Skip(1).ToList();

            // ImGearThumbnailList.ItemsSource is get-only, so the items source is set through the property.
            thumbnails.SetValue(ItemsControl.ItemsSourceProperty, adapter);
        }
    }
}
