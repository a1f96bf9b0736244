using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// Default ImGearPageViewer context menu.
    /// </summary>
    public class ImGearPageViewContextMenu : ContextMenu
    {
        /// <summary>
        /// The PageItems dependency property.
        /// </summary>
        public static readonly DependencyProperty PageItemsProperty =
            DependencyProperty.Register("PageItems", typeof(ObservableCollection<object>), typeof(ImGearPageViewContextMenu), null);

        /// <summary>
        /// The AnnotationItems dependency property.
        /// </summary>
        public static readonly DependencyProperty AnnotationItemsProperty =
            DependencyProperty.Register("AnnotationItems", typeof(ImGearAnnotationItems), typeof(ImGearPageViewContextMenu), null);

        /// <summary>
        /// The collections are created per instance, not registered as metadata defaults, so
        /// separate menus never share one collection. A metadata default here would be a single
        /// collection shared by all instances.
        /// </summary>
        public ImGearPageViewContextMenu()
            : base()
        {
            PageItems = new ObservableCollection<object>();
            AnnotationItems = new ImGearAnnotationItems();
        }

        /// <summary>
        /// Gets the collection of page related menu items.
        /// </summary>
        public ObservableCollection<object> PageItems
        {
            // The setter is public, so a caller can replace the collection or set it to null.
            get { return (ObservableCollection<object>)GetValue(PageItemsProperty); }
            set { SetValue(PageItemsProperty, value); }
        }

        /// <summary>
        /// Gets the collection of annotation related menu items.
        /// </summary>
        public ImGearAnnotationItems AnnotationItems
        {
            get { return (ImGearAnnotationItems)GetValue(AnnotationItemsProperty); }
            set { SetValue(AnnotationItemsProperty, value); }
        }
    }
}
