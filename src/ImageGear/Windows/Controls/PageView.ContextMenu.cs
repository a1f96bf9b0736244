/*
 * Builds the page view's right-click menu and runs the mark commands launched from it.
 * OnContextMenuOpening suppresses the declared ContextMenu and builds a fresh menu in its place.
 * It hit-tests a small cross of points around the mouse against the annotation page; on a hit,
 * AddMarkMenuItems wraps the mark in a type-specific helper held in activeAnnotation and fills the
 * menu with that type's items. Otherwise it clones the page items. The set-mark commands act
 * through activeAnnotation, so they change a mark only between opening a menu on it and the
 * deferred cleanup after that menu closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ImageGear.ART;
using ImageGear.Core;
using ImageGear.Display;
using ImageGear.Presentation;

namespace ImageGear.Windows.Controls {
	/// <summary>
	/// View the <see cref="ImGearPresentationPageDisplay"/> object.
	/// </summary>
    public partial class PageView : Control, IImGearCommandManager, IImGearScrollableView {
        #region Public methods
        /// <summary>
        /// ParseIntParameter turns the parameter into an index, and a negative result ends the call
        /// with no change. A non-negative index is applied only when AnnotationsAreAvailable
        /// returns true.
        /// </summary>
        private void ExecuteSetMarkEndLength(object parameter) {
            int index = ParseIntParameter(parameter);
            if (index < 0)
                return;
            if (AnnotationsAreAvailable())
                ApplyMarkEndLength(index);
        }

        /// <summary>
        /// activeAnnotation is set by AddMarkMenuItems and cleared when the menu closes. While it
        /// is null, the call is a no-op.
        /// </summary>
        private void ApplyMarkEndLength(int index) {
            if (activeAnnotation != null)
                activeAnnotation.SetEndLength(index);
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Enabled whenever the display has an annotation page. It ignores the parameter and
        /// whether a mark is active, so an enabled command can still change nothing.
        /// </summary>
        private bool CanExecuteSetMarkEndLength(object parameter) {
            if (Display == null || Display.ARTPage == null)
                return false;

            return true;
        }

        /// <summary>
        /// Gets the command associated with this display that sets the end length of a mark.
        /// </summary>
        public ICommand SetMarkEndLengthCommand {
            get {                
                // Created lazily on first access; every later get returns the same command
                // instance.
                if (this.endLengthCommand == null)
                    this.endLengthCommand = new ImGearDelegateCommand(new Action<Object>(ExecuteSetMarkEndLength), new ImGearFunc<Object, bool>(CanExecuteSetMarkEndLength), this);
                return endLengthCommand;
            }
        }

        /// <summary>
        /// Only a boxed Boolean is accepted and any other parameter is ignored. A menu item set up
        /// with BindCheckedToCommandParameter passes its IsChecked value, which arrives here as
        /// that Boolean.
        /// </summary>
        private void ExecuteSetMarkTextBorderShading(object parameter) {
            if (parameter is Boolean)
                if (AnnotationsAreAvailable())
                    ApplyMarkTextBorderShading((Boolean)parameter);
        }

        private void ApplyMarkTextBorderShading(bool shading) {
            if (activeAnnotation != null)
                activeAnnotation.SetTextBorderShading(shading);
        }

        /// <summary>
        /// Same rule as the end-length command: it depends only on Display and its ARTPage.
        /// </summary>
        private bool CanExecuteSetMarkTextBorderShading(object parameter) {
            if (Display == null || Display.ARTPage == null)
                return false;

            return true;
        }

        /// <summary>
        /// Gets the command associated with this display that sets the border shading of a text mark.
        /// </summary>
        public ICommand SetMarkTextBorderShadingCommand {
            get {
                if (this.textBorderShadingCommand == null)
                    this.textBorderShadingCommand = new ImGearDelegateCommand(new Action<Object>
                        (ExecuteSetMarkTextBorderShading), new ImGearFunc<Object, bool>(CanExecuteSetMarkTextBorderShading), this);
                return textBorderShadingCommand;
            }
        }

        /// <summary>
        /// Only a boxed ImGearARTPinAlignment value is applied; parameters of any other type are
        /// ignored.
        /// </summary>
        private void ExecuteSetMarkPinAlignment(object parameter) {
			if(parameter is ImGearARTPinAlignment)
	            if (AnnotationsAreAvailable())
	                ApplyMarkPinAlignment((ImGearARTPinAlignment)parameter);
        }

        private void ApplyMarkPinAlignment(ImGearARTPinAlignment pinAlignment) {
            if (activeAnnotation != null)
                activeAnnotation.SetPinAlignment(pinAlignment);
        }

        private bool CanExecuteSetMarkPinAlignment(object parameter) {
            if (Display == null || Display.ARTPage == null)
                return false;
			return true;
        }

        /// <summary>
        /// Gets the command associated with this display that sets pin alignment to mark.
        /// </summary>
        public ICommand SetMarkPinAlignmentCommand {
            get {
                if (this.pinAlignmentCommand == null)
                    this.pinAlignmentCommand = new ImGearDelegateCommand(new Action<Object>(ExecuteSetMarkPinAlignment), new ImGearFunc<Object, bool>(CanExecuteSetMarkPinAlignment), this);
                return pinAlignmentCommand;
            }
        }

        /// <summary>
        /// Adds items to contextMenu, the fresh menu built in OnContextMenuOpening, not to the
        /// declared ContextMenu. A null mark returns before any item is added.
        /// </summary>
        private void AddMarkMenuItems(ImGearARTPage artPage, ImGearARTMark mark) {
            if (mark == null)
                return;
            // This method is only called from the ImGearPageViewContextMenu branch of
            // OnContextMenuOpening, so this cast holds there.
            ImGearPageViewContextMenu menu = (ImGearPageViewContextMenu)this.ContextMenu;
            // Each listed mark type gets a helper built from the mark cast to its concrete type,
            // and that type's item list passes through the helper's PrepareContextMenuItem. Point
            // marks use the generic helper.
            switch (mark.Type) {
                case ImGearARTMarkType.ImGearARTMarkCurve:
                    activeAnnotation = new CurveAnnotation(artContext, (ImGearARTCurve)mark);
                    for (int i = 0; i < menu.AnnotationItems.Curve.Count; i++)
                        contextMenu.Items.Add(activeAnnotation.PrepareContextMenuItem(menu.AnnotationItems.Curve[i]));
                    break;
                case ImGearARTMarkType.ImGearARTMarkPolyline:
                    activeAnnotation = new PolylineAnnotation(artContext, (ImGearARTPolyline)mark);
                    for (int i = 0; i < menu.AnnotationItems.Polyline.Count; i++)
                        contextMenu.Items.Add(activeAnnotation.PrepareContextMenuItem(menu.AnnotationItems.Polyline[i]));
                    break;
                case ImGearARTMarkType.ImGearARTMarkRuler:
                    activeAnnotation = new RulerAnnotation(artContext, (ImGearARTRuler)mark);
                    for (int i = 0; i < menu.AnnotationItems.Ruler.Count; i++)
                        contextMenu.Items.Add(activeAnnotation.PrepareContextMenuItem(menu.AnnotationItems.Ruler[i]));
                    break;
                case ImGearARTMarkType.ImGearARTMarkEllipse:
                    activeAnnotation = new EllipseAnnotation(artContext, (ImGearARTEllipse)mark);
                    for (int i = 0; i < menu.AnnotationItems.Ellipse.Count; i++)
                        contextMenu.Items.Add(activeAnnotation.PrepareContextMenuItem(menu.AnnotationItems.Ellipse[i]));
                    break;
                case ImGearARTMarkType.ImGearARTMarkRectangle:
                    activeAnnotation = new RectangleAnnotation(artContext, (ImGearARTRectangle)mark);
                    for (int i = 0; i < menu.AnnotationItems.Rectangle.Count; i++)
                        contextMenu.Items.Add(activeAnnotation.PrepareContextMenuItem(menu.AnnotationItems.Rectangle[i]));
                    break;
                case ImGearARTMarkType.ImGearARTMarkPolygon:
                    activeAnnotation = new PolygonAnnotation(artContext, (ImGearARTPolygon)mark);
                    for (int i = 0; i < menu.AnnotationItems.Polygon.Count; i++)
                        contextMenu.Items.Add(activeAnnotation.PrepareContextMenuItem(menu.AnnotationItems.Polygon[i]));
                    break;
                case ImGearARTMarkType.ImGearARTMarkLine:
                    activeAnnotation = new LineAnnotation(artContext, (ImGearARTLine)mark);
                    for (int i = 0; i < menu.AnnotationItems.Line.Count; i++)
                        contextMenu.Items.Add(activeAnnotation.PrepareContextMenuItem(menu.AnnotationItems.Line[i]));
                    break;
                case ImGearARTMarkType.ImGearARTMarkText:
                    activeAnnotation = new TextAnnotation(artContext, (ImGearARTText)mark);
                    for (int i = 0; i < menu.AnnotationItems.Text.Count; i++)
                        contextMenu.Items.Add(activeAnnotation.PrepareContextMenuItem(menu.AnnotationItems.Text[i]));
                    break;
                case ImGearARTMarkType.ImGearARTMarkPoint:
                    activeAnnotation = new GenericAnnotationMenu(artContext, mark);
                    for (int i = 0; i < menu.AnnotationItems.Point.Count; i++)
                        contextMenu.Items.Add(activeAnnotation.PrepareContextMenuItem(menu.AnnotationItems.Point[i]));
                    break;
                case ImGearARTMarkType.ImGearARTMarkImage:
                    activeAnnotation = new ImageAnnotation(artContext, (ImGearARTImage)mark);
                    for (int i = 0; i < menu.AnnotationItems.Image.Count; i++)
                        contextMenu.Items.Add(activeAnnotation.PrepareContextMenuItem(menu.AnnotationItems.Image[i]));
                    break;
                case ImGearARTMarkType.ImGearARTMarkPolyRuler:
                    activeAnnotation = new PolyRulerAnnotation(artContext, (ImGearARTPolyRuler)mark);
                    for (int i = 0; i < menu.AnnotationItems.PolyRuler.Count; i++)
                        contextMenu.Items.Add(activeAnnotation.PrepareContextMenuItem(menu.AnnotationItems.PolyRuler[i]));
                    break;
                case ImGearARTMarkType.ImGearARTMarkProtractor:
                    activeAnnotation = new ProtractorAnnotation(artContext, (ImGearARTProtractor)mark);
                    for (int i = 0; i < menu.AnnotationItems.Protractor.Count; i++)
                        contextMenu.Items.Add(activeAnnotation.PrepareContextMenuItem(menu.AnnotationItems.Protractor[i]));
                    break;
                // Custom marks find their items by the runtime type name of the mark in the Custom
                // dictionary. A null dictionary or a missing name adds no type-specific items.
                case ImGearARTMarkType.ImGearARTMarkCustom:
                    activeAnnotation = new GenericAnnotationMenu(artContext, mark);
                    if (menu.AnnotationItems.Custom != null && menu.AnnotationItems.Custom.ContainsKey(mark.GetType().Name))
                    {
                        ImGearCustomMarkMenuItemCollection items = null;
                        if (menu.AnnotationItems.Custom.TryGetValue(mark.GetType().Name, out items))
                            for (int i = 0; i < items.Count; i++)
                                contextMenu.Items.Add(activeAnnotation.PrepareContextMenuItem(items[i]));
                    }
                    break;
            }
            // If no case assigned a helper, a mark-less generic helper prepares the common items
            // instead.
            if (activeAnnotation == null)
                activeAnnotation = new GenericAnnotationMenu(artContext);
            // Common items always follow the type-specific ones, whatever the mark type.
            for (int i = 0; i < menu.AnnotationItems.Common.Count; i++)
                contextMenu.Items.Add(activeAnnotation.PrepareContextMenuItem(menu.AnnotationItems.Common[i]));
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Returns the <see cref="ImGearARTMark"/> object for which the context menu is opened.
        /// </summary>
        public ImGearARTMark ContextMenuMark {
            // Null when no menu has been opened on a mark, or after a close has cleared
            // activeAnnotation.
            get {
                if (activeAnnotation != null)
                    return activeAnnotation.GetMark();

                return null;
            }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// When overridden in a derived class, is invoked when the <see cref="E:System.Windows.FrameworkElement.ContextMenuOpening"/> event occurs within this element.
        /// </summary>
        /// <param name="e">Information about the routed event.</param>
        protected override void OnContextMenuOpening(ContextMenuEventArgs e) {
            // Events that are already handled, or a view with no declared menu, get the default
            // WPF behavior.
            if (e.Handled || ContextMenu == null) {
                base.OnContextMenuOpening(e);
                return;
            }

            // Marking the event handled stops WPF from opening the declared ContextMenu. The view
            // shows its own freshly built menu instead.
            e.Handled = true;
	        contextMenu = new ContextMenu();
            contextMenu.Closed += ContextMenu_Closed;
	        // The fresh menu shares the declared menu's DataContext, set to this view, so bindings
	        // in the cloned items resolve against the PageView.
	        ContextMenu.DataContext = this;
            contextMenu.DataContext = ContextMenu.DataContext;
            Point mousePosition = Mouse.GetPosition(this);
            // With no Display the event stays handled and the new menu is never opened, so no menu
            // appears.
            if (Display == null)
                return;

            // -1 means no mark was hit, and it stays -1 when there is no annotation page.
            int index = -1;
            if (ContextMenu is ImGearPageViewContextMenu) {
                ImGearPageViewContextMenu menu = (ImGearPageViewContextMenu)ContextMenu;
                // Without an annotation page there is nothing to hit-test, so only the page items
                // are cloned.
                if (Display.ARTPage == null) {
                    if (menu.PageItems != null)
                        for (int i = 0; i < menu.PageItems.Count; i++) {
                            Object obj = menu.PageItems[i];
                            contextMenu.Items.Add(CloneMenuTree(obj));
                        }
                }
                else {
	                ImGearARTPage page = (ImGearARTPage)Display.ARTPage;
                    // Nine probes: the mouse point, then points 1 and 2 units away on each side
                    // along both axes. At (100,50) they are (100,50), (99,50), (101,50), (98,50),
                    // (102,50), (100,49), (100,51), (100,48) and (100,52), so a mark up to 2 units
                    // off along one axis can still be found.
                    ImGearDoublePoint[] deviceArea = new ImGearDoublePoint[] { new ImGearDoublePoint(mousePosition.X, mousePosition.Y), //center
                                                                                new ImGearDoublePoint(mousePosition.X - 1, mousePosition.Y), new ImGearDoublePoint(mousePosition.X + 1, mousePosition.Y), //right and left points
                                                                                new ImGearDoublePoint(mousePosition.X - 2, mousePosition.Y), new ImGearDoublePoint(mousePosition.X + 2, mousePosition.Y), //right left 2nd points
                                                                                new ImGearDoublePoint(mousePosition.X, mousePosition.Y - 1), new ImGearDoublePoint(mousePosition.X, mousePosition.Y + 1), //top and bottom
                                                                                new ImGearDoublePoint(mousePosition.X, mousePosition.Y - 2), new ImGearDoublePoint(mousePosition.X, mousePosition.Y + 2) }; //bottom and top 2nd points

                    // The first probe that returns an index of zero or more wins, and the center
                    // point is tried first.
                    foreach (ImGearDoublePoint area in deviceArea) {
                        index = Display.HitTestCanvas(area, this, Canvas, 0, 0);
                        if (index >= 0)
                            break;
                    }
                    // A hit with annotations unavailable falls back to the page items, just like a
                    // miss.
                    if (index != -1 && AnnotationsAreAvailable())
                        AddMarkMenuItems(page, page.MarkGet(index));
                    else if (menu.PageItems != null)
                        for (int i = 0; i < menu.PageItems.Count; i++) {
                            Object obj = menu.PageItems[i];
                            contextMenu.Items.Add(CloneMenuTree(obj));
                        }
                }
            }

            // The declared menu's own items are cloned and appended last in every case that
            // reaches here, including when the declared menu is not an ImGearPageViewContextMenu.
            // Cloning leaves the originals in place, since a WPF element can have only one logical
            // parent.
            if (ContextMenu.Items != null)
                for (int i = 0; i < ContextMenu.Items.Count; i++)
                    contextMenu.Items.Add(CloneMenuTree(ContextMenu.Items[i]));

            // Opening the menu here is needed because the event was marked handled, so WPF will
            // not open anything itself.
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Releases the context menu and its mark when the <see cref="E:System.Windows.FrameworkElement.ContextMenuClosing"/> event occurs within this element.
        /// </summary>
        /// <param name="e">Information about the routed event.</param>
        protected override void OnContextMenuClosing(ContextMenuEventArgs e) {
			// Clears the mark state for menus that do raise ContextMenuClosing.
			activeAnnotation = null;
            contextMenu = null;
            base.OnContextMenuClosing(e);
        }

        /// <summary>
        /// The menu this view opens itself raises no ContextMenuClosing: releases it and its mark once it has closed,
        /// after the clicked item's command has run (a menu item runs it after its menu closes, at Render priority).
        /// </summary>
        private void ContextMenu_Closed(object sender, RoutedEventArgs e) {
            // Background runs below Render priority, so this cleanup runs after the clicked item's
            // command, which still needs activeAnnotation.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => {
                // The sender check keeps a newer menu, opened before this callback ran, from
                // losing its own mark state.
                if (contextMenu == sender) {
                    activeAnnotation = null;
                    contextMenu = null;
                }
            }));
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Sets isFocused and then raises requery, so bound commands re-evaluate their CanExecute.
        /// </summary>
        internal void InvalidateCommands() {
            isFocused = true;
            OnRequerySuggested(EventArgs.Empty);
        }

        /// <summary>
        /// Binds the item's CommandParameter two-way to its own IsChecked, so the command receives
        /// the check state as a bool. ExecuteSetMarkTextBorderShading accepts exactly that value.
        /// </summary>
        internal void BindCheckedToCommandParameter(ref MenuItem menuitem) {
            System.Windows.Data.Binding IsCheckedBinding = new System.Windows.Data.Binding();
            IsCheckedBinding.RelativeSource = new System.Windows.Data.RelativeSource(System.Windows.Data.RelativeSourceMode.Self);
            IsCheckedBinding.Path = new PropertyPath(System.Windows.Controls.MenuItem.IsCheckedProperty);
            IsCheckedBinding.Mode = System.Windows.Data.BindingMode.TwoWay;
            menuitem.SetBinding(System.Windows.Controls.MenuItem.CommandParameterProperty, IsCheckedBinding);
        }
        #endregion

    }
}
