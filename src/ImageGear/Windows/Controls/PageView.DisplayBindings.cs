/*
 * Rewires a PageView to a newly assigned display when its display dependency property changes. The
 * static callback first raises a command requery, then continues only if the new display resolves
 * to an ImGearPageDisplay. In that case it subscribes the view to the display's events, rebuilds
 * the view's SourceBinding notifier fields and attaches two-way data bindings between the view's
 * dependency properties and the display or its AntiAliasing, ColorAntiAliasing, Layout, Resampling
 * and layout sub-objects. Each bound property follows one fixed order: release the previous
 * notifier, create and hook a new one, build a TwoWay Binding, clear the view's value and set the
 * binding. The first four and last three notifiers are built on the Display object, the rest on
 * the view itself, and UpdateIfAutomatic runs once everything is wired.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using ImageGear.Core;
using ImageGear.Display;
using PageBindings;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// Represents a scrollable page display window that can be used to view images and pages.
    /// </summary>
    /// <seealso cref="ImageGear.Windows.Controls.IImGearCommandManager"/>
    /// <seealso cref="ImageGear.Display.IImGearScrollableView"/>
    public partial class PageView : Control, IImGearCommandManager, IImGearScrollableView
    {
        #region properties
        /// <summary>
        /// Has the PropertyChangedCallback signature and reads the new display through view.Display
        /// rather than through args.NewValue. It therefore relies on that property already holding
        /// the new value when the callback runs, which is how WPF orders a dependency property
        /// change.
        /// </summary>
        private static void OnDisplayChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            // A null sender leaves nothing to rewire, so the method returns before anything else
            // runs, including the command requery below.
            if (d == null)
            {
                return;
            }
            // The cast throws InvalidCastException for any sender that is not a PageView.
            PageView view = (PageView)d;
            // Raised before either early exit, so this notification goes out even when the display
            // is being cleared or is not a page display.
            view.OnRequerySuggested(EventArgs.Empty);
            // Clearing the display returns here without releasing any notifier or binding.
            // Example: set the display to A, then to null, then to B. After the null step the view
            // is still bound to A's objects, and only the B step clears and rebinds them.
            if (args.NewValue == null)
            {
                return;
            }
            // Wiring happens only when InternalUseOnly() yields an ImGearPageDisplay. Any other
            // kind returns after the requery and likewise leaves the previous notifiers and
            // bindings untouched.
            if (!(view.Display.InternalUseOnly() is ImGearPageDisplay))
            {
                return;
            }
            // InternalUseOnly() is called a second time to get the typed reference. Every Binding
            // source below is this display or an object reached through it.
            ImGearPageDisplay display = (ImGearPageDisplay)view.Display.InternalUseOnly();

            // Event subscription for the new display happens ahead of all notifier and binding
            // replacement.
            view.SubscribeDisplayEvents();
            // Each notifier field is released with ClearValueBinding before it is overwritten,
            // because the field is the only reference this method keeps to the earlier
            // SourceBinding. The null check covers the first time a page display is assigned, when
            // no notifier exists yet.
            if (view.pageNotifier != null)
            {
                view.pageNotifier.ClearValueBinding();
            }
            // The first four notifiers are built on the Display object itself, cast to
            // DependencyObject, and each gets its own decoded name. The cast throws if Display is
            // not a DependencyObject. None of these four has a companion Binding.
            view.pageNotifier = new SourceBinding((DependencyObject)view.Display, StringDecoder.DecodeString(769315640));
            // Page value changes go to a dedicated handler rather than the shared
            // notifier_ValueChanged.
            view.pageNotifier.ValueChanged += view.notifier_PageValueChanged;
            if (view.artPageNotifier != null)
            {
                view.artPageNotifier.ClearValueBinding();
            }
            view.artPageNotifier = new SourceBinding((DependencyObject)view.Display, StringDecoder.DecodeString(769315641));
            // The ART page notifier also has a handler of its own.
            view.artPageNotifier.ValueChanged += view.notifier_ARTPageValueChanged;
            if (view.pageBufferThree != null)
            {
                view.pageBufferThree.ClearValueBinding();
            }
            view.pageBufferThree = new SourceBinding((DependencyObject)view.Display, StringDecoder.DecodeString(769315638));
            // This third display-side notifier reports through the shared notifier_ValueChanged
            // handler.
            view.pageBufferThree.ValueChanged += view.notifier_ValueChanged;
            if (view.dicomSettingsNotifier != null)
            {
                view.dicomSettingsNotifier.ClearValueBinding();
            }
            view.dicomSettingsNotifier = new SourceBinding((DependencyObject)view.Display, StringDecoder.DecodeString(769315639));
            // Only this notifier and the page, ART page and summary-LUT notifiers use a handler
            // other than notifier_ValueChanged. Every other notifier in this method shares that
            // one handler.
            view.dicomSettingsNotifier.ValueChanged += view.notifier_DicomValueChanged;
            if (view.orientationFallbackNotifier != null)
            {
                view.orientationFallbackNotifier.ClearValueBinding();
            }
            // From here until the final three, notifiers are created on the view rather than on
            // the display. Each one is paired with a two-way Binding that links one of the view's
            // dependency properties to a member of the display or one of its sub-objects.
            view.orientationFallbackNotifier = new SourceBinding(view, StringDecoder2.GetString(769315596));
            view.orientationFallbackNotifier.ValueChanged += view.notifier_ValueChanged;
            // Only Source, Path and Mode are set, so the converter, update trigger and other
            // settings keep their WPF defaults. The same shape repeats for every bound property
            // below.
            Binding orientationFallbackBinding = new Binding();
            orientationFallbackBinding.Source = display;
            orientationFallbackBinding.Path = new PropertyPath(StringDecoder2.GetString(769315597));
            // TwoWay lets a change on either the view property or the display member flow to the
            // other. When the binding is attached, the view takes the display's current value. For
            // example, a display value of V at this step becomes the view's value, and a later
            // assignment on the view is written back to the display.
            orientationFallbackBinding.Mode = BindingMode.TwoWay;

            // ClearValue drops any local value or earlier binding left on the view property, and
            // SetBinding attaches the new one. After this pair of calls, the view property
            // reflects the value held by the new display.
            view.ClearValue(OrientationFallbackProperty);
            BindingOperations.SetBinding(view, OrientationFallbackProperty, orientationFallbackBinding);
            if (view.aliasModeNotifier != null)
            {
                view.aliasModeNotifier.ClearValueBinding();
            }
            // A view-side notifier is rebuilt and hooked before its matching Binding is set, so it
            // is already in place when SetBinding pushes the display's value into the view.
            view.aliasModeNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315636));
            view.aliasModeNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding aliasModeBinding = new Binding();
            // Alias mode binds to display.AntiAliasing. Color alias mode further down binds to
            // display.ColorAntiAliasing through the same decoded path name, so the two view
            // properties follow separate objects through one member name.
            aliasModeBinding.Source = display.AntiAliasing;
            aliasModeBinding.Path = new PropertyPath(StringDecoder2.GetString(769315594));
            aliasModeBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(AliasModeProperty);
            BindingOperations.SetBinding(view, AliasModeProperty, aliasModeBinding);
            if (view.lookupTableNotifier != null)
            {
                view.lookupTableNotifier.ClearValueBinding();
            }
            view.lookupTableNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315637));
            // The lookup table notifier is the only view-side notifier routed to
            // notifier_DisplaySummaryLUTValueChanged.
            view.lookupTableNotifier.ValueChanged += view.notifier_DisplaySummaryLUTValueChanged;
            Binding lookupTableBinding = new Binding();
            // Lookup table binds straight to the display rather than to a sub-object.
            lookupTableBinding.Source = display;
            lookupTableBinding.Path = new PropertyPath(StringDecoder2.GetString(769315595));
            lookupTableBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(LookupTableProperty);
            BindingOperations.SetBinding(view, LookupTableProperty, lookupTableBinding);
            if (view.maxCachedPagesNotifier != null)
            {
                view.maxCachedPagesNotifier.ClearValueBinding();
            }
            view.maxCachedPagesNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315634));
            view.maxCachedPagesNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding maxCachedPagesBinding = new Binding();
            // Like alias mode, this binding takes display.AntiAliasing as its source, with its own
            // decoded path.
            maxCachedPagesBinding.Source = display.AntiAliasing;
            maxCachedPagesBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315635));
            maxCachedPagesBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(MaxCachedPagesProperty);
            BindingOperations.SetBinding(view, MaxCachedPagesProperty, maxCachedPagesBinding);
            if (view.colorAliasModeNotifier != null)
            {
                view.colorAliasModeNotifier.ClearValueBinding();
            }
            view.colorAliasModeNotifier = new SourceBinding(view, StringDecoder2.GetString(769315592));
            view.colorAliasModeNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding colorAliasModeBinding = new Binding();
            // Same path name as the alias mode binding above, applied to the color anti-aliasing
            // object.
            colorAliasModeBinding.Source = display.ColorAntiAliasing;
            colorAliasModeBinding.Path = new PropertyPath(StringDecoder2.GetString(769315594));
            colorAliasModeBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(ColorAliasModeProperty);
            BindingOperations.SetBinding(view, ColorAliasModeProperty, colorAliasModeBinding);
            if (view.fitModeNotifier != null)
            {
                view.fitModeNotifier.ClearValueBinding();
            }
            view.fitModeNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315632));
            view.fitModeNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding fitModeBinding = new Binding();
            // Sources from here on are objects reached through display.Layout. Each one is read
            // once at this point, so the bindings stay attached to these instances even if the
            // display later exposes different ones. Layout and its Alignment, AspectRatio,
            // ClipRect, DeviceRect and ImageRect must be non-null here. A null one throws partway,
            // leaving earlier properties rebound and later ones not.
            fitModeBinding.Source = display.Layout;
            fitModeBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315633));
            fitModeBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(FitModeProperty);
            BindingOperations.SetBinding(view, FitModeProperty, fitModeBinding);
            if (view.autoFitNotifier != null)
            {
                view.autoFitNotifier.ClearValueBinding();
            }
            view.autoFitNotifier = new SourceBinding(view, StringDecoder2.GetString(769315593));
            view.autoFitNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding autoFitBinding = new Binding();
            // Auto fit binds to the same Layout object as fit mode, through a different path.
            autoFitBinding.Source = display.Layout;
            autoFitBinding.Path = new PropertyPath(StringDecoder2.GetString(769315590));
            autoFitBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(AutoFitProperty);
            BindingOperations.SetBinding(view, AutoFitProperty, autoFitBinding);
            if (view.alignmentHModeNotifier != null)
            {
                view.alignmentHModeNotifier.ClearValueBinding();
            }
            view.alignmentHModeNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315598));
            view.alignmentHModeNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding alignmentHModeBinding = new Binding();
            // Horizontal and vertical alignment both bind to one Alignment instance, each through
            // its own path.
            alignmentHModeBinding.Source = display.Layout.Alignment;
            alignmentHModeBinding.Path = new PropertyPath(StringDecoder2.GetString(769315591));
            alignmentHModeBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(AlignmentHModeProperty);
            BindingOperations.SetBinding(view, AlignmentHModeProperty, alignmentHModeBinding);
            if (view.alignmentVModeNotifier != null)
            {
                view.alignmentVModeNotifier.ClearValueBinding();
            }
            view.alignmentVModeNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315599));
            view.alignmentVModeNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding alignmentVModeBinding = new Binding();
            alignmentVModeBinding.Source = display.Layout.Alignment;
            alignmentVModeBinding.Path = new PropertyPath(StringDecoder2.GetString(769315588));
            alignmentVModeBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(AlignmentVModeProperty);
            BindingOperations.SetBinding(view, AlignmentVModeProperty, alignmentVModeBinding);
            if (view.autoScrollNotifier != null)
            {
                view.autoScrollNotifier.ClearValueBinding();
            }
            view.autoScrollNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315596));
            view.autoScrollNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding autoScrollBinding = new Binding();
            // Auto scroll and zoom factor both take display.Layout.AspectRatio as their source,
            // each with its own path.
            autoScrollBinding.Source = display.Layout.AspectRatio;
            autoScrollBinding.Path = new PropertyPath(StringDecoder2.GetString(769315589));
            autoScrollBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(IsAutoScrollEnabledProperty);
            BindingOperations.SetBinding(view, IsAutoScrollEnabledProperty, autoScrollBinding);
            if (view.zoomFactorNotifier != null)
            {
                view.zoomFactorNotifier.ClearValueBinding();
            }
            view.zoomFactorNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315597));
            view.zoomFactorNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding zoomFactorBinding = new Binding();
            zoomFactorBinding.Source = display.Layout.AspectRatio;
            zoomFactorBinding.Path = new PropertyPath(StringDecoder2.GetString(769315586));
            zoomFactorBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(ZoomFactorProperty);
            BindingOperations.SetBinding(view, ZoomFactorProperty, zoomFactorBinding);
            if (view.currentRowNotifier != null)
            {
                view.currentRowNotifier.ClearValueBinding();
            }
            view.currentRowNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315594));
            view.currentRowNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding currentRowBinding = new Binding();
            // Four properties bind to members of display.Layout.ClipRect. The next four bind to
            // DeviceRect and the four after that to ImageRect. All three rectangle objects are
            // reached through the same four decoded path names, in the same order.
            currentRowBinding.Source = display.Layout.ClipRect;
            currentRowBinding.Path = new PropertyPath(StringDecoder2.GetString(769315587));
            currentRowBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(CurrentRowProperty);
            BindingOperations.SetBinding(view, CurrentRowProperty, currentRowBinding);
            if (view.viewportColumnNotifier != null)
            {
                view.viewportColumnNotifier.ClearValueBinding();
            }
            view.viewportColumnNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315595));
            view.viewportColumnNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding viewportColumnBinding = new Binding();
            viewportColumnBinding.Source = display.Layout.ClipRect;
            viewportColumnBinding.Path = new PropertyPath(StringDecoder2.GetString(769315584));
            viewportColumnBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(ViewportColumnProperty);
            BindingOperations.SetBinding(view, ViewportColumnProperty, viewportColumnBinding);
            if (view.rowIndexNotifier != null)
            {
                view.rowIndexNotifier.ClearValueBinding();
            }
            view.rowIndexNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315592));
            view.rowIndexNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding rowIndexBinding = new Binding();
            rowIndexBinding.Source = display.Layout.ClipRect;
            rowIndexBinding.Path = new PropertyPath(StringDecoder2.GetString(769315585));
            rowIndexBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(RowIndexProperty);
            BindingOperations.SetBinding(view, RowIndexProperty, rowIndexBinding);
            if (view.columnIndexNotifier != null)
            {
                view.columnIndexNotifier.ClearValueBinding();
            }
            view.columnIndexNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315593));
            view.columnIndexNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding columnIndexBinding = new Binding();
            columnIndexBinding.Source = display.Layout.ClipRect;
            columnIndexBinding.Path = new PropertyPath(StringDecoder2.GetString(769315614));
            columnIndexBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(ColumnIndexProperty);
            BindingOperations.SetBinding(view, ColumnIndexProperty, columnIndexBinding);
            if (view.topBoundNotifier != null)
            {
                view.topBoundNotifier.ClearValueBinding();
            }
            view.topBoundNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315590));
            view.topBoundNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding topBoundBinding = new Binding();
            // These four bounds properties bind to the DeviceRect instance read at this moment.
            topBoundBinding.Source = display.Layout.DeviceRect;
            topBoundBinding.Path = new PropertyPath(StringDecoder2.GetString(769315587));
            topBoundBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(TopBoundProperty);
            BindingOperations.SetBinding(view, TopBoundProperty, topBoundBinding);
            if (view.leftBoundNotifier != null)
            {
                view.leftBoundNotifier.ClearValueBinding();
            }
            view.leftBoundNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315591));
            view.leftBoundNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding leftBoundBinding = new Binding();
            leftBoundBinding.Source = display.Layout.DeviceRect;
            leftBoundBinding.Path = new PropertyPath(StringDecoder2.GetString(769315584));
            leftBoundBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(LeftBoundProperty);
            BindingOperations.SetBinding(view, LeftBoundProperty, leftBoundBinding);
            if (view.bottomBoundNotifier != null)
            {
                view.bottomBoundNotifier.ClearValueBinding();
            }
            view.bottomBoundNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315588));
            view.bottomBoundNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding bottomBoundBinding = new Binding();
            bottomBoundBinding.Source = display.Layout.DeviceRect;
            bottomBoundBinding.Path = new PropertyPath(StringDecoder2.GetString(769315585));
            bottomBoundBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(BottomBoundProperty);
            BindingOperations.SetBinding(view, BottomBoundProperty, bottomBoundBinding);
            if (view.rightBoundNotifier != null)
            {
                view.rightBoundNotifier.ClearValueBinding();
            }
            view.rightBoundNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315589));
            view.rightBoundNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding rightBoundBinding = new Binding();
            rightBoundBinding.Source = display.Layout.DeviceRect;
            rightBoundBinding.Path = new PropertyPath(StringDecoder2.GetString(769315614));
            rightBoundBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(RightBoundProperty);
            BindingOperations.SetBinding(view, RightBoundProperty, rightBoundBinding);
            if (view.minRowNotifier != null)
            {
                view.minRowNotifier.ClearValueBinding();
            }
            view.minRowNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315586));
            view.minRowNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding minRowBinding = new Binding();
            // The minimum and maximum row and column properties bind to the ImageRect instance
            // read at this moment.
            minRowBinding.Source = display.Layout.ImageRect;
            minRowBinding.Path = new PropertyPath(StringDecoder2.GetString(769315587));
            minRowBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(MinRowProperty);
            BindingOperations.SetBinding(view, MinRowProperty, minRowBinding);
            if (view.minColumnNotifier != null)
            {
                view.minColumnNotifier.ClearValueBinding();
            }
            view.minColumnNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315587));
            view.minColumnNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding minColumnBinding = new Binding();
            minColumnBinding.Source = display.Layout.ImageRect;
            minColumnBinding.Path = new PropertyPath(StringDecoder2.GetString(769315584));
            minColumnBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(MinColumnProperty);
            BindingOperations.SetBinding(view, MinColumnProperty, minColumnBinding);
            if (view.maxRowNotifier != null)
            {
                view.maxRowNotifier.ClearValueBinding();
            }
            view.maxRowNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315584));
            view.maxRowNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding maxRowBinding = new Binding();
            maxRowBinding.Source = display.Layout.ImageRect;
            maxRowBinding.Path = new PropertyPath(StringDecoder2.GetString(769315585));
            maxRowBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(MaxRowProperty);
            BindingOperations.SetBinding(view, MaxRowProperty, maxRowBinding);
            if (view.maxColumnNotifier != null)
            {
                view.maxColumnNotifier.ClearValueBinding();
            }
            view.maxColumnNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315585));
            view.maxColumnNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding maxColumnBinding = new Binding();
            maxColumnBinding.Source = display.Layout.ImageRect;
            maxColumnBinding.Path = new PropertyPath(StringDecoder2.GetString(769315614));
            maxColumnBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(MaxColumnProperty);
            BindingOperations.SetBinding(view, MaxColumnProperty, maxColumnBinding);
            if (view.resampleModeNotifier != null)
            {
                view.resampleModeNotifier.ClearValueBinding();
            }
            view.resampleModeNotifier = new SourceBinding(view, StringDecoder.DecodeString(769315614));
            view.resampleModeNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding resampleModeBinding = new Binding();
            // Resample mode is the only property whose source is display.Resampling.
            resampleModeBinding.Source = display.Resampling;
            resampleModeBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315615));
            resampleModeBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(ResampleModeProperty);
            BindingOperations.SetBinding(view, ResampleModeProperty, resampleModeBinding);
            if (view.clipRectangleNotifier != null)
            {
                view.clipRectangleNotifier.ClearValueBinding();
            }
            view.clipRectangleNotifier = new SourceBinding(view, StringDecoder2.GetString(769315615));
            view.clipRectangleNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding clipRectangleBinding = new Binding();
            // The remaining view-side bindings, from the clip rectangle through rotation, all take
            // the display itself as their source.
            clipRectangleBinding.Source = display;
            clipRectangleBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315612));
            clipRectangleBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(ClipRectangleProperty);
            BindingOperations.SetBinding(view, ClipRectangleProperty, clipRectangleBinding);
            if (view.selectedMarkIndexNotifier != null)
            {
                view.selectedMarkIndexNotifier.ClearValueBinding();
            }
            // The selected, hover and active mark index properties each keep their own notifier
            // and binding, so a change to any one of them reaches notifier_ValueChanged on its
            // own.
            view.selectedMarkIndexNotifier = new SourceBinding(view, StringDecoder2.GetString(769315612));
            view.selectedMarkIndexNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding selectedMarkIndexBinding = new Binding();
            selectedMarkIndexBinding.Source = display;
            selectedMarkIndexBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315613));
            selectedMarkIndexBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(SelectedMarkIndexProperty);
            BindingOperations.SetBinding(view, SelectedMarkIndexProperty, selectedMarkIndexBinding);
            if (view.hoverMarkIndexNotifier != null)
            {
                view.hoverMarkIndexNotifier.ClearValueBinding();
            }
            view.hoverMarkIndexNotifier = new SourceBinding(view, StringDecoder2.GetString(769315613));
            view.hoverMarkIndexNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding hoverMarkIndexBinding = new Binding();
            hoverMarkIndexBinding.Source = display;
            hoverMarkIndexBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315610));
            hoverMarkIndexBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(HoverMarkIndexProperty);
            BindingOperations.SetBinding(view, HoverMarkIndexProperty, hoverMarkIndexBinding);
            if (view.activeMarkIndexNotifier != null)
            {
                view.activeMarkIndexNotifier.ClearValueBinding();
            }
            view.activeMarkIndexNotifier = new SourceBinding(view, StringDecoder2.GetString(769315610));
            view.activeMarkIndexNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding activeMarkIndexBinding = new Binding();
            activeMarkIndexBinding.Source = display;
            activeMarkIndexBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315611));
            activeMarkIndexBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(ActiveMarkIndexProperty);
            BindingOperations.SetBinding(view, ActiveMarkIndexProperty, activeMarkIndexBinding);
            if (view.rotationStepNotifier != null)
            {
                view.rotationStepNotifier.ClearValueBinding();
            }
            // Rotation step, orientation, orientation mode and rotation follow the same pattern,
            // each bound to its own member on the display.
            view.rotationStepNotifier = new SourceBinding(view, StringDecoder2.GetString(769315611));
            view.rotationStepNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding rotationStepBinding = new Binding();
            rotationStepBinding.Source = display;
            rotationStepBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315608));
            rotationStepBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(RotationStepProperty);
            BindingOperations.SetBinding(view, RotationStepProperty, rotationStepBinding);
            if (view.orientationNotifier != null)
            {
                view.orientationNotifier.ClearValueBinding();
            }
            view.orientationNotifier = new SourceBinding(view, StringDecoder2.GetString(769315608));
            view.orientationNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding orientationBinding = new Binding();
            orientationBinding.Source = display;
            orientationBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315609));
            orientationBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(OrientationProperty);
            BindingOperations.SetBinding(view, OrientationProperty, orientationBinding);
            if (view.orientationModeNotifier != null)
            {
                view.orientationModeNotifier.ClearValueBinding();
            }
            view.orientationModeNotifier = new SourceBinding(view, StringDecoder2.GetString(769315609));
            view.orientationModeNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding orientationModeBinding = new Binding();
            orientationModeBinding.Source = display;
            orientationModeBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315606));
            orientationModeBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(OrientationModeProperty);
            BindingOperations.SetBinding(view, OrientationModeProperty, orientationModeBinding);
            if (view.rotationNotifier != null)
            {
                view.rotationNotifier.ClearValueBinding();
            }
            view.rotationNotifier = new SourceBinding(view, StringDecoder2.GetString(769315606));
            view.rotationNotifier.ValueChanged += view.notifier_ValueChanged;
            Binding rotationBinding = new Binding();
            rotationBinding.Source = display;
            rotationBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315607));
            rotationBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(RotationProperty);
            BindingOperations.SetBinding(view, RotationProperty, rotationBinding);
            if (view.pageBufferThirtySix != null)
            {
                view.pageBufferThirtySix.ClearValueBinding();
            }
            // The last three notifiers go back to watching the Display object, as the first four
            // do. They have no companion Binding and all report through notifier_ValueChanged.
            view.pageBufferThirtySix = new SourceBinding((DependencyObject)view.Display, StringDecoder.DecodeString(769315604));
            view.pageBufferThirtySix.ValueChanged += view.notifier_ValueChanged;
            if (view.pageBufferThirtySeven != null)
            {
                view.pageBufferThirtySeven.ClearValueBinding();
            }
            view.pageBufferThirtySeven = new SourceBinding((DependencyObject)view.Display, StringDecoder.DecodeString(769315605));
            view.pageBufferThirtySeven.ValueChanged += view.notifier_ValueChanged;
            if (view.pageBufferThirtyEight != null)
            {
                view.pageBufferThirtyEight.ClearValueBinding();
            }
            view.pageBufferThirtyEight = new SourceBinding((DependencyObject)view.Display, StringDecoder.DecodeString(769315602));
            view.pageBufferThirtyEight.ValueChanged += view.notifier_ValueChanged;
            // Reached only on the full wiring path, after every notifier and binding above is in
            // place. Neither early exit calls it.
            view.UpdateIfAutomatic();
        }

        #endregion
    }
}
