/*
 * PageView is a WPF templated control that shows an ImageGear presentation page display, with
 * scroll bars and canvases supplied by its control template, and exposes its viewing and
 * annotation settings as dependency properties. The static constructor registers every dependency
 * property with its default value, and attaches change callbacks to Display, MouseTool,
 * AnnotationMode and IsHandPanEnabled. A MouseTool change is passed to the instance handler with a
 * flag that is false only when the previous tool was one of six view tools. An AnnotationMode
 * change reaches the annotation mode controller only when annotations are available. Page is a
 * shortcut over Display. The Updated and PageZoomed events store their handlers with
 * compare-and-exchange loops rather than a lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ImageGear.ART;
using ImageGear.Core;
using ImageGear.Display;
using PageBindings;

namespace ImageGear.Windows.Controls
{
	[TemplatePart(Name = "HorizontalScrollBarElement", Type = typeof(ScrollBar))]
	[TemplatePart(Name = "VerticalScrollBarElement", Type = typeof(ScrollBar))]
	[TemplatePart(Name = "CanvasElement", Type = typeof(Canvas))]
	[TemplatePart(Name = "InProgressMarkCanvasElement", Type = typeof(Canvas))]
	public partial class PageView : Control, IImGearCommandManager, IImGearScrollableView
	{
		/// <summary>
		/// These four name constants repeat the names given in the TemplatePart attributes on the
		/// class, so keep both in step when renaming a part.
		/// </summary>
		private const string HorizontalScrollBarElementName = "HorizontalScrollBarElement";

		private const string VerticalScrollBarElementName = "VerticalScrollBarElement";

		private const string CanvasElementName = "CanvasElement";

		private const string InProgressMarkCanvasElementName = "InProgressMarkCanvasElement";

		private bool isLoaded;

		private bool annotationsPending;

		private ImGearPresentationPageDisplay inProgressDisplay;

		private bool isPanning;

		private PageViewAdapter artContext;

		private AnnotationModeController annotationModeController;

		private bool annotationsReady;

		private bool annotationServicesChecked;

		private bool annotationsProbed;

		private Point mouseDownPoint;

		private Point lastMousePosition;

		private PageView magnifierView;

		private ContextMenu contextMenu;

		private GenericAnnotationMenu activeAnnotation;

		private bool isFocused;

		/// <summary>
		/// Command objects for zoom, fit, scaling and mark editing actions, one
		/// ImGearDelegateCommand per action, each null until assigned.
		/// </summary>
		private ImGearDelegateCommand zoomCommand;

		private ImGearDelegateCommand fitModeCommand;

		private ImGearDelegateCommand antialiasCommand;

		private ImGearDelegateCommand resampleCommand;

		private ImGearDelegateCommand imageGearScalingCommand;

		private ImGearDelegateCommand wpfScalingCommand;

		private ImGearDelegateCommand markPropertiesWindowCommand;

		private ImGearDelegateCommand markCutCommand;

		private ImGearDelegateCommand copyMarkCommand;

		private ImGearDelegateCommand pasteMarkCommand;

		private ImGearDelegateCommand deleteMarkCommand;

		private ImGearDelegateCommand bringToFrontCommand;

		private ImGearDelegateCommand sendToBackCommand;

		private ImGearDelegateCommand thicknessCommand;

		private ImGearDelegateCommand startHeadTypeCommand;

		private ImGearDelegateCommand endHeadTypeCommand;

		private ImGearDelegateCommand styleCommand;

		private ImGearDelegateCommand precisionCommand;

		private ImGearDelegateCommand orientationCommand;

		private ImGearDelegateCommand imageFitModeCommand;

		private ImGearDelegateCommand closedCommand;

		private ImGearDelegateCommand startLengthCommand;

		private ImGearDelegateCommand endLengthCommand;

		private ImGearDelegateCommand textBorderShadingCommand;

		private ImGearDelegateCommand pinAlignmentCommand;

		/// <summary>
		/// SourceBinding fields, most of whose names match a dependency property registered in the
		/// static constructor (zoomFactorNotifier and ZoomFactorProperty, for example); those with
		/// buffer names are used here as they stand.
		/// </summary>
		private SourceBinding pageNotifier;

		private SourceBinding artPageNotifier;

		private SourceBinding pageBufferThree;

		private SourceBinding dicomSettingsNotifier;

		private SourceBinding orientationFallbackNotifier;

		private SourceBinding aliasModeNotifier;

		private SourceBinding maxCachedPagesNotifier;

		private SourceBinding colorAliasModeNotifier;

		private SourceBinding fitModeNotifier;

		private SourceBinding autoFitNotifier;

		private SourceBinding alignmentHModeNotifier;

		private SourceBinding alignmentVModeNotifier;

		private SourceBinding autoScrollNotifier;

		private SourceBinding zoomFactorNotifier;

		private SourceBinding currentRowNotifier;

		private SourceBinding viewportColumnNotifier;

		private SourceBinding rowIndexNotifier;

		private SourceBinding columnIndexNotifier;

		private SourceBinding topBoundNotifier;

		private SourceBinding leftBoundNotifier;

		private SourceBinding bottomBoundNotifier;

		private SourceBinding rightBoundNotifier;

		private SourceBinding minRowNotifier;

		private SourceBinding minColumnNotifier;

		private SourceBinding maxRowNotifier;

		private SourceBinding maxColumnNotifier;

		private SourceBinding resampleModeNotifier;

		private SourceBinding clipRectangleNotifier;

		private SourceBinding selectedMarkIndexNotifier;

		private SourceBinding hoverMarkIndexNotifier;

		private SourceBinding activeMarkIndexNotifier;

		private SourceBinding rotationStepNotifier;

		private SourceBinding orientationNotifier;

		private SourceBinding orientationModeNotifier;

		private SourceBinding rotationNotifier;

		private SourceBinding pageBufferThirtySix;

		private SourceBinding pageBufferThirtySeven;

		private SourceBinding pageBufferThirtyEight;

		private SourceBinding lookupTableNotifier;

		/// <summary>
		/// Private dependency properties: only this control can reach them through GetValue and
		/// SetValue, and their default values are fixed in the static constructor.
		/// </summary>
		private static readonly DependencyProperty AliasModeProperty;

		private static readonly DependencyProperty MaxCachedPagesProperty;

		private static readonly DependencyProperty ColorAliasModeProperty;

		private static readonly DependencyProperty LookupTableProperty;

		private static readonly DependencyProperty FitModeProperty;

		private static readonly DependencyProperty AutoFitProperty;

		private static readonly DependencyProperty AlignmentHModeProperty;

		private static readonly DependencyProperty AlignmentVModeProperty;

		private static readonly DependencyProperty IsAutoScrollEnabledProperty;

		private static readonly DependencyProperty ZoomFactorProperty;

		private static readonly DependencyProperty CurrentRowProperty;

		private static readonly DependencyProperty ViewportColumnProperty;

		private static readonly DependencyProperty RowIndexProperty;

		private static readonly DependencyProperty ColumnIndexProperty;

		private static readonly DependencyProperty TopBoundProperty;

		private static readonly DependencyProperty LeftBoundProperty;

		private static readonly DependencyProperty BottomBoundProperty;

		private static readonly DependencyProperty RightBoundProperty;

		private static readonly DependencyProperty MinRowProperty;

		private static readonly DependencyProperty MinColumnProperty;

		private static readonly DependencyProperty MaxRowProperty;

		private static readonly DependencyProperty MaxColumnProperty;

		private static readonly DependencyProperty ResampleModeProperty;

		private static readonly DependencyProperty ClipRectangleProperty;

		private static readonly DependencyProperty RotationStepProperty;

		private static readonly DependencyProperty SelectedMarkIndexProperty;

		private static readonly DependencyProperty HoverMarkIndexProperty;

		private static readonly DependencyProperty ActiveMarkIndexProperty;

		private static readonly DependencyProperty OrientationProperty;

		private static readonly DependencyProperty OrientationModeProperty;

		private static readonly DependencyProperty RotationProperty;

		private static readonly DependencyProperty OrientationFallbackProperty;

		/// <summary>
		/// Separate scale settings for the image and for annotations, exposed as plain public
		/// properties that accept any value, null included.
		/// </summary>
		private ImGearDisplayScaleSettings imageScaleSettings;

		private ImGearDisplayScaleSettings annotationScaleSettings;

		/// <summary>
		/// Public dependency properties; their defaults and change callbacks are set in the static
		/// constructor.
		/// </summary>
		public static readonly DependencyProperty DisplayProperty;

		public static readonly DependencyProperty CustomMarkControllerProperty;

		public static readonly DependencyProperty MouseToolProperty;

		public static readonly DependencyProperty AnnotationModeProperty;

		public static readonly DependencyProperty MouseToolSettingsProperty;

		/// <summary>
		/// Backing delegates for custom events; updatedHandler and pageZoomed are only changed
		/// through Interlocked.CompareExchange in the event accessors below.
		/// </summary>
		private EventHandler updatedHandler;

		private EventHandler pageZoomed;

		private EventHandler pageScrolled;

		private ImGearARTMarkEventHandler markAdded;

		private ImGearARTMarkEventHandler markZOrderChanged;

		private ImGearARTMarkEventHandler markRemoved;

		private ImGearARTMarkEventHandler markSelectionChanged;

		private ImGearARTMarkEventHandler markChanged;

		private EventHandler requerySuggested;

		private ImGearMarkCreatingEventHandler markCreating;

		private ScrollBarIncrement horizontalSmallChange;

		private ScrollBarIncrement horizontalLargeChange;

		private ScrollBarIncrement verticalSmallChange;

		private ScrollBarIncrement verticalLargeChange;

		private EventHandler<FileOpeningEventArgs> fileOpening;

		private EventHandler<FileOpenedEventArgs> fileOpened;

		public static readonly DependencyProperty DragDropOpenProperty;

		public static readonly DependencyProperty OpenImagesProperty;

		public static readonly DependencyProperty OpenAnnotationsProperty;

		public static readonly DependencyProperty DefaultPageNumberProperty;

		public static readonly DependencyProperty CreateNewPageDisplayForImageProperty;

		public static readonly DependencyProperty OpenDocumentProperty;

		/// <summary>
		/// Kept for callers that still set it; its registration wires OnIsHandPanEnabledChanged, so
		/// setting it still triggers that handler.
		/// </summary>
		[Obsolete("Set the MouseTool property to HandPan instead.")]
		public static readonly DependencyProperty IsHandPanEnabledProperty;

		private bool isCapturing;

		private ImGearScrollInfo scrollInfo;

		private Point lastScrollPosition;

		/// <summary>
		/// Cursor that ApplyAnnotationMode restores before it switches to a new annotation mode.
		/// </summary>
		private Cursor savedCursor;

		public static readonly DependencyProperty IsMouseWheelScrollEnabledProperty;

		private ImGearUpdateMode updateMode;

		private ScrollBar horizontalScrollBar;

		private ScrollBar verticalScrollBar;

		private Canvas canvas;

		private Canvas inProgressMarkCanvas;

		private bool annotationsHidden;

		/// <summary>
		/// The template part wrappers are plain accessors over their fields with no checks, so each
		/// holds null until something assigns it.
		/// </summary>
		private ScrollBar HorizontalScrollBarElement
		{
			get
			{
				return horizontalScrollBar;
			}
			set
			{
				horizontalScrollBar = value;
			}
		}

		private ScrollBar VerticalScrollBarElement
		{
			get
			{
				return verticalScrollBar;
			}
			set
			{
				verticalScrollBar = value;
			}
		}

		/// <summary>
		/// Internal rather than private, so other types in the same assembly can reach the drawing
		/// canvas.
		/// </summary>
		internal Canvas Canvas
		{
			get
			{
				return canvas;
			}
			set
			{
				canvas = value;
			}
		}

		private Canvas InProgressMarkCanvasPart
		{
			get
			{
				return inProgressMarkCanvas;
			}
			set
			{
				inProgressMarkCanvas = value;
			}
		}

		public ImGearDisplayScaleSettings ImageScaleSettings
		{
			get
			{
				return imageScaleSettings;
			}
			set
			{
				imageScaleSettings = value;
			}
		}

		public ImGearDisplayScaleSettings AnnotationScaleSettings
		{
			get
			{
				return annotationScaleSettings;
			}
			set
			{
				annotationScaleSettings = value;
			}
		}

		/// <summary>
		/// Setting Display goes through SetValue, which makes WPF call OnDisplayChanged, registered
		/// as the property's change callback.
		/// </summary>
		[Bindable(true)]
		public ImGearPresentationPageDisplay Display
		{
			get
			{
				return (ImGearPresentationPageDisplay)GetValue(DisplayProperty);
			}
			set
			{
				SetValue(DisplayProperty, value);
			}
		}

		/// <summary>
		/// Returns null while there is no Display, so callers must handle a page view that has
		/// nothing loaded.
		/// </summary>
		public ImGearPage Page
		{
			get
			{
				if (Display == null)
				{
					return null;
				}
				return Display.Page;
			}
			// With no Display, a non-null page creates a new ImGearPresentationPageDisplay and
			// assigns it to Display, which raises OnDisplayChanged, while a null page does
			// nothing. With an existing Display, only Display.Page is replaced, so the Display
			// property keeps the same object and its change callback is not raised.
			set
			{
				if (Display == null)
				{
					if (value != null)
					{
						Display = new ImGearPresentationPageDisplay(value);
					}
				}
				else
				{
					Display.Page = value;
				}
			}
		}

		/// <summary>
		/// Its default string is set when the property is registered in the static constructor.
		/// </summary>
		public string CustomMarkController
		{
			get
			{
				return (string)GetValue(CustomMarkControllerProperty);
			}
			set
			{
				SetValue(CustomMarkControllerProperty, value);
			}
		}

		public ImGearMouseTool MouseTool
		{
			get
			{
				return (ImGearMouseTool)GetValue(MouseToolProperty);
			}
			set
			{
				SetValue(MouseToolProperty, value);
			}
		}

		/// <summary>
		/// Ignores a missing target or a null new tool. The flag passed on starts true and turns
		/// false only when the old tool was HandPan, Magnifier, RectangleZoom, Select, ZoomIn or
		/// ZoomOut. For example, HandPan to ZoomIn passes false, while the default None to HandPan
		/// passes true, because None is not in that list.
		/// </summary>
		private static void OnMouseToolChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (d == null || e.NewValue == null)
			{
				return;
			}
			bool annotationMode = true;
			if (e.OldValue is ImGearMouseTool)
			{
				ImGearMouseTool oldTool = (ImGearMouseTool)e.OldValue;
				if (oldTool == ImGearMouseTool.HandPan
					|| oldTool == ImGearMouseTool.Magnifier
					|| oldTool == ImGearMouseTool.RectangleZoom
					|| oldTool == ImGearMouseTool.Select
					|| oldTool == ImGearMouseTool.ZoomIn
					|| oldTool == ImGearMouseTool.ZoomOut)
				{
					annotationMode = false;
				}
			}
			// Rejects a new value of any other type before the cast below.
			if (!(e.NewValue is ImGearMouseTool))
			{
				return;
			}
			// The cast holds because this callback is registered only for a property owned by
			// PageView.
			PageView pageView = (PageView)d;
			pageView.OnMouseToolChanged((ImGearMouseTool)e.NewValue, annotationMode);
		}

		/// <summary>
		/// Defaults to Edit in the static constructor.
		/// </summary>
		public ImGearAnnotationMode AnnotationMode
		{
			get
			{
				return (ImGearAnnotationMode)GetValue(AnnotationModeProperty);
			}
			set
			{
				SetValue(AnnotationModeProperty, value);
			}
		}

		/// <summary>
		/// Ignores values that are not an ImGearAnnotationMode. When AnnotationsAreAvailable
		/// returns false, the property still stores the new mode, but the controller is not told.
		/// </summary>
		private static void OnAnnotationModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (d == null || !(e.NewValue is ImGearAnnotationMode))
			{
				return;
			}
			PageView pageView = (PageView)d;
			if (pageView.AnnotationsAreAvailable())
			{
				pageView.ApplyAnnotationMode((ImGearAnnotationMode)e.NewValue);
			}
		}

		/// <summary>
		/// Dereferences annotationModeController, so it must be set before this runs;
		/// OnAnnotationModeChanged ensures this by checking AnnotationsAreAvailable first. The
		/// saved cursor is restored before the switch, so even a mode matching none of the three
		/// cases resets the cursor.
		/// </summary>
		private void ApplyAnnotationMode(ImGearAnnotationMode mode)
		{
			base.Cursor = savedCursor;
			switch (mode)
			{
			case ImGearAnnotationMode.Edit:
				annotationModeController.EnterEditMode();
				break;
			case ImGearAnnotationMode.Run:
				annotationModeController.EnterRunMode();
				break;
			case ImGearAnnotationMode.View:
				annotationModeController.EnterViewMode();
				break;
			}
		}

		public ImGearMouseToolSettings MouseToolSettings
		{
			get
			{
				return (ImGearMouseToolSettings)GetValue(MouseToolSettingsProperty);
			}
			set
			{
				SetValue(MouseToolSettingsProperty, value);
			}
		}

		/// <summary>
		/// Lock-free add: combine the handler with a snapshot of the field, and store the result
		/// only if the field still equals that snapshot. If another thread changed it first,
		/// CompareExchange returns the newer value and the loop retries from there. For example,
		/// when threads add A and B at once, one exchange fails, retries on the list that already
		/// holds the other handler, and both end up subscribed.
		/// </summary>
		public event EventHandler Updated
		{
			add
			{
				EventHandler current = updatedHandler;
				EventHandler comparand;
				do
				{
					comparand = current;
					EventHandler combined = (EventHandler)Delegate.Combine(comparand, value);
					current = Interlocked.CompareExchange(ref updatedHandler, combined, comparand);
				}
				while (current != comparand);
			}
			// The same retry loop with Delegate.Remove. Removing a handler that is not subscribed
			// returns the list unchanged, so the exchange succeeds on the first pass and nothing
			// changes.
			remove
			{
				EventHandler current = updatedHandler;
				EventHandler comparand;
				do
				{
					comparand = current;
					EventHandler removed = (EventHandler)Delegate.Remove(comparand, value);
					current = Interlocked.CompareExchange(ref updatedHandler, removed, comparand);
				}
				while (current != comparand);
			}
		}

		/// <summary>
		/// The same compare-and-exchange pattern as Updated, except that each pass re-reads the
		/// field instead of reusing the value returned by CompareExchange.
		/// </summary>
		public event EventHandler PageZoomed
		{
			add
			{
				EventHandler current;
				EventHandler combined;
				do
				{
					current = pageZoomed;
					combined = (EventHandler)Delegate.Combine(current, value);
				}
				while (Interlocked.CompareExchange(ref pageZoomed, combined, current) != current);
			}
			remove
			{
				EventHandler current;
				EventHandler removed;
				do
				{
					current = pageZoomed;
					removed = (EventHandler)Delegate.Remove(current, value);
				}
				while (Interlocked.CompareExchange(ref pageZoomed, removed, current) != current);
			}
		}

		/// <summary>
		/// Runs once, before the first PageView is used, so every dependency property is registered
		/// exactly once for the type. The name of each property comes from a StringDecoder or
		/// StringDecoder2 call.
		/// </summary>
		static PageView()
		{
			// MaxCachedPages defaults to 50, ZoomFactor to 1.0 and AutoFit to true; the enum
			// properties start at the values given here.
			AliasModeProperty = DependencyProperty.Register(StringDecoder2.GetString(769315607), typeof(ImGearAliasModes), typeof(PageView), new PropertyMetadata(ImGearAliasModes.SCALE_TO_GRAY));
			MaxCachedPagesProperty = DependencyProperty.Register(StringDecoder2.GetString(769315604), typeof(int), typeof(PageView), new PropertyMetadata(50));
			ColorAliasModeProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315600), typeof(ImGearColorAliasModes), typeof(PageView), new PropertyMetadata(ImGearColorAliasModes.ImColorAntiAliasNone));
			LookupTableProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315637), typeof(ImGearLUT), typeof(PageView), new PropertyMetadata(null));
			FitModeProperty = DependencyProperty.Register(StringDecoder2.GetString(769315605), typeof(ImGearFitModes), typeof(PageView), new PropertyMetadata(ImGearFitModes.ImFitNone));
			AutoFitProperty = DependencyProperty.Register(StringDecoder2.GetString(769315593), typeof(bool), typeof(PageView), new PropertyMetadata(true));
			AlignmentHModeProperty = DependencyProperty.Register(StringDecoder2.GetString(769315602), typeof(ImGearAlignmentHModes), typeof(PageView), new PropertyMetadata(ImGearAlignmentHModes.CENTER));
			AlignmentVModeProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315599), typeof(ImGearAlignmentVModes), typeof(PageView), new PropertyMetadata(ImGearAlignmentVModes.TOP));
			IsAutoScrollEnabledProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315596), typeof(bool), typeof(PageView), new PropertyMetadata(true));
			ZoomFactorProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315597), typeof(double), typeof(PageView), new PropertyMetadata(1.0));
			// The paired int properties alternate defaults: row, top, bottom, min-row and max-row
			// style properties start at -1, while their column, left and right partners start at
			// 0.
			CurrentRowProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315594), typeof(int), typeof(PageView), new PropertyMetadata(-1));
			ViewportColumnProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315595), typeof(int), typeof(PageView), new PropertyMetadata(0));
			RowIndexProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315592), typeof(int), typeof(PageView), new PropertyMetadata(-1));
			ColumnIndexProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315593), typeof(int), typeof(PageView), new PropertyMetadata(0));
			TopBoundProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315590), typeof(int), typeof(PageView), new PropertyMetadata(-1));
			LeftBoundProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315591), typeof(int), typeof(PageView), new PropertyMetadata(0));
			BottomBoundProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315588), typeof(int), typeof(PageView), new PropertyMetadata(-1));
			RightBoundProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315589), typeof(int), typeof(PageView), new PropertyMetadata(0));
			MinRowProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315586), typeof(int), typeof(PageView), new PropertyMetadata(-1));
			MinColumnProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315587), typeof(int), typeof(PageView), new PropertyMetadata(0));
			MaxRowProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315584), typeof(int), typeof(PageView), new PropertyMetadata(-1));
			MaxColumnProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315585), typeof(int), typeof(PageView), new PropertyMetadata(0));
			ResampleModeProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315614), typeof(ImGearResampleModes), typeof(PageView), new PropertyMetadata(ImGearResampleModes.ImResampleNone));
			ClipRectangleProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315601), typeof(IImGearRectangle), typeof(PageView), new PropertyMetadata(null));
			RotationStepProperty = DependencyProperty.Register(StringDecoder2.GetString(769315611), typeof(int), typeof(PageView), new PropertyMetadata(0));
			SelectedMarkIndexProperty = DependencyProperty.Register(StringDecoder2.GetString(769315612), typeof(int), typeof(PageView), new PropertyMetadata(-1));
			HoverMarkIndexProperty = DependencyProperty.Register(StringDecoder2.GetString(769315613), typeof(int), typeof(PageView), new PropertyMetadata(0));
			ActiveMarkIndexProperty = DependencyProperty.Register(StringDecoder2.GetString(769315610), typeof(int), typeof(PageView), new PropertyMetadata(-1));
			OrientationProperty = DependencyProperty.Register(StringDecoder2.GetString(769315608), typeof(IImGearOrientation), typeof(PageView), new PropertyMetadata(null));
			OrientationModeProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315694), typeof(ImGearOrientationModes), typeof(PageView), new PropertyMetadata(ImGearOrientationModes.TOP_LEFT));
			RotationProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315695), typeof(int), typeof(PageView), new PropertyMetadata(0));
			OrientationFallbackProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315692), typeof(ImGearOrientationModes), typeof(PageView), new PropertyMetadata(ImGearOrientationModes.TOP_LEFT));
			// Display, MouseTool, AnnotationMode and IsHandPanEnabled are the only registrations
			// here with change callbacks, so changes to the other properties run no handler of
			// this control's own.
			DisplayProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315693), typeof(ImGearPresentationPageDisplay), typeof(PageView), new PropertyMetadata(null, OnDisplayChanged));
			CustomMarkControllerProperty = DependencyProperty.Register(StringDecoder2.GetString(769315603), typeof(string), typeof(PageView), new PropertyMetadata(StringDecoder.DecodeString(769315626)));
			MouseToolProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315627), typeof(ImGearMouseTool), typeof(PageView), new PropertyMetadata(ImGearMouseTool.None, OnMouseToolChanged));
			AnnotationModeProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315690), typeof(ImGearAnnotationMode), typeof(PageView), new PropertyMetadata(ImGearAnnotationMode.Edit, OnAnnotationModeChanged));
			// Registered with null metadata, so WPF supplies default metadata and the default
			// value is that of the property type: null for MouseToolSettings and false for
			// IsMouseWheelScrollEnabled.
			MouseToolSettingsProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315691), typeof(ImGearMouseToolSettings), typeof(PageView), null);
			DragDropOpenProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315688), typeof(bool), typeof(PageView), new PropertyMetadata(false));
			OpenImagesProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315689), typeof(bool), typeof(PageView), new PropertyMetadata(true));
			OpenAnnotationsProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315686), typeof(bool), typeof(PageView), new PropertyMetadata(false));
			DefaultPageNumberProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315687), typeof(int), typeof(PageView), new PropertyMetadata(0));
			CreateNewPageDisplayForImageProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315684), typeof(bool), typeof(PageView), new PropertyMetadata(true));
			OpenDocumentProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315685), typeof(bool), typeof(PageView), new PropertyMetadata(false));
			IsHandPanEnabledProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315682), typeof(bool), typeof(PageView), new PropertyMetadata(false, OnIsHandPanEnabledChanged));
			IsMouseWheelScrollEnabledProperty = DependencyProperty.Register(StringDecoder.DecodeString(769315683), typeof(bool), typeof(PageView), null);
			// Overriding the default style key makes WPF look up the theme style keyed by the
			// PageView type, and that style's template supplies the scroll bars and canvases named
			// in the TemplatePart attributes.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PageView), new FrameworkPropertyMetadata(typeof(PageView)));
		}
	}
}
