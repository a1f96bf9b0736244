using System;

namespace ImageGear.Windows.Controls
{
    public partial class PageView
    {
        // Placeholders until issue 4 (the viewing mouse tools) lands.
        private void OnMouseToolChanged(ImGearMouseTool mouseTool, bool annotationMode) { throw new NotImplementedException(); }
        private void UpdateMagnifierView() { throw new NotImplementedException(); }
    }
}
