/*
 * Adapts a PageView control to the IImGearScrollableView and IArtContext interfaces, so annotation
 * and scrolling code can reach the view through those interfaces alone. Nearly every member
 * forwards straight to the wrapped view; the adapter's own state is just the view reference and
 * the MarkType and Label properties. The annotation-setting getters read
 * MouseToolSettings.Annotation and fall back to fixed defaults when either level is null. The
 * template cloners read the same settings without that fallback. The command properties hand back
 * the view's command objects.
 */
namespace PageBindings
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media;
	using System.Diagnostics.CodeAnalysis;
	using ImageGear.ART;
	using ImageGear.Core;
	using ImageGear.Display;
	using ImageGear.Windows.Controls;
	

	internal class PageViewAdapter : IImGearScrollableView, IArtContext
	{
		/// <summary>
		/// Assigned only in the constructor, so one adapter stays bound to one view; every
		/// forwarding member dereferences it.
		/// </summary>
		private PageView pageView;

		internal PageViewAdapter(PageView view)
		{
			pageView = view;
		}

		public void HandleMarkCreating(ref ImGearMarkCreatingEventArgs args)
		{
			pageView.RaiseMarkCreating(args);
		}

		/// <summary>
		/// The caller's update flag is passed through unchanged, whereas RefreshView below always
		/// passes true to Update.
		/// </summary>
		public void RefreshAnnotations(bool update)
		{
			pageView.UpdateAnnotations(update);
		}

		public void RefreshView()
		{
			pageView.Update(true);
		}

		#region IArtContext Members

		public ImGearPage Page
		{
			get 
			{
				return pageView.Page;
			}
			// With no wrapped view, the assignment is ignored instead of forwarded, so setting
			// Page never throws for that reason.
			set
			{
				if (pageView == null)
				{
					return;
				}
				
				pageView.Page = value;
			}
		}

		public ImGearPresentationPageDisplay Display
		{
			get
			{
				return pageView.Display;
			}
			set
			{
				pageView.Display = value;
			}
		}

		/// <summary>
		/// Asks the view's current Display for zoom information, passing the view itself as the
		/// argument. Display must be set first, or the call throws a NullReferenceException.
		/// </summary>
		public ImGearZoomInfo GetZoomInfo()
		{
			return pageView.Display.GetZoomInfo(pageView);
		}

		public void InvalidateCommands()
		{
			pageView.InvalidateCommands();
		}

		public void BindCheckedToCommandParameter(ref MenuItem menuItem)
		{
			pageView.BindCheckedToCommandParameter(ref menuItem);
		}

		/// <summary>
		/// Only two WPF item types are supported: a MenuItem or a Separator is cloned through the
		/// view's helpers. Any other object, and null (which fails both type tests), yields null,
		/// so callers get null for entries they cannot show.
		/// </summary>
		public object BuildContextMenuItem(object item)
		{
			if (item is MenuItem)
			{
				return pageView.CloneMenuItem((MenuItem)item);
			}
			
			if (item is Separator)
			{
				return pageView.CloneSeparator((Separator)item);
			}
			
			return null;
		}

		public void ApplyMenuState(ref MenuItem menuItem)
		{
			pageView.ApplyMenuState(ref menuItem);
		}

		/// <summary>
		/// Integer parsing is delegated to the view, so adapter users and the view apply the same
		/// conversion rules to a value.
		/// </summary>
		public int ParseIntParameter(object value)
		{
			return pageView.ParseIntParameter(value);
		}

		public Canvas Canvas
		{
			get
			{
				return pageView.Canvas;
			}
		}

		/// <summary>
		/// ActualWidth and ActualHeight are the rendered size and read 0 until WPF has laid the
		/// control out.
		/// </summary>
		public double ViewWidth
		{
			get
			{
				return pageView.ActualWidth;
			}
		}

		public double ViewHeight
		{
			get
			{
				return pageView.ActualHeight;
			}
		}

		/// <summary>
		/// Pairs with ReleaseCapture below; capture stays on the view until that call or until WPF
		/// drops it.
		/// </summary>
		public void CaptureMouse()
		{
			pageView.CaptureMouse();
		}

		public Cursor Cursor
		{
			get
			{
				return pageView.Cursor;
			}
			set
			{
				pageView.Cursor = value;
			}
		}

		public void SetFocus()
		{
			pageView.Focus();
		}

		public void ReleaseCapture()
		{
			pageView.ReleaseMouseCapture();
		}

		public ImGearMouseTool MouseTool
		{
			get
			{
				return pageView.MouseTool;
			}
			set
			{
				pageView.MouseTool = value;
			}
		}

		public string CustomMarkController
		{
			get
			{
				return pageView.CustomMarkController;
			}
			 set
			{
				 pageView.CustomMarkController = value;
			}
		}

		/// <summary>
		/// Each settings getter from here follows one pattern: read the value from
		/// MouseToolSettings.Annotation, or return a fixed default when MouseToolSettings or its
		/// Annotation is null. Here the default opacity is 127.
		/// </summary>
		public byte GetCreatorOpacity()
		{
			if (pageView.MouseToolSettings != null)
			{
				if (pageView.MouseToolSettings.Annotation != null)
				{
					return pageView.MouseToolSettings.Annotation.CreatorOpacity;
				}
			}
			
			return 127;
		}

		/// <summary>
		/// Preview drawing is off when no settings exist.
		/// </summary>
		public bool DrawPreviewEnabled()
		{
			if (pageView.MouseToolSettings != null)
			{
				if (pageView.MouseToolSettings.Annotation != null)
				{
					return pageView.MouseToolSettings.Annotation.DrawPreview;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Default handle size is 8 when no annotation settings are present.
		/// </summary>
		public double HandleSize()
		{
			if (pageView.MouseToolSettings != null)
			{
				if (pageView.MouseToolSettings.Annotation != null)
				{
					return pageView.MouseToolSettings.Annotation.HandleSize;
				}
			}
			
			return 8;
		}

		/// <summary>
		/// True only when the configured interaction area is Image; Device, like missing settings,
		/// gives false.
		/// </summary>
		public bool IsImageInteraction()
		{
			if (pageView.MouseToolSettings != null)
			{
				if (pageView.MouseToolSettings.Annotation != null)
				{
					return pageView.MouseToolSettings.Annotation.InteractionArea == ImGearInteractionArea.Image;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Returns null when no settings exist, so callers must handle a missing default image.
		/// </summary>
		public ImGearPage DefaultImage()
		{
			if (pageView.MouseToolSettings != null)
			{
				if (pageView.MouseToolSettings.Annotation != null)
				{
					return pageView.MouseToolSettings.Annotation.DefaultImage;
				}
			}
			
			return null;
		}

		public bool IsPolylineAutoClose()
		{
			if (pageView.MouseToolSettings != null)
			{
				if (pageView.MouseToolSettings.Annotation != null)
				{
					return pageView.MouseToolSettings.Annotation.IsPolylineAutoCloseEnabled;
				}
			}
			
			return false;
		}

		public bool IsPolyMarkAutoRollback()
		{
			if (pageView.MouseToolSettings != null)
			{
				if (pageView.MouseToolSettings.Annotation != null)
				{
					return pageView.MouseToolSettings.Annotation.IsPolyMarkAutoRollbackEnabled;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Default point radius threshold is 50.
		/// </summary>
		public int PolyMarkPointRadius()
		{
			if (pageView.MouseToolSettings != null)
			{
				if (pageView.MouseToolSettings.Annotation != null)
				{
					return pageView.MouseToolSettings.Annotation.PolyMarkPointRadiusThreshold;
				}
			}
			
			return 50;
		}

		/// <summary>
		/// Default threshold is 2 × (π × 20), about 125.66, a double rather than the int used by
		/// PolyMarkPointRadius.
		/// </summary>
		public double PolyMarkAutoRollbackThreshold()
		{
			if (pageView.MouseToolSettings != null)
			{
				if (pageView.MouseToolSettings.Annotation != null)
				{
					return pageView.MouseToolSettings.Annotation.PolyMarkAutoRollbackThreshold;
				}
			}
			
			return 2 * (Math.PI * 20);
		}

		/// <summary>
		/// Default double-click threshold is 250.
		/// </summary>
		public int DoubleClickThreshold()
		{
			if (pageView.MouseToolSettings != null)
			{
				if (pageView.MouseToolSettings.Annotation != null)
				{
					return pageView.MouseToolSettings.Annotation.DoubleClickThreshold;
				}
			}
			
			return 250;
		}

		/// <summary>
		/// Unlike most flags here, the reset-tool and text-clipboard switches default to true when
		/// settings are absent.
		/// </summary>
		public bool IsResetToolEnabled()
		{
			if (pageView.MouseToolSettings != null)
			{
				if (pageView.MouseToolSettings.Annotation != null)
				{
					return pageView.MouseToolSettings.Annotation.IsResetToolEnabled;
				}
			}
			
			return true;
		}

		public bool IsTextClipboardEnabled()
		{
			if (pageView.MouseToolSettings != null)
			{
				if (pageView.MouseToolSettings.Annotation != null)
				{
					return pageView.MouseToolSettings.Annotation.IsTextClipboardEnabled;
				}
			}
			
			return true;
		}

		/// <summary>
		/// A null style is returned when no settings exist.
		/// </summary>
		public Style SelectionStyle()
		{
			if (pageView.MouseToolSettings != null)
			{
				if (pageView.MouseToolSettings.Annotation != null)
				{
					return pageView.MouseToolSettings.Annotation.SelectionStyle;
				}
			}
			
			return null;
		}

		/// <summary>
		/// The template cloners read MouseToolSettings.Annotation.Templates with no null checks, so
		/// those settings must be present. Each calls Clone on its template and uses an as-cast,
		/// which gives null if the clone is not of the expected mark class.
		/// </summary>
		public ImGearARTText CloneTextTemplate()
		{
			return pageView.MouseToolSettings.Annotation.Templates.Text.Clone() as ImGearARTText;
		}

		public ImGearARTRectangle CloneRectangleTemplate()
		{
			return pageView.MouseToolSettings.Annotation.Templates.Rectangle.Clone() as ImGearARTRectangle;
		}

		public ImGearARTEllipse CloneEllipseTemplate()
		{
			return pageView.MouseToolSettings.Annotation.Templates.Ellipse.Clone() as ImGearARTEllipse;
		}

		public ImGearARTLine CloneLineTemplate()
		{
			return pageView.MouseToolSettings.Annotation.Templates.Line.Clone() as ImGearARTLine;
		}

		public ImGearARTPolygon ClonePolygonTemplate()
		{
			return pageView.MouseToolSettings.Annotation.Templates.Polygon.Clone() as ImGearARTPolygon;
		}

		public ImGearARTPolyline ClonePolylineTemplate()
		{
			return pageView.MouseToolSettings.Annotation.Templates.Polyline.Clone() as ImGearARTPolyline;
		}

		public ImGearARTPolyRuler ClonePolyRulerTemplate()
		{
			return pageView.MouseToolSettings.Annotation.Templates.PolyRuler.Clone() as ImGearARTPolyRuler;
		}

		public ImGearARTPoint ClonePointTemplate()
		{
			return pageView.MouseToolSettings.Annotation.Templates.Point.Clone() as ImGearARTPoint;
		}

		public ImGearARTCurve CloneCurveTemplate()
		{
			return pageView.MouseToolSettings.Annotation.Templates.Curve.Clone() as ImGearARTCurve;
		}

		/// <summary>
		/// Freehand marks use the polyline mark class, so the Freehand template is cast to
		/// ImGearARTPolyline.
		/// </summary>
		public ImGearARTPolyline CloneFreehandTemplate()
		{
			return pageView.MouseToolSettings.Annotation.Templates.Freehand.Clone() as ImGearARTPolyline;
		}

		public ImGearARTImage CloneImageTemplate()
		{
			return pageView.MouseToolSettings.Annotation.Templates.Image.Clone() as ImGearARTImage;
		}

		public ImGearARTRuler CloneRulerTemplate()
		{
			return pageView.MouseToolSettings.Annotation.Templates.Ruler.Clone() as ImGearARTRuler;
		}

		public ImGearARTProtractor CloneProtractorTemplate()
		{
			return pageView.MouseToolSettings.Annotation.Templates.Protractor.Clone() as ImGearARTProtractor;
		}

		/// <summary>
		/// Held by the adapter itself and not forwarded to the view, so the view never sees changes
		/// made here.
		/// </summary>
		public ImGearARTMarkType MarkType
		{
			get;
			set;
		}

		public string Label
		{
			get;
		}

		/// <summary>
		/// Returns the view's in-progress annotation page, which can differ from the page held by
		/// the view's Page property.
		/// </summary>
		public ImGearARTPage GetInProgressPage()
		{
			return pageView.GetInProgressARTPage();
		}

		public void InvalidateAnnotations(bool immediate)
		{
			pageView.InvalidateAnnotations(immediate);
		}

		public ImGearRectangle ClientRectangle
		{
			get
			{
				return pageView.ClientRectangle;
			}
		}

		/// <summary>
		/// Gray is the fallback creator color when no annotation settings exist.
		/// </summary>
		public System.Windows.Media.Color GetCreatorColor()
		{
			if (pageView.MouseToolSettings != null)
			{
				if (pageView.MouseToolSettings.Annotation != null)
				{
					return pageView.MouseToolSettings.Annotation.CreatorColor;
				}
			}
			
			return System.Windows.Media.Colors.Gray;
		}

		/// <summary>
		/// The scroll-bar members pass the same ImGearScrollBarType straight to the view.
		/// GetScrollParams fills the caller's info through ref, and SetScrollParams forwards its
		/// redraw flag unchanged.
		/// </summary>
		public void EnableScrollBar(ImGearScrollBarType type, bool enable)
		{
			pageView.EnableScrollBar(type, enable);
		}

		public ImGearSize GetScrollBarDimensions(ImGearScrollBarType type)
		{
			return pageView.GetScrollBarDimensions(type);
		}

		public void GetScrollParams(ImGearScrollBarType type, ref ImGearScrollInfo info)
		{
			pageView.GetScrollParams(type, ref info);
		}

		public bool IsScrollBarVisible(ImGearScrollBarType type)
		{
			return pageView.IsScrollBarVisible(type);
		}

		public void SetScrollParams(ImGearScrollBarType type, ImGearScrollInfo info, bool redraw)
		{
			pageView.SetScrollParams(type, info, redraw);
		}

		public void ShowScrollBar(ImGearScrollBarType type, bool show)
		{
			pageView.ShowScrollBar(type, show);
		}

		/// <summary>
		/// Each command property returns whatever the view's property of the same name returns at
		/// the time of the get, without caching, so commands replaced on the view are seen here at
		/// once.
		/// </summary>
		public ICommand ZoomCommand
		{
			get
			{
				return pageView.ZoomCommand;
			}
		}

		public ICommand SetFitModeCommand
		{
			get
			{
				return pageView.SetFitModeCommand;
			}
		}

		public ICommand SetAntialiasCommand
		{
			get
			{
				return pageView.SetAntialiasCommand;
			}
		}

		public ICommand SetResampleCommand
		{
			get
			{
				return pageView.SetResampleCommand;
			}
		}

		public ICommand ShowMarkPropertiesWindowCommand
		{
			get
			{
				return pageView.ShowMarkPropertiesWindowCommand;
			}
		}

		public ICommand MarkCutCommand
		{
			get
			{
				return pageView.MarkCutCommand;
			}
		}

		public ICommand MarkCopyCommand
		{
			get
			{
				return pageView.MarkCopyCommand;
			}
		}

		public ICommand MarkPasteCommand
		{
			get
			{
				return pageView.MarkPasteCommand;
			}
		}

		public ICommand MarkDeleteCommand
		{
			get
			{
				return pageView.MarkDeleteCommand;
			}
		}

		public ICommand MarkBringToFrontCommand
		{
			get
			{
				return pageView.MarkBringToFrontCommand;
			}
		}

		public ICommand MarkSendToBackCommand
		{
			get
			{
				return pageView.MarkSendToBackCommand;
			}
		}

		/// <summary>
		/// The mark-property commands from here to the end of the region follow the same
		/// pass-through pattern; their parameters are interpreted by the view's own command logic.
		/// </summary>
		public ICommand SetMarkThicknessCommand
		{
			get
			{
				return pageView.SetMarkThicknessCommand;
			}
		}

		public ICommand SetMarkStartHeadTypeCommand
		{
			get
			{
				return pageView.SetMarkStartHeadTypeCommand;
			}
		}

		public ICommand SetMarkEndHeadTypeCommand
		{
			get
			{
				return pageView.SetMarkEndHeadTypeCommand;
			}
		}

		public ICommand SetMarkStyleCommand
		{
			get
			{
				return pageView.SetMarkStyleCommand;
			}
		}

		public ICommand SetMarkPrecisionCommand
		{
			get
			{
				return pageView.SetMarkPrecisionCommand;
			}
		}

		public ICommand SetMarkOrientationCommand
		{
			get
			{
				return pageView.SetMarkOrientationCommand;
			}
		}

		public ICommand SetMarkImageFitModeCommand
		{
			get
			{
				return pageView.SetMarkImageFitModeCommand;
			}
		}

		public ICommand SetMarkClosedCommand
		{
			get
			{
				return pageView.SetMarkClosedCommand;
			}
		}

		public ICommand SetMarkStartLengthCommand
		{
			get
			{
				return pageView.SetMarkStartLengthCommand;
			}
		}

		public ICommand SetMarkEndLengthCommand
		{
			get
			{
				return pageView.SetMarkEndLengthCommand;
			}
		}

		public ICommand SetMarkTextBorderShadingCommand
		{
			get
			{
				return pageView.SetMarkTextBorderShadingCommand;
			}
		}

		/// <summary>
		/// Adding a command to IArtContext means adding another pass-through getter here that reads
		/// the view's matching property.
		/// </summary>
		public ICommand SetMarkPinAlignmentCommand
		{
			get
			{
				return pageView.SetMarkPinAlignmentCommand;
			}
		}

		#endregion

	}
}
