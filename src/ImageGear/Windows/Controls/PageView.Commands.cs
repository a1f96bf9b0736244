/*
 * Wires the page view to its display's events and exposes its view commands: zoom, fit mode,
 * antialiasing, resampling, scaling choice and mark cut, show properties, and copy.
 * SubscribeDisplayEvents attaches scroll, zoom and LUT handlers, then cascades into the annotation
 * page, the DICOM settings with their summary LUT, and the channel collection with each of its
 * channels. The notifier handlers re-run the matching part of that cascade when a display property
 * is replaced. Most handlers end in UpdateIfAutomatic. Each command is built once on first read of
 * its property and cached in a field, and its callback acts on Display.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ImageGear.Core;
using ImageGear.Display;
using ImageGear.ART;



namespace ImageGear.Windows.Controls
{
public partial class PageView
: Control, IImGearCommandManager, IImGearScrollableView
{
  #region Event handler methods

  /// <summary>
  /// Every subscription below removes the handler before adding it, so calling this again after a
  /// property changes does not stack a second copy of each handler. With no Display, nothing is
  /// attached, including the nested annotation, DICOM and channel handlers.
  /// </summary>
  private void SubscribeDisplayEvents()
  {
    if (Display != null)
    {
      Display.PageScrolled -= Display_PageScrolled;
      Display.PageZoomed -= Display_PageZoomed;
      Display.LUTUpdated -= Display_LUTUpdated;


      Display.PageScrolled += Display_PageScrolled;
      Display.PageZoomed += Display_PageZoomed;
      Display.LUTUpdated += Display_LUTUpdated;

      // These run only inside the Display check, so the nested helpers can read Display without
      // testing it for null themselves.
      SubscribeArtPageEvents();
      SubscribeDicomEvents();

      SubscribeChannelsEvents();
    }
  }

  private void SubscribeArtPageEvents()
  {
    // All five mark events are re-attached together, so the view follows marks on whichever
    // annotation page is current.
    if (Display.ARTPage != null)
    {
      (Display.ARTPage as ImGearARTPage).MarkChanged -= ARTPage_MarkChanged;
      (Display.ARTPage as ImGearARTPage).MarkAdded -= ARTPage_MarkAdded;
      (Display.ARTPage as ImGearARTPage).MarkRemoved -= ARTPage_MarkRemoved;
      (Display.ARTPage as ImGearARTPage).MarkZOrderChanged -= ARTPage_MarkZOrderChanged;
      (Display.ARTPage as ImGearARTPage).MarkSelectionChanged -= ARTPage_MarkSelectionChanged;

      (Display.ARTPage as ImGearARTPage).MarkChanged += ARTPage_MarkChanged;
      (Display.ARTPage as ImGearARTPage).MarkAdded += ARTPage_MarkAdded;
      (Display.ARTPage as ImGearARTPage).MarkRemoved += ARTPage_MarkRemoved;
      (Display.ARTPage as ImGearARTPage).MarkZOrderChanged += ARTPage_MarkZOrderChanged;
      (Display.ARTPage as ImGearARTPage).MarkSelectionChanged += ARTPage_MarkSelectionChanged;
    }
  }

  /// <summary>
  /// Attaching the summary LUT handler here means a settings object that arrives with a LUT already
  /// in place is covered without a separate notification.
  /// </summary>
  private void SubscribeDicomEvents()
  {
    if (Display.DICOMDisplaySettings != null)
    {
      Display.DICOMDisplaySettings.DisplaySummaryLUTUpdated -= DICOMDisplaySettings_DisplaySummaryLUTUpdated;
      Display.DICOMDisplaySettings.DisplaySummaryLUTUpdated += DICOMDisplaySettings_DisplaySummaryLUTUpdated;

      SubscribeSummaryLutEvents();
    }
  }

  private void SubscribeSummaryLutEvents()
  {
    // This is reached only when DICOMDisplaySettings is non-null, because both callers test it
    // first.
    if (Display.DICOMDisplaySettings.DisplaySummaryLUT != null)
    {
      Display.DICOMDisplaySettings.DisplaySummaryLUT.PropertyChanged -= DisplaySummaryLUT_PropertyChanged;
      Display.DICOMDisplaySettings.DisplaySummaryLUT.PropertyChanged += DisplaySummaryLUT_PropertyChanged;
    }
  }

  private void DisplaySummaryLUT_PropertyChanged(object sender, PropertyChangedEventArgs e)
  {
    UpdateIfAutomatic();
  }

  private void SubscribeChannelsEvents()
  {
    if (Display.Channels != null)
    {
      Display.Channels.PropertyChanged -= Channels_PropertyChanged;
      Display.Channels.PropertyChanged += Channels_PropertyChanged;

      SubscribeEachChannelEvents();
    }
  }

  /// <summary>
  /// This is called again whenever the channel collection reports a change. Channels already
  /// attached are detached and re-attached, so each channel keeps exactly one handler and newly
  /// added channels gain one.
  /// </summary>
  private void SubscribeEachChannelEvents()
  {
    if (Display.Channels == null)
      return;

    // Count is read on each pass, so the loop covers exactly the channels present when it runs.
    for (int i = 0; i < Display.Channels.Count; ++i)
    {
      Display.Channels[i].PropertyChanged -= Channel_PropertyChanged;
      Display.Channels[i].PropertyChanged += Channel_PropertyChanged;
    }
  }

  private void Channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
  {
    UpdateIfAutomatic();
  }

  /// <summary>
  /// The handlers are re-attached before the update, so a channel added to the collection is
  /// already listened to when the view redraws.
  /// </summary>
  private void Channels_PropertyChanged(object sender, PropertyChangedEventArgs e)
  {
    SubscribeEachChannelEvents();
    UpdateIfAutomatic();
  }

  void ARTPage_MarkSelectionChanged(object sender, ImGearARTMarkEventArgs e)
  {
    OnMarkSelectionChanged(e);
  }

  void ARTPage_MarkZOrderChanged(object sender, ImGearARTMarkEventArgs e)
  {
    OnMarkZOrderChanged(e);
  }

  void ARTPage_MarkRemoved(object sender, ImGearARTMarkEventArgs e)
  {
    // The requery notification is raised before the mark event is forwarded. Adding or removing a
    // mark is the only mark change here that triggers it.
    OnRequerySuggested(EventArgs.Empty);
    OnMarkRemoved(e);
  }

  void ARTPage_MarkChanged(object sender, ImGearARTMarkEventArgs e)
  {
    OnMarkChanged(e);
  }

  void ARTPage_MarkAdded(object sender, ImGearARTMarkEventArgs e)
  {
    OnRequerySuggested(EventArgs.Empty);
    OnMarkAdded(e);
  }

  void Display_PageZoomed(object sender, EventArgs e)
  {
    OnPageZoomed(e);
  }

  void Display_PageScrolled(object sender, EventArgs e)
  {
    OnPageScrolled(e);
  }

  /// <summary>
  /// This event handler will be fired each time
  /// when display is updated.
  /// </summary>
  void Display_LUTUpdated(object sender, EventArgs e)
  {
    UpdateIfAutomatic();
  }

  void DICOMDisplaySettings_DisplaySummaryLUTUpdated(object sender, EventArgs e)
  {
    UpdateIfAutomatic();
  }

  void notifier_ValueChanged(object sender, EventArgs e)
  {
    UpdateIfAutomatic();
  }

  /// <summary>
  /// A replaced annotation page needs its mark handlers re-attached, and the commands are asked to
  /// re-query.
  /// </summary>
  void notifier_ARTPageValueChanged(object sender, EventArgs e)
  {
    OnRequerySuggested(EventArgs.Empty);
    SubscribeArtPageEvents();
    UpdateIfAutomatic();
  }

  void notifier_PageValueChanged(object sender, EventArgs e)
  {
    // The annotation mode controller is refreshed only when annotations are available, so it is
    // not touched otherwise.
    if (AnnotationsAreAvailable())
      RefreshAnnotationModeController();

    // The remaining steps run only when the underlying display is an ImGearPageDisplay. For any
    // other display, neither the channel resubscription nor the update happens.
    if (Display.InternalUseOnly() is ImGearPageDisplay)
    {
      ImGearPageDisplay pageDisplay = Display.InternalUseOnly() as ImGearPageDisplay;
      // The channels are copied from the page display only when it has some, so a page without
      // channels leaves the existing Display.Channels in place.
      if (pageDisplay.Channels != null)
        Display.Channels = pageDisplay.Channels;

      SubscribeChannelsEvents();

      UpdateIfAutomatic();
    }
  }

  /// <summary>
  /// The DICOM settings object may have been swapped, so its handlers and its summary LUT handler
  /// are attached again before the redraw.
  /// </summary>
  void notifier_DicomValueChanged(object sender, EventArgs e)
  {
    SubscribeDicomEvents();
    UpdateIfAutomatic();
  }

  void notifier_DisplaySummaryLUTValueChanged(object sender, EventArgs e)
  {
    // This needs DICOMDisplaySettings to be present. Otherwise neither the resubscription nor the
    // update happens.
    if (Display.DICOMDisplaySettings != null)
    {
      SubscribeSummaryLutEvents();

      UpdateIfAutomatic();
    }
  }


  #endregion

  #region Methods

  private void RefreshAnnotationModeController()
  {
    annotationModeController.Refresh();
  }

 
  #endregion

  #region Zoom

  /// <summary>
  /// Converts a command parameter to an int. An int is used as is, and a string goes through
  /// int.Parse, so a non-numeric string throws. Any other type, null included, yields 1. Any
  /// negative result becomes -1. For example, "250" gives 250, "-7" gives -1, and a boolean gives
  /// 1.
  /// </summary>
  internal int ParseIntParameter(object parameter)
  {
    int value = 1;
    if (parameter is int)
    {
      value = (int)parameter;
    }
    else if (parameter is string)
    {
      value = int.Parse((string)parameter);
    }
    if (value < 0)
    {
      return -1;
    }

    return value;
  }

  /// <summary>
  /// Command execution callback for ZoomCommand
  /// </summary>
  /// <param name="parameter">The parameter of the command
  /// the value of 100 stays for 100% zoom
  /// 0 - disables the command</param>
  private void ApplyZoom( object parameter )
  {
    // Only positive values change the zoom, so 0 and every negative input, which the parser
    // reduces to -1, leave the display as it was.
    int zoom = ParseIntParameter(parameter);

    if (zoom > 0)
    {
      ImGearZoomInfo zoomInfo = new ImGearZoomInfo();

      // Both axes are marked fixed so the value below is used as an explicit scale, not recomputed
      // from the fit mode.
      zoomInfo.Horizontal.Fixed = true;
      zoomInfo.Vertical.Fixed = true;
      // Converts a percentage to a factor on both axes. For example, 150 becomes 1.5 and 25
      // becomes 0.25.
      zoomInfo.Vertical.Value = zoomInfo.Horizontal.Value = zoom / 100.0;

      Display.UpdateZoomFrom(zoomInfo);
      Update();
    }
  }

  bool CanApplyZoom(object parameter)
  {
    return Display != null;
  }

  /// <summary>
  /// Handles Zoom command execution.
  /// </summary>
  /// 
  public ICommand ZoomCommand
  {
    get
    {
      if (zoomCommand == null)
      {
        // The command is created on the first read of the property and then reused. It can execute
        // whenever Display exists.
        zoomCommand = new ImGearDelegateCommand(new Action<object>(ApplyZoom),
          new ImGearFunc<object, bool>(CanApplyZoom)
          , this);
      }
      return zoomCommand;
    }
  }
  #endregion

  #region FitMode

  /// <summary>
  /// Command execution callback for SetFitModeCommand
  /// </summary>
  /// <param name="parameter">The parameter of the command
  /// The value must belongs to the ImGearFitModes enumeration
  /// </param>
  private void ApplyFitMode(object parameter)
  {
    // Parameters that are not ImGearFitModes values are ignored entirely. No zoom change or update
    // happens for them.
    if (parameter is ImGearFitModes)
    {
      ImGearFitModes fitMode = (ImGearFitModes)parameter;

      ImGearZoomInfo zoomInfo = new ImGearZoomInfo();
      // The zoom is unfixed first, so a scale set earlier by the zoom command no longer overrides
      // the fit mode chosen next.
      zoomInfo.Horizontal.Fixed = false;
      zoomInfo.Vertical.Fixed = false;
      Display.UpdateZoomFrom(zoomInfo);

      // Only the four listed modes are copied into the layout. Any other enum value still leaves
      // the zoom unfixed and triggers an update, but keeps the previous fit mode.
      switch (fitMode)
      {
        case ImGearFitModes.ImFitNone:
          { Display.Layout.FitMode = ImGearFitModes.ImFitNone; } break;
        case ImGearFitModes.ImFitToWidth:
          { Display.Layout.FitMode = ImGearFitModes.ImFitToWidth; } break;
        case ImGearFitModes.ImFitToPage:
          { Display.Layout.FitMode = ImGearFitModes.ImFitToPage; } break;
        case ImGearFitModes.ImFitToHeight:
          { Display.Layout.FitMode = ImGearFitModes.ImFitToHeight; } break;
      } /* end of switch( fitMode ) */
      Update();
    } /* end of if( parameter is ImGearFitModes ) */
  }

  bool CanApplyFitMode(object parameter)
  {
    return Display != null;
  }

  /// <summary>
  /// Handles SetFitModeCommand command execution.
  /// </summary>
  public ICommand SetFitModeCommand
  {
    get
    {
      if (fitModeCommand == null)
      {
        fitModeCommand = new ImGearDelegateCommand(new Action<object>(ApplyFitMode),
                                                    new ImGearFunc<object, bool>(CanApplyFitMode)
                                                    , this);
      }
      return fitModeCommand;
    }
  }

  #endregion

  #region Antialiasing

  /// <summary>
  /// Command execution callback for SetAntialiasCommand
  /// </summary>
  /// <param name="parameter">Boolean value.
  /// 
  /// true shows that antialiasing need to be enabled
  /// false - antialiasing will be disabled
  /// </param>
  private void ApplyAntialias( object parameter )
  {
    if( parameter is Boolean )
    {
      bool isActivated = (bool)parameter;

      // Frequency-domain antialiasing is switched on or off for both the grayscale and the color
      // settings, so the two never differ after this command.
      if (isActivated)
      {
        Display.AntiAliasing.Method = ImGearAliasModes.ImAntiAliasFrequencyDomain;
        Display.ColorAntiAliasing.Method = ImGearColorAliasModes.ImAntiAliasFrequencyDomain;
      }
      else
      {
        Display.AntiAliasing.Method = ImGearAliasModes.ImAntiAliasNone;
        Display.ColorAntiAliasing.Method = ImGearColorAliasModes.ImColorAntiAliasNone;
      }
      Update();
    }
  }

  bool CanApplyAntialias( object parameter )
  {
    return Display != null;
  }

  /// <summary>
  /// Handles SetAntialiasCommand command execution.
  /// </summary>
  public ICommand SetAntialiasCommand
  {
    get
    {
      if( antialiasCommand == null )
      {
        antialiasCommand = new ImGearDelegateCommand(
          new Action<object>(ApplyAntialias),
          new ImGearFunc<object, bool>(CanApplyAntialias)
          , this);
      }
      return antialiasCommand;
    }
  }
  #endregion

  #region Resampling

  /// <summary>
  /// Command execution callback for SetResampleCommand
  /// </summary>
  /// <param name="parameter">Boolean value.
  /// 
  /// true shows that resample need to be enabled
  /// false - resampling will be disabled
  /// </param>
  private void ApplyResample( object parameter )
  {
    if( parameter is Boolean )
    {
      bool active = (bool)parameter;
      // A true parameter selects frequency-domain resampling, and false turns resampling off.
      // Non-boolean parameters are ignored.
      Display.Resampling.Method = active ? ImageGear.Display.ImGearResampleModes.ImResampleFrequencyDomain : ImGearResampleModes.ImResampleNone;
      Update();
    }
  }

  bool CanApplyResample( object parameter )
  {
    return Display != null;
  }

  /// <summary>
  /// Handles SetResampleCommand command execution.
  /// </summary>
  public ICommand SetResampleCommand
  {
    get
    {
      if( resampleCommand == null )
      {
        resampleCommand = new ImGearDelegateCommand(
          new Action<object>(ApplyResample),
          new ImGearFunc<object, bool>(CanApplyResample)
          , this);
      }
      return resampleCommand;
    }
  }
  #endregion Resampling

  #region ImageGearScaling
  /// <summary>
  /// Command execution callback for SetImageGearScalingCommand
  /// </summary>
  private void UseNativeScaling(object parameter)
  {
    // A new settings object is assigned on each run, so any changes made to the previous scale
    // settings object are dropped.
    ImageScaleSettings = new ImGearNativeDisplayScaleSettings();
    Update();
  }

  bool CanUseNativeScaling(object parameter)
  {
    return Display != null;
  }

  /// <summary>
  /// Handles SetImageGearScalingCommand command execution.
  /// </summary>
  public ICommand SetImageGearScalingCommand
  {
    get
    {
      if (imageGearScalingCommand == null)
      {
        imageGearScalingCommand = new ImGearDelegateCommand(
          new Action<object>(UseNativeScaling),
          new ImGearFunc<object, bool>(CanUseNativeScaling)
          , this);
      }
      return imageGearScalingCommand;
    }
  }
  #endregion ImageGearScaling

  #region WPFScaling
  /// <summary>
  /// Command execution callback for SetWPFScalingCommand
  /// </summary>
  private void UseWpfScaling(object parameter)
  {
    // This mirrors the native scaling command but installs the WPF scaling settings.
    ImageScaleSettings = new ImGearWpfDisplayScaleSettings();
    Update();
  }

  bool CanUseWpfScaling(object parameter)
  {
    return Display != null;
  }

  /// <summary>
  /// Handles SetWPFScalingCommand command execution.
  /// </summary>
  public ICommand SetWPFScalingCommand
  {
    get
    {
      if (wpfScalingCommand == null)
      {
        wpfScalingCommand = new ImGearDelegateCommand(
          new Action<object>(UseWpfScaling),
          new ImGearFunc<object, bool>(CanUseWpfScaling)
          , this);
      }
      return wpfScalingCommand;
    }
  }
  #endregion WPFScaling

  #region ShowMarkPropertiesWindow
  /// <summary>
  /// Command execution callback for ShowMarkPropertiesWindowCommand
  /// </summary>
  private void ShowMarkPropertiesFromMenu(object parameter)
  {
    // The command acts only when a context menu exists and annotations are available.
    if (contextMenu != null && AnnotationsAreAvailable())
    {
      // The menu's top-left corner, converted to screen coordinates, becomes the editor position.
      // The null mark makes ShowMarkPropertiesWindow use the highlighted mark.
      Point menuCoordinates = contextMenu.PointToScreen(new Point(0, 0));
      ShowMarkPropertiesWindow(null, menuCoordinates);
    }
  }

  /// <summary>
  /// Command availability depends only on a display and an annotation page existing. Whether a mark
  /// is highlighted is checked only at execution time.
  /// </summary>
  bool CanShowMarkProperties(object parameter)
  {
    if (Display == null)
      return false;

    if (Display.ARTPage == null)
      return false;

    return true;
  }

  /// <summary>
  /// Handles ShowMarkPropertiesWindowCommand command execution.
  /// </summary>
  public ICommand ShowMarkPropertiesWindowCommand
  {
    get
    {
      if (markPropertiesWindowCommand == null)
      {
        markPropertiesWindowCommand = new ImGearDelegateCommand(
          new Action<object>(ShowMarkPropertiesFromMenu),
          new ImGearFunc<object, bool>(CanShowMarkProperties)
          , this);
      }
      return markPropertiesWindowCommand;
    }
  }

  /// <summary>
  /// When no mark is given, the highlighted mark of the active annotation is used. If there is
  /// none, the method returns without showing anything.
  /// </summary>
  public void ShowMarkPropertiesWindow(ImGearARTMark mark, Point position)
  {
    if (mark == null)
    {
      if (activeAnnotation != null)
        mark = activeAnnotation.GetHighlightedMark();

      if (mark == null)
        return;
    }

    // The annotation mode controller decides which editor fits the mark. A null result means no
    // editor is available, and nothing is shown.
    IImGearMarkEditorWindow win = annotationModeController.CreateEditorWindow(mark);
    if (win == null)
      return;

    // Only MarkEditorWindow receives the page's image resolution, so other editor types are shown
    // without it.
    if (win is MarkEditorWindow)
      ( win as MarkEditorWindow ).PageResolution = Display.Page.DIB.ImageResolution;

    // The context menu is closed before the editor appears, so the two are not open at once.
    if (contextMenu != null)
      contextMenu.IsOpen = false;

    win.Show( mark, new Point( position.X, position.Y ) );
  }

  #endregion ShowMarkPropertiesWindow

  #region CutMark
  /// <summary>
  /// Command execution callback for CutMarkCommand
  /// </summary>
  private void CutMarks(object parameter)
  {
    // Cutting happens only when annotations are available and an active annotation exists.
    // Otherwise the command does nothing.
    if (AnnotationsAreAvailable())
    {
      CutSelectedMarks();
    }
  }

  private void CutSelectedMarks()
  {
    if (activeAnnotation != null)
      activeAnnotation.CutSelectedMarks();
  }

  bool CanCutMarks(object parameter)
  {
    if (Display == null)
      return false;

    if (Display.ARTPage == null)
      return false;

    return true;
  }

  /// <summary>
  /// Handles MarkCutCommand command execution.
  /// </summary>
  public ICommand MarkCutCommand
  {
    get
    {
      if (markCutCommand == null)
      {
        markCutCommand = new ImGearDelegateCommand(
          new Action<object>(CutMarks),
          new ImGearFunc<object, bool>(CanCutMarks)
          , this);
      }
      return markCutCommand;
    }
  }
  #endregion CutMark

  #region CopyMarks

  /// <summary>
  /// This follows the same pattern as cutting: it is gated on annotations being available and
  /// delegated to the active annotation when one exists.
  /// </summary>
  private void CopyMarks(object parameter)
  {
    if (AnnotationsAreAvailable())
    {
      CopySelectedMarks();
    }
  }

  private void CopySelectedMarks()
  {
    if (activeAnnotation != null)
      activeAnnotation.CopySelectedMarks();
  }

  /// <summary>
  /// As with cutting, the command is enabled whenever a display with an annotation page exists,
  /// even if no marks are selected.
  /// </summary>
  bool CanCopyMarks(object parameter)
  {
    if (Display == null)
      return false;

    if (Display.ARTPage == null)
      return false;

    return true;
  }

  #endregion CopyMarks
}
}
