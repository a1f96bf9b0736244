/*
 * Declares the one contract through which annotation code reaches its host view: page and display
 * state, a WPF canvas with mouse capture and cursor, creation settings read through methods,
 * thirteen template-clone methods and a block of ICommand properties. Being an interface, it fixes
 * only signatures, and all behavior comes from the implementing view. It also inherits the members
 * of IImGearScrollableView.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ImageGear.ART;
using ImageGear.Core;
using ImageGear.Display;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// What the annotation services see of a <see cref="PageView"/>: its display, canvas, mouse, settings, mark templates and commands.
    /// </summary>
    internal interface IArtContext : IImGearScrollableView
    {
        /// <summary>
        /// The args go by ref, so the implementation may swap in a different
        /// ImGearMarkCreatingEventArgs instance, and the caller then reads that replacement rather
        /// than its own object.
        /// </summary>
        void HandleMarkCreating(ref ImGearMarkCreatingEventArgs args);
        ImGearPage Page { get; set; }
        ImGearPresentationPageDisplay Display { get; set; }
        ImGearZoomInfo GetZoomInfo();
        void InvalidateCommands();
        /// <summary>
        /// This and ApplyMenuState take MenuItem by ref, so a call can hand back a different
        /// MenuItem object than the one passed in.
        /// </summary>
        void BindCheckedToCommandParameter(ref MenuItem menuItem);
        object BuildContextMenuItem(object item);
        void ApplyMenuState(ref MenuItem menuItem);
        /// <summary>
        /// Takes object because ICommand passes its parameter untyped; the result is always an int,
        /// so the conversion rule lives in the implementation.
        /// </summary>
        int ParseIntParameter(object value);
        Canvas Canvas { get; }
        double ViewWidth { get; }
        double ViewHeight { get; }
        void CaptureMouse();
        Cursor Cursor { get; set; }
        void SetFocus();
        void ReleaseCapture();
        ImGearMouseTool MouseTool { get; set; }
        string CustomMarkController { get; set; }
        /// <summary>
        /// Returns a byte, so the opacity is limited to the range 0 to 255.
        /// </summary>
        byte GetCreatorOpacity();
        bool DrawPreviewEnabled();
        double HandleSize();
        bool IsImageInteraction();
        ImGearPage DefaultImage();
        bool IsPolylineAutoClose();
        bool IsPolyMarkAutoRollback();
        int PolyMarkPointRadius();
        double PolyMarkAutoRollbackThreshold();
        int DoubleClickThreshold();
        bool IsResetToolEnabled();
        bool IsTextClipboardEnabled();
        Style SelectionStyle();
        /// <summary>
        /// Each Clone method returns its own mark type, except that the freehand template comes
        /// back as an ImGearARTPolyline, the same type as the polyline template.
        /// </summary>
        ImGearARTText CloneTextTemplate();
        ImGearARTRectangle CloneRectangleTemplate();
        ImGearARTEllipse CloneEllipseTemplate();
        ImGearARTLine CloneLineTemplate();
        ImGearARTPolygon ClonePolygonTemplate();
        ImGearARTPolyline ClonePolylineTemplate();
        ImGearARTPolyRuler ClonePolyRulerTemplate();
        ImGearARTPoint ClonePointTemplate();
        ImGearARTCurve CloneCurveTemplate();
        ImGearARTPolyline CloneFreehandTemplate();
        ImGearARTImage CloneImageTemplate();
        ImGearARTRuler CloneRulerTemplate();
        ImGearARTProtractor CloneProtractorTemplate();
        ImGearARTMarkType MarkType { get; set; }
        string Label { get; }
        ImGearARTPage GetInProgressPage();
        void InvalidateAnnotations(bool immediate);
        System.Windows.Media.Color GetCreatorColor();
        ICommand ZoomCommand { get; }
        ICommand SetFitModeCommand { get; }
        ICommand SetAntialiasCommand { get; }
        ICommand SetResampleCommand { get; }
        ICommand ShowMarkPropertiesWindowCommand { get; }
        ICommand MarkCutCommand { get; }
        ICommand MarkCopyCommand { get; }
        ICommand MarkPasteCommand { get; }
        ICommand MarkDeleteCommand { get; }
        ICommand MarkBringToFrontCommand { get; }
        ICommand MarkSendToBackCommand { get; }
        ICommand SetMarkThicknessCommand { get; }
        ICommand SetMarkStartHeadTypeCommand { get; }
        ICommand SetMarkEndHeadTypeCommand { get; }
        ICommand SetMarkStyleCommand { get; }
        ICommand SetMarkPrecisionCommand { get; }
        ICommand SetMarkOrientationCommand { get; }
        ICommand SetMarkImageFitModeCommand { get; }
        ICommand SetMarkClosedCommand { get; }
        ICommand SetMarkStartLengthCommand { get; }
        ICommand SetMarkEndLengthCommand { get; }
        ICommand SetMarkTextBorderShadingCommand { get; }
        ICommand SetMarkPinAlignmentCommand { get; }
    }
}
