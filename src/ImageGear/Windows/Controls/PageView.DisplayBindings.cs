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
        private static void OnDisplayChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            if (d == null)
            {
                return;
            }
            PageView view = (PageView)d;
            view.OnRequerySuggested(EventArgs.Empty);
            if (args.NewValue == null)
            {
                return;
            }
            if (!(view.Display.InternalUseOnly() is ImGearPageDisplay))
            {
                return;
            }
            ImGearPageDisplay display = (ImGearPageDisplay)view.Display.InternalUseOnly();

            view.SubscribeDisplayEvents();
            if (view.pageBufferOne != null)
            {
                view.pageBufferOne.ClearValueBinding();
            }
            view.pageBufferOne = new SourceBinding((DependencyObject)view.Display, StringDecoder.DecodeString(769315640));
            view.pageBufferOne.ValueChanged += view.notifier_PageValueChanged;
            if (view.pageBufferTwo != null)
            {
                view.pageBufferTwo.ClearValueBinding();
            }
            view.pageBufferTwo = new SourceBinding((DependencyObject)view.Display, StringDecoder.DecodeString(769315641));
            view.pageBufferTwo.ValueChanged += view.notifier_ARTPageValueChanged;
            if (view.pageBufferThree != null)
            {
                view.pageBufferThree.ClearValueBinding();
            }
            view.pageBufferThree = new SourceBinding((DependencyObject)view.Display, StringDecoder.DecodeString(769315638));
            view.pageBufferThree.ValueChanged += view.notifier_ValueChanged;
            if (view.pageBufferFour != null)
            {
                view.pageBufferFour.ClearValueBinding();
            }
            view.pageBufferFour = new SourceBinding((DependencyObject)view.Display, StringDecoder.DecodeString(769315639));
            view.pageBufferFour.ValueChanged += view.notifier_DicomValueChanged;
            if (view.pageBufferFive != null)
            {
                view.pageBufferFive.ClearValueBinding();
            }
            view.pageBufferFive = new SourceBinding(view, StringDecoder2.GetString(769315596));
            view.pageBufferFive.ValueChanged += view.notifier_ValueChanged;
            Binding orientationFallbackBinding = new Binding();
            orientationFallbackBinding.Source = display;
            orientationFallbackBinding.Path = new PropertyPath(StringDecoder2.GetString(769315597));
            orientationFallbackBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(OrientationFallbackProperty);
            BindingOperations.SetBinding(view, OrientationFallbackProperty, orientationFallbackBinding);
            if (view.pageBufferSix != null)
            {
                view.pageBufferSix.ClearValueBinding();
            }
            view.pageBufferSix = new SourceBinding(view, StringDecoder.DecodeString(769315636));
            view.pageBufferSix.ValueChanged += view.notifier_ValueChanged;
            Binding aliasModeBinding = new Binding();
            aliasModeBinding.Source = display.AntiAliasing;
            aliasModeBinding.Path = new PropertyPath(StringDecoder2.GetString(769315594));
            aliasModeBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(AliasModeProperty);
            BindingOperations.SetBinding(view, AliasModeProperty, aliasModeBinding);
            if (view.pageBufferThirtyNine != null)
            {
                view.pageBufferThirtyNine.ClearValueBinding();
            }
            view.pageBufferThirtyNine = new SourceBinding(view, StringDecoder.DecodeString(769315637));
            view.pageBufferThirtyNine.ValueChanged += view.notifier_DisplaySummaryLUTValueChanged;
            Binding lookupTableBinding = new Binding();
            lookupTableBinding.Source = display;
            lookupTableBinding.Path = new PropertyPath(StringDecoder2.GetString(769315595));
            lookupTableBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(LookupTableProperty);
            BindingOperations.SetBinding(view, LookupTableProperty, lookupTableBinding);
            if (view.pageBufferSeven != null)
            {
                view.pageBufferSeven.ClearValueBinding();
            }
            view.pageBufferSeven = new SourceBinding(view, StringDecoder.DecodeString(769315634));
            view.pageBufferSeven.ValueChanged += view.notifier_ValueChanged;
            Binding maxCachedPagesBinding = new Binding();
            maxCachedPagesBinding.Source = display.AntiAliasing;
            maxCachedPagesBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315635));
            maxCachedPagesBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(MaxCachedPagesProperty);
            BindingOperations.SetBinding(view, MaxCachedPagesProperty, maxCachedPagesBinding);
            if (view.pageBufferEight != null)
            {
                view.pageBufferEight.ClearValueBinding();
            }
            view.pageBufferEight = new SourceBinding(view, StringDecoder2.GetString(769315592));
            view.pageBufferEight.ValueChanged += view.notifier_ValueChanged;
            Binding colorAliasModeBinding = new Binding();
            colorAliasModeBinding.Source = display.ColorAntiAliasing;
            colorAliasModeBinding.Path = new PropertyPath(StringDecoder2.GetString(769315594));
            colorAliasModeBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(ColorAliasModeProperty);
            BindingOperations.SetBinding(view, ColorAliasModeProperty, colorAliasModeBinding);
            if (view.pageBufferNine != null)
            {
                view.pageBufferNine.ClearValueBinding();
            }
            view.pageBufferNine = new SourceBinding(view, StringDecoder.DecodeString(769315632));
            view.pageBufferNine.ValueChanged += view.notifier_ValueChanged;
            Binding fitModeBinding = new Binding();
            fitModeBinding.Source = display.Layout;
            fitModeBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315633));
            fitModeBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(FitModeProperty);
            BindingOperations.SetBinding(view, FitModeProperty, fitModeBinding);
            if (view.pageBufferTen != null)
            {
                view.pageBufferTen.ClearValueBinding();
            }
            view.pageBufferTen = new SourceBinding(view, StringDecoder2.GetString(769315593));
            view.pageBufferTen.ValueChanged += view.notifier_ValueChanged;
            Binding autoFitBinding = new Binding();
            autoFitBinding.Source = display.Layout;
            autoFitBinding.Path = new PropertyPath(StringDecoder2.GetString(769315590));
            autoFitBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(AutoFitProperty);
            BindingOperations.SetBinding(view, AutoFitProperty, autoFitBinding);
            if (view.pageBufferEleven != null)
            {
                view.pageBufferEleven.ClearValueBinding();
            }
            view.pageBufferEleven = new SourceBinding(view, StringDecoder.DecodeString(769315598));
            view.pageBufferEleven.ValueChanged += view.notifier_ValueChanged;
            Binding alignmentHModeBinding = new Binding();
            alignmentHModeBinding.Source = display.Layout.Alignment;
            alignmentHModeBinding.Path = new PropertyPath(StringDecoder2.GetString(769315591));
            alignmentHModeBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(AlignmentHModeProperty);
            BindingOperations.SetBinding(view, AlignmentHModeProperty, alignmentHModeBinding);
            if (view.pageBufferTwelve != null)
            {
                view.pageBufferTwelve.ClearValueBinding();
            }
            view.pageBufferTwelve = new SourceBinding(view, StringDecoder.DecodeString(769315599));
            view.pageBufferTwelve.ValueChanged += view.notifier_ValueChanged;
            Binding alignmentVModeBinding = new Binding();
            alignmentVModeBinding.Source = display.Layout.Alignment;
            alignmentVModeBinding.Path = new PropertyPath(StringDecoder2.GetString(769315588));
            alignmentVModeBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(AlignmentVModeProperty);
            BindingOperations.SetBinding(view, AlignmentVModeProperty, alignmentVModeBinding);
            if (view.pageBufferThirteen != null)
            {
                view.pageBufferThirteen.ClearValueBinding();
            }
            view.pageBufferThirteen = new SourceBinding(view, StringDecoder.DecodeString(769315596));
            view.pageBufferThirteen.ValueChanged += view.notifier_ValueChanged;
            Binding autoScrollBinding = new Binding();
            autoScrollBinding.Source = display.Layout.AspectRatio;
            autoScrollBinding.Path = new PropertyPath(StringDecoder2.GetString(769315589));
            autoScrollBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(IsAutoScrollEnabledProperty);
            BindingOperations.SetBinding(view, IsAutoScrollEnabledProperty, autoScrollBinding);
            if (view.pageBufferFourteen != null)
            {
                view.pageBufferFourteen.ClearValueBinding();
            }
            view.pageBufferFourteen = new SourceBinding(view, StringDecoder.DecodeString(769315597));
            view.pageBufferFourteen.ValueChanged += view.notifier_ValueChanged;
            Binding zoomFactorBinding = new Binding();
            zoomFactorBinding.Source = display.Layout.AspectRatio;
            zoomFactorBinding.Path = new PropertyPath(StringDecoder2.GetString(769315586));
            zoomFactorBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(ZoomFactorProperty);
            BindingOperations.SetBinding(view, ZoomFactorProperty, zoomFactorBinding);
            if (view.pageBufferFifteen != null)
            {
                view.pageBufferFifteen.ClearValueBinding();
            }
            view.pageBufferFifteen = new SourceBinding(view, StringDecoder.DecodeString(769315594));
            view.pageBufferFifteen.ValueChanged += view.notifier_ValueChanged;
            Binding currentRowBinding = new Binding();
            currentRowBinding.Source = display.Layout.ClipRect;
            currentRowBinding.Path = new PropertyPath(StringDecoder2.GetString(769315587));
            currentRowBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(CurrentRowProperty);
            BindingOperations.SetBinding(view, CurrentRowProperty, currentRowBinding);
            if (view.pageBufferSixteen != null)
            {
                view.pageBufferSixteen.ClearValueBinding();
            }
            view.pageBufferSixteen = new SourceBinding(view, StringDecoder.DecodeString(769315595));
            view.pageBufferSixteen.ValueChanged += view.notifier_ValueChanged;
            Binding viewportColumnBinding = new Binding();
            viewportColumnBinding.Source = display.Layout.ClipRect;
            viewportColumnBinding.Path = new PropertyPath(StringDecoder2.GetString(769315584));
            viewportColumnBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(ViewportColumnProperty);
            BindingOperations.SetBinding(view, ViewportColumnProperty, viewportColumnBinding);
            if (view.pageBufferSeventeen != null)
            {
                view.pageBufferSeventeen.ClearValueBinding();
            }
            view.pageBufferSeventeen = new SourceBinding(view, StringDecoder.DecodeString(769315592));
            view.pageBufferSeventeen.ValueChanged += view.notifier_ValueChanged;
            Binding rowIndexBinding = new Binding();
            rowIndexBinding.Source = display.Layout.ClipRect;
            rowIndexBinding.Path = new PropertyPath(StringDecoder2.GetString(769315585));
            rowIndexBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(RowIndexProperty);
            BindingOperations.SetBinding(view, RowIndexProperty, rowIndexBinding);
            if (view.pageBufferEighteen != null)
            {
                view.pageBufferEighteen.ClearValueBinding();
            }
            view.pageBufferEighteen = new SourceBinding(view, StringDecoder.DecodeString(769315593));
            view.pageBufferEighteen.ValueChanged += view.notifier_ValueChanged;
            Binding columnIndexBinding = new Binding();
            columnIndexBinding.Source = display.Layout.ClipRect;
            columnIndexBinding.Path = new PropertyPath(StringDecoder2.GetString(769315614));
            columnIndexBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(ColumnIndexProperty);
            BindingOperations.SetBinding(view, ColumnIndexProperty, columnIndexBinding);
            if (view.pageBufferNineteen != null)
            {
                view.pageBufferNineteen.ClearValueBinding();
            }
            view.pageBufferNineteen = new SourceBinding(view, StringDecoder.DecodeString(769315590));
            view.pageBufferNineteen.ValueChanged += view.notifier_ValueChanged;
            Binding topBoundBinding = new Binding();
            topBoundBinding.Source = display.Layout.DeviceRect;
            topBoundBinding.Path = new PropertyPath(StringDecoder2.GetString(769315587));
            topBoundBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(TopBoundProperty);
            BindingOperations.SetBinding(view, TopBoundProperty, topBoundBinding);
            if (view.pageBufferTwenty != null)
            {
                view.pageBufferTwenty.ClearValueBinding();
            }
            view.pageBufferTwenty = new SourceBinding(view, StringDecoder.DecodeString(769315591));
            view.pageBufferTwenty.ValueChanged += view.notifier_ValueChanged;
            Binding leftBoundBinding = new Binding();
            leftBoundBinding.Source = display.Layout.DeviceRect;
            leftBoundBinding.Path = new PropertyPath(StringDecoder2.GetString(769315584));
            leftBoundBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(LeftBoundProperty);
            BindingOperations.SetBinding(view, LeftBoundProperty, leftBoundBinding);
            if (view.pageBufferTwentyOne != null)
            {
                view.pageBufferTwentyOne.ClearValueBinding();
            }
            view.pageBufferTwentyOne = new SourceBinding(view, StringDecoder.DecodeString(769315588));
            view.pageBufferTwentyOne.ValueChanged += view.notifier_ValueChanged;
            Binding bottomBoundBinding = new Binding();
            bottomBoundBinding.Source = display.Layout.DeviceRect;
            bottomBoundBinding.Path = new PropertyPath(StringDecoder2.GetString(769315585));
            bottomBoundBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(BottomBoundProperty);
            BindingOperations.SetBinding(view, BottomBoundProperty, bottomBoundBinding);
            if (view.pageBufferTwentyTwo != null)
            {
                view.pageBufferTwentyTwo.ClearValueBinding();
            }
            view.pageBufferTwentyTwo = new SourceBinding(view, StringDecoder.DecodeString(769315589));
            view.pageBufferTwentyTwo.ValueChanged += view.notifier_ValueChanged;
            Binding rightBoundBinding = new Binding();
            rightBoundBinding.Source = display.Layout.DeviceRect;
            rightBoundBinding.Path = new PropertyPath(StringDecoder2.GetString(769315614));
            rightBoundBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(RightBoundProperty);
            BindingOperations.SetBinding(view, RightBoundProperty, rightBoundBinding);
            if (view.pageBufferTwentyThree != null)
            {
                view.pageBufferTwentyThree.ClearValueBinding();
            }
            view.pageBufferTwentyThree = new SourceBinding(view, StringDecoder.DecodeString(769315586));
            view.pageBufferTwentyThree.ValueChanged += view.notifier_ValueChanged;
            Binding minRowBinding = new Binding();
            minRowBinding.Source = display.Layout.ImageRect;
            minRowBinding.Path = new PropertyPath(StringDecoder2.GetString(769315587));
            minRowBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(MinRowProperty);
            BindingOperations.SetBinding(view, MinRowProperty, minRowBinding);
            if (view.pageBufferTwentyFour != null)
            {
                view.pageBufferTwentyFour.ClearValueBinding();
            }
            view.pageBufferTwentyFour = new SourceBinding(view, StringDecoder.DecodeString(769315587));
            view.pageBufferTwentyFour.ValueChanged += view.notifier_ValueChanged;
            Binding minColumnBinding = new Binding();
            minColumnBinding.Source = display.Layout.ImageRect;
            minColumnBinding.Path = new PropertyPath(StringDecoder2.GetString(769315584));
            minColumnBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(MinColumnProperty);
            BindingOperations.SetBinding(view, MinColumnProperty, minColumnBinding);
            if (view.pageBufferTwentyFive != null)
            {
                view.pageBufferTwentyFive.ClearValueBinding();
            }
            view.pageBufferTwentyFive = new SourceBinding(view, StringDecoder.DecodeString(769315584));
            view.pageBufferTwentyFive.ValueChanged += view.notifier_ValueChanged;
            Binding maxRowBinding = new Binding();
            maxRowBinding.Source = display.Layout.ImageRect;
            maxRowBinding.Path = new PropertyPath(StringDecoder2.GetString(769315585));
            maxRowBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(MaxRowProperty);
            BindingOperations.SetBinding(view, MaxRowProperty, maxRowBinding);
            if (view.pageBufferTwentySix != null)
            {
                view.pageBufferTwentySix.ClearValueBinding();
            }
            view.pageBufferTwentySix = new SourceBinding(view, StringDecoder.DecodeString(769315585));
            view.pageBufferTwentySix.ValueChanged += view.notifier_ValueChanged;
            Binding maxColumnBinding = new Binding();
            maxColumnBinding.Source = display.Layout.ImageRect;
            maxColumnBinding.Path = new PropertyPath(StringDecoder2.GetString(769315614));
            maxColumnBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(MaxColumnProperty);
            BindingOperations.SetBinding(view, MaxColumnProperty, maxColumnBinding);
            if (view.pageBufferTwentySeven != null)
            {
                view.pageBufferTwentySeven.ClearValueBinding();
            }
            view.pageBufferTwentySeven = new SourceBinding(view, StringDecoder.DecodeString(769315614));
            view.pageBufferTwentySeven.ValueChanged += view.notifier_ValueChanged;
            Binding resampleModeBinding = new Binding();
            resampleModeBinding.Source = display.Resampling;
            resampleModeBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315615));
            resampleModeBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(ResampleModeProperty);
            BindingOperations.SetBinding(view, ResampleModeProperty, resampleModeBinding);
            if (view.pageBufferTwentyEight != null)
            {
                view.pageBufferTwentyEight.ClearValueBinding();
            }
            view.pageBufferTwentyEight = new SourceBinding(view, StringDecoder2.GetString(769315615));
            view.pageBufferTwentyEight.ValueChanged += view.notifier_ValueChanged;
            Binding clipRectangleBinding = new Binding();
            clipRectangleBinding.Source = display;
            clipRectangleBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315612));
            clipRectangleBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(ClipRectangleProperty);
            BindingOperations.SetBinding(view, ClipRectangleProperty, clipRectangleBinding);
            if (view.pageBufferTwentyNine != null)
            {
                view.pageBufferTwentyNine.ClearValueBinding();
            }
            view.pageBufferTwentyNine = new SourceBinding(view, StringDecoder2.GetString(769315612));
            view.pageBufferTwentyNine.ValueChanged += view.notifier_ValueChanged;
            Binding selectedMarkIndexBinding = new Binding();
            selectedMarkIndexBinding.Source = display;
            selectedMarkIndexBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315613));
            selectedMarkIndexBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(SelectedMarkIndexProperty);
            BindingOperations.SetBinding(view, SelectedMarkIndexProperty, selectedMarkIndexBinding);
            if (view.pageBufferThirty != null)
            {
                view.pageBufferThirty.ClearValueBinding();
            }
            view.pageBufferThirty = new SourceBinding(view, StringDecoder2.GetString(769315613));
            view.pageBufferThirty.ValueChanged += view.notifier_ValueChanged;
            Binding hoverMarkIndexBinding = new Binding();
            hoverMarkIndexBinding.Source = display;
            hoverMarkIndexBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315610));
            hoverMarkIndexBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(HoverMarkIndexProperty);
            BindingOperations.SetBinding(view, HoverMarkIndexProperty, hoverMarkIndexBinding);
            if (view.pageBufferThirtyOne != null)
            {
                view.pageBufferThirtyOne.ClearValueBinding();
            }
            view.pageBufferThirtyOne = new SourceBinding(view, StringDecoder2.GetString(769315610));
            view.pageBufferThirtyOne.ValueChanged += view.notifier_ValueChanged;
            Binding activeMarkIndexBinding = new Binding();
            activeMarkIndexBinding.Source = display;
            activeMarkIndexBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315611));
            activeMarkIndexBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(ActiveMarkIndexProperty);
            BindingOperations.SetBinding(view, ActiveMarkIndexProperty, activeMarkIndexBinding);
            if (view.pageBufferThirtyTwo != null)
            {
                view.pageBufferThirtyTwo.ClearValueBinding();
            }
            view.pageBufferThirtyTwo = new SourceBinding(view, StringDecoder2.GetString(769315611));
            view.pageBufferThirtyTwo.ValueChanged += view.notifier_ValueChanged;
            Binding rotationStepBinding = new Binding();
            rotationStepBinding.Source = display;
            rotationStepBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315608));
            rotationStepBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(RotationStepProperty);
            BindingOperations.SetBinding(view, RotationStepProperty, rotationStepBinding);
            if (view.pageBufferThirtyThree != null)
            {
                view.pageBufferThirtyThree.ClearValueBinding();
            }
            view.pageBufferThirtyThree = new SourceBinding(view, StringDecoder2.GetString(769315608));
            view.pageBufferThirtyThree.ValueChanged += view.notifier_ValueChanged;
            Binding orientationBinding = new Binding();
            orientationBinding.Source = display;
            orientationBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315609));
            orientationBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(OrientationProperty);
            BindingOperations.SetBinding(view, OrientationProperty, orientationBinding);
            if (view.pageBufferThirtyFour != null)
            {
                view.pageBufferThirtyFour.ClearValueBinding();
            }
            view.pageBufferThirtyFour = new SourceBinding(view, StringDecoder2.GetString(769315609));
            view.pageBufferThirtyFour.ValueChanged += view.notifier_ValueChanged;
            Binding orientationModeBinding = new Binding();
            orientationModeBinding.Source = display;
            orientationModeBinding.Path = new PropertyPath(StringDecoder.DecodeString(769315606));
            orientationModeBinding.Mode = BindingMode.TwoWay;

            view.ClearValue(OrientationModeProperty);
            BindingOperations.SetBinding(view, OrientationModeProperty, orientationModeBinding);
            if (view.pageBufferThirtyFive != null)
            {
                view.pageBufferThirtyFive.ClearValueBinding();
            }
            view.pageBufferThirtyFive = new SourceBinding(view, StringDecoder2.GetString(769315606));
            view.pageBufferThirtyFive.ValueChanged += view.notifier_ValueChanged;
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
            view.UpdateIfAutomatic();
        }

        #endregion
    }
}
