/*
 * Makes display copies of context-menu trees, sets their check marks from the current display
 * settings, and sets up annotation services on first use. CloneMenuTree walks a menu recursively.
 * It copies each MenuItem and Separator one property at a time, then calls ApplyMenuState so each
 * copied item shows the current antialias, resample, zoom, fit or scaling choice. Both clone
 * methods first point the source's DataContext at this PageView, so every clone binds to the view.
 * AnnotationsAreAvailable tries CreateAnnotationServices once, keeps the result in two flags, and
 * then creates activeAnnotation over artContext.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

using ImageGear.Core;
using ImageGear.Presentation;
using ImageGear.Display;
using ImageGear.ART;

using PageBindings;


namespace ImageGear.Windows.Controls
{
	public partial class PageView
	{

		#region Methods to clone the ContextMenu for display

		internal MenuItem CloneMenuItem(MenuItem mi)
		{
			// This changes the original item as well as the clone. The DataContext copied below
			// therefore always refers to this view.
			mi.DataContext = this;
			// Reference-typed values such as Icon, brushes, ContextMenu and ToolTip are assigned,
			// not duplicated, so the original and the clone share those objects. Child items are
			// not copied here; CloneMenuTree adds them.
			MenuItem cloned = new MenuItem()
			{
				Header = mi.Header,
				Command = mi.Command,
				CommandParameter = mi.CommandParameter,
				AllowDrop = mi.AllowDrop,
				Background = mi.Background,
				BorderBrush = mi.BorderBrush,
				BorderThickness = mi.BorderThickness,
				Clip = mi.Clip,
				Cursor = mi.Cursor,
				DataContext = mi.DataContext,
				DisplayMemberPath = mi.DisplayMemberPath,
				Effect = mi.Effect,
				FlowDirection = mi.FlowDirection,
				FontFamily = mi.FontFamily,
				FontSize = mi.FontSize,
				FontStretch = mi.FontStretch,
				FontStyle = mi.FontStyle,
				FontWeight = mi.FontWeight,
				Foreground = mi.Foreground,
				HeaderTemplate = mi.HeaderTemplate,
				Height = mi.Height,
				HorizontalAlignment = mi.HorizontalAlignment,
				HorizontalContentAlignment = mi.HorizontalContentAlignment,
				Icon = mi.Icon,
				IsEnabled = mi.IsEnabled,
				IsHitTestVisible = mi.IsHitTestVisible,
				ItemContainerStyle = mi.ItemContainerStyle,
				ItemsPanel = mi.ItemsPanel,
				ItemsSource = mi.ItemsSource,
				ItemTemplate = mi.ItemTemplate,
				Language = mi.Language,
				MaxHeight = mi.MaxHeight,
				MaxWidth = mi.MaxWidth,
				MinHeight = mi.MinHeight,
				MinWidth = mi.MinWidth,
				Opacity = mi.Opacity,
				OpacityMask = mi.OpacityMask,
				RenderTransform = mi.RenderTransform,
				RenderTransformOrigin = mi.RenderTransformOrigin,
				Style = mi.Style,
				TabIndex = mi.TabIndex,
				Tag = mi.Tag,
				VerticalAlignment = mi.VerticalAlignment,
				VerticalContentAlignment = mi.VerticalContentAlignment,
				Visibility = mi.Visibility,
				Width = mi.Width,

				// MenuItem specific

				IsCheckable = mi.IsCheckable,
				AlternationCount = mi.AlternationCount,
				BindingGroup = mi.BindingGroup,
				ClipToBounds = mi.ClipToBounds,
				CommandTarget = mi.CommandTarget,
				ContextMenu = mi.ContextMenu,
				Focusable = mi.Focusable,
				FocusVisualStyle = mi.FocusVisualStyle,
				ForceCursor = mi.ForceCursor,
				GroupStyleSelector = mi.GroupStyleSelector,
				HeaderStringFormat = mi.HeaderStringFormat,
				HeaderTemplateSelector = mi.HeaderTemplateSelector,
				InputGestureText = mi.InputGestureText,
				InputScope = mi.InputScope,
				IsChecked = mi.IsChecked,
				ItemBindingGroup = mi.ItemBindingGroup,
				ItemContainerStyleSelector = mi.ItemContainerStyleSelector,
				ItemStringFormat = mi.ItemStringFormat,
				ItemTemplateSelector = mi.ItemTemplateSelector,
				LayoutTransform = mi.LayoutTransform,
				OverridesDefaultStyle = mi.OverridesDefaultStyle,
				RenderSize = mi.RenderSize,
				SnapsToDevicePixels = mi.SnapsToDevicePixels,
				StaysOpenOnClick = mi.StaysOpenOnClick,
				ToolTip = mi.ToolTip,
				Uid = mi.Uid
			};

			// Template, Padding and Margin are set only when they carry a value. Assigning null or
			// a zero Thickness as a local value would override whatever the copied Style supplies.
			if (mi.Template != null)
				cloned.Template = mi.Template;
			if (mi.Padding != new Thickness(0))
				cloned.Padding = mi.Padding;
			if (mi.Margin != new Thickness(0))
				cloned.Margin = mi.Margin;

			return cloned;
		}

		internal Separator CloneSeparator(Separator si)
		{
			si.DataContext = this;
			Separator cloned = new Separator()
			{
				AllowDrop = si.AllowDrop,
				BorderBrush = si.BorderBrush,
				BorderThickness = si.BorderThickness,
				Clip = si.Clip,
				Cursor = si.Cursor,
				DataContext = si.DataContext,
				Effect = si.Effect,
				FlowDirection = si.FlowDirection,
				FontFamily = si.FontFamily,
				FontSize = si.FontSize,
				FontStretch = si.FontStretch,
				FontStyle = si.FontStyle,
				FontWeight = si.FontWeight,
				Foreground = si.Foreground,
				Height = si.Height,
				HorizontalAlignment = si.HorizontalAlignment,
				HorizontalContentAlignment = si.HorizontalContentAlignment,
				IsEnabled = si.IsEnabled,
				IsHitTestVisible = si.IsHitTestVisible,
				Language = si.Language,
				MaxHeight = si.MaxHeight,
				MaxWidth = si.MaxWidth,
				MinHeight = si.MinHeight,
				MinWidth = si.MinWidth,
				Opacity = si.Opacity,
				OpacityMask = si.OpacityMask,
				RenderTransform = si.RenderTransform,
				RenderTransformOrigin = si.RenderTransformOrigin,
				Style = si.Style,
				TabIndex = si.TabIndex,
				Tag = si.Tag,
				VerticalAlignment = si.VerticalAlignment,
				VerticalContentAlignment = si.VerticalContentAlignment,
				Visibility = si.Visibility,
				Width = si.Width,

				BindingGroup = si.BindingGroup,
				ClipToBounds = si.ClipToBounds,
				ContextMenu = si.ContextMenu,
				Focusable = si.Focusable,
				FocusVisualStyle = si.FocusVisualStyle,
				ForceCursor = si.ForceCursor,
				InputScope = si.InputScope,
				LayoutTransform = si.LayoutTransform,
				OverridesDefaultStyle = si.OverridesDefaultStyle,
				RenderSize = si.RenderSize,
				SnapsToDevicePixels = si.SnapsToDevicePixels,
				ToolTip = si.ToolTip,
				Uid = si.Uid
			};

			// Background is copied only when non-null, so a null local value does not replace the
			// one the Style provides.
			if (si.Background != null)
				cloned.Background = si.Background;
			if (si.Template != null)
				cloned.Template = si.Template;
			if (si.Margin != new Thickness(0))
				cloned.Margin = si.Margin;
			if (si.Padding != new Thickness(0))
				cloned.Padding = si.Padding;

			return cloned;
		}

		/// <summary>
		/// Returns a MenuItem, a Separator or a placeholder. Inside a MenuItem, children that are
		/// neither MenuItem nor Separator are silently skipped. Only a top-level item of another
		/// type becomes the placeholder with the resource "unknown" header.
		/// </summary>
		object CloneMenuTree(object item)
		{
			if (item is MenuItem)
			{
				MenuItem cloned = CloneMenuItem((MenuItem)item);
				// The check state is applied before children are added, and it depends only on the
				// item's own Command and CommandParameter.
				ApplyMenuState(ref cloned);
				foreach (object mi in ((MenuItem)(item)).Items)
				{
					if (mi is MenuItem)
					{
						object itemChild = CloneMenuTree(mi);
						cloned.Items.Add(itemChild);
					}
					else if (mi is Separator)
					{
						cloned.Items.Add(CloneSeparator((Separator)mi));
					}
				}
				return cloned;
			}
			else if (item is Separator)
			{
				return CloneSeparator((Separator)item);
			}
			else
			{
				return new MenuItem() { Header = ImageGear.Resources.ImGearResStr.ImGearDisplayMsgUnknown };
			}
		}

		/// <summary>
		/// Only ever sets IsChecked to true, never to false, so an item that matches no rule keeps
		/// the IsChecked value copied from the source. Commands not listed here are left unchanged.
		/// </summary>
		internal void ApplyMenuState(ref MenuItem mi)
		{
			if (mi.Command == SetAntialiasCommand)
			{
				BindCheckedToCommandParameter(ref mi);
				// The item is checked if either the grayscale or the colour antialiasing method is
				// frequency-domain.
				if (this.Display.AntiAliasing.Method == ImGearAliasModes.ImAntiAliasFrequencyDomain
					|| this.Display.ColorAntiAliasing.Method == ImGearColorAliasModes.ImAntiAliasFrequencyDomain)
					mi.IsChecked = true;
			}
			else if (mi.Command == SetResampleCommand)
			{
				BindCheckedToCommandParameter(ref mi);
				if (this.Display.Resampling.Method == ImGearResampleModes.ImResampleFrequencyDomain)
					mi.IsChecked = true;
			}
			else if (mi.Command == ZoomCommand)
			{
				// Non-positive results are ignored. Only a fixed horizontal zoom is compared,
				// rounded to the nearest percent: a Value of 1.254 gives (int)(125.4 + 0.5) = 125,
				// so the "125" item is checked, while 1.256 gives 126.
				int zoomPerCent = ParseIntParameter(mi.CommandParameter);
				if (zoomPerCent > 0)
				{
					ImGearZoomInfo info = Display.GetZoomInfo(this);
					if (info.Horizontal.Fixed)
					{
						if ((int)(info.Horizontal.Value * 100 + 0.5) == zoomPerCent)
							mi.IsChecked = true;
					}
				}
			}
			else if (mi.Command == SetFitModeCommand)
			{
				if (mi.CommandParameter is ImGearFitModes)
				{
					ImGearFitModes paramFit = (ImGearFitModes)mi.CommandParameter;
					ImGearZoomInfo info = Display.GetZoomInfo(this);
					// A fit-mode item is checked only when the zoom is not fixed. Zoom items need
					// a fixed zoom, so a zoom item and a fit item are never both checked by this
					// method.
					if (info.Horizontal.Fixed == false)
						if (Display.Layout.FitMode == paramFit)
							mi.IsChecked = true;
				}
			}
			else if (mi.Command == SetImageGearScalingCommand)
			{
				BindCheckedToCommandParameter(ref mi);
				// The choice depends on the runtime type of ImageScaleSettings.
				if (ImageScaleSettings is ImGearNativeDisplayScaleSettings)
					mi.IsChecked = true;
			}
			else if (mi.Command == SetWPFScalingCommand)
			{
				BindCheckedToCommandParameter(ref mi);
				if (ImageScaleSettings is ImGearWpfDisplayScaleSettings)
					mi.IsChecked = true;
			}
		}

		#endregion

		#region Annotation services

		public bool AnnotationsAreAvailable()
		{
			// The attempt runs only once. Any exception from creating the services is swallowed
			// and recorded as "not available", and it is never retried. Fields already assigned
			// before the exception stay assigned.
			if (annotationServicesChecked == false)
			{
				try
				{
					CreateAnnotationServices();
					annotationsReady = true;
				}
				catch
				{
					annotationsReady = false;
				}
				annotationServicesChecked = true;
			}
			// The annotation menu is created on the first call that finds services ready, and
			// later calls reuse it.
			if (annotationsReady && activeAnnotation == null)
				activeAnnotation = new GenericAnnotationMenu(artContext);
			return annotationsReady;
		}


		void CreateAnnotationServices()
		{
			// artContext must be assigned first because the mode controller is built from it. The
			// in-progress display gets its own new ARTPage.
			artContext = new PageViewAdapter(this);
			annotationModeController = new AnnotationModeController(artContext);
			inProgressDisplay = new ImGearPresentationPageDisplay();
			inProgressDisplay.ARTPage = new ImGearARTPage();
		}
		
		#endregion
	}
}
