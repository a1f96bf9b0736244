/*
 * Turns a list box of ImGearPageViewTool items into a two-way selector for the MouseTool
 * dependency property. Picking an item sets MouseTool and SelectedCustomMarkController from that
 * item. Setting MouseTool from code or a binding selects the item whose tool value matches. The
 * two enums are offset by one, so OnSelectionChanged subtracts one and OnMouseToolPropertyChanged
 * adds one; items marked Custom never drive MouseTool.
 */
using System.Windows;
using System.Windows.Controls;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// Represents the ImGearPageViewToolbar object.
    /// </summary>
	public class ImGearPageViewToolbar : ListBox
    {
        #region Fields

        /// <summary>
        /// Identifies the MouseTool dependency property.
        /// </summary>
        public static readonly DependencyProperty MouseToolProperty =
            DependencyProperty.Register("MouseTool", typeof(ImGearMouseTool), typeof(ImGearPageViewToolbar),
                                        new PropertyMetadata(ImGearMouseTool.None, OnMouseToolPropertyChanged));

        /// <summary>
        /// Holds the CustomMarkController of the item last matched in either direction of the sync,
        /// and defaults to null. The class writes it itself, so a value set from outside is
        /// overwritten on the next selection.
        /// </summary>
        public static readonly DependencyProperty SelectedCustomMarkControllerProperty =
            DependencyProperty.Register("SelectedCustomMarkController",
                                        typeof(string), typeof(ImGearPageViewToolbar), new PropertyMetadata(null));

        #endregion

        #region Setup

        /// <summary>
        /// Initializes a new ImGearPageViewToolbar instance.
        /// </summary>
        public ImGearPageViewToolbar()
        {
        }

        static ImGearPageViewToolbar()
        {
            // Points the default style key at this type, so the control uses the theme style keyed
            // by ImGearPageViewToolbar rather than the ListBox one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImGearPageViewToolbar),
                                                     new FrameworkPropertyMetadata(typeof(ImGearPageViewToolbar)));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Invoked when the SelectionChanged event occurs.
        /// </summary>
        /// <param name="e">Events data contains event information.</param>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            // Only the first newly selected item counts; a pure deselection leaves MouseTool and
            // the controller unchanged.
            if (e.AddedItems.Count > 0)
            {
                ImGearPageViewTool tool = e.AddedItems[0] as ImGearPageViewTool;
                if (tool == null)
                    return;

                // Custom items return before MouseTool is touched, so the previous mouse tool
                // stays active.
                if (tool.MouseTool == ImGearPageViewToolbarMouseTool.Custom)
                    return;

                // Toolbar values sit one above ImGearMouseTool, so a tool value of 3 gives
                // ImGearMouseTool value 2. Setting MouseTool runs OnMouseToolPropertyChanged only
                // when the value actually changes.
                MouseTool = (ImGearMouseTool)(tool.MouseTool - 1);
                SelectedCustomMarkController = tool.CustomMarkController;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the MouseTool property value.
        /// </summary>
        public ImGearMouseTool MouseTool
        {
            get { return (ImGearMouseTool)GetValue(MouseToolProperty); }
            set { SetValue(MouseToolProperty, value); }
        }

        // Event handler for MouseToolProperty property.
        private static void OnMouseToolPropertyChanged(DependencyObject d,
                                                       DependencyPropertyChangedEventArgs e)
        {
            if (d == null || e.NewValue == null)
                return;

            if (e.NewValue is ImGearMouseTool)
            {
                ImGearPageViewToolbar toolbar = d as ImGearPageViewToolbar;
                foreach (ImGearPageViewTool item in toolbar.Items) 
                {
                    // This is the inverse of the shift in OnSelectionChanged: ImGearMouseTool
                    // value 2 matches items whose tool value is 3.
                    ImGearPageViewToolbarMouseTool mt = (ImGearPageViewToolbarMouseTool)((ImGearMouseTool)e.NewValue + 1);
                    if (item.MouseTool == mt)
                    {
                        // Each matching item is selected in turn, so the last match wins. Its
                        // SelectionChanged writes back the same MouseTool, which raises no further
                        // callback.
                        toolbar.SelectedItem = item;
                        toolbar.SelectedCustomMarkController = item.CustomMarkController;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the SelectedCustomMarkController property value.
        /// </summary>
        public string SelectedCustomMarkController
        {
            get { return (string)GetValue(SelectedCustomMarkControllerProperty); }
            set { SetValue(SelectedCustomMarkControllerProperty, value); }
        }

        #endregion
    }
}
