using System;
using ImageGear.ART;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// Creates, selects and moves marks with the mouse for a <see cref="PageView"/>, through its <see cref="IArtContext"/>.
    /// </summary>
    internal class AnnotationModeController
    {
        private readonly IArtContext context;

        internal AnnotationModeController(IArtContext context)
        {
            this.context = context;
        }

        // Placeholder until issue 5 (annotations: drawing, creating and selecting marks) lands.
        internal void Refresh() { throw new NotImplementedException(); }
        internal void EnterEditMode() { throw new NotImplementedException(); }
        internal void EnterRunMode() { throw new NotImplementedException(); }
        internal void EnterViewMode() { throw new NotImplementedException(); }
        internal void CopyFrom_PointerDown(double x, double y) { throw new NotImplementedException(); }
        internal void CopyFrom_PointerMove(double x, double y) { throw new NotImplementedException(); }
        internal void CopyFrom_PointerUp(double x, double y) { throw new NotImplementedException(); }
        internal void OnToggleInProgress(bool inProgress) { throw new NotImplementedException(); }
        internal void OnToggleInHandPan(bool handPan) { throw new NotImplementedException(); }

        // Placeholder until issue 6 (mark commands, context menu and properties window) lands.
        internal IImGearMarkEditorWindow CreateEditorWindow(ImGearARTMark mark) { throw new NotImplementedException(); }
    }
}
