namespace ImageGear.Windows.Controls
{
	/// <summary>
	/// Specifies the current mouse tool in the PageView control, and allows the control to interpret events from the mouse.
	/// </summary>
	public enum ImGearPageViewToolbarMouseTool
	{
		/// <summary>
		/// Custom tool. Keeps mouse tool that was set before.
		/// </summary>
		Custom = 0,
		
		/// <summary>
		/// No mouse tool is active.
		/// </summary>
		None = 1,

		/// <summary>
		/// Hand pan tool for panning the image.
		/// </summary>
		HandPan = 2,

		/// <summary>
		/// Selection tool for making selections.
		/// </summary>
		Select = 3,

		/// <summary>
		/// Zoom rectangle tool for zooming into parts of the image.
		/// </summary>
		RectangleZoom = 4,

		/// <summary>
		/// Zoom in tool for zooming into the image when the image is clicked.
		/// </summary>
		ZoomIn = 5,

		/// <summary>
		/// Zoom out tool for zooming out of the image when the image is clicked.
		/// </summary>
		ZoomOut = 6,

		/// <summary>
		/// Magnifier tool for magnifying parts of the image.
		/// </summary>
		Magnifier = 7,

		/// <summary>
		/// Mark selection tool for selecting marks in the image.
		/// </summary>
		SelectMark = 8,

		/// <summary>
		/// Rectangle mark creating tool.
		/// </summary>
		CreateRectangleMark = 9,

		/// <summary>
		/// Ellipse mark creating tool.
		/// </summary>
		CreateEllipseMark = 10,

		/// <summary>
		/// Line mark creating tool.
		/// </summary>
		CreateLineMark = 11,

		/// <summary>
		/// Polyline mark creating tool.
		/// </summary>
		CreatePolylineMark = 12,

		/// <summary>
		/// Freehand mark creating tool.
		/// </summary>
		CreateFreehandMark = 13,

		/// <summary>
		/// Polygon mark creating tool.
		/// </summary>
		CreatePolygonMark = 14,

		/// <summary>
		/// Text mark creating tool.
		/// </summary>
		CreateTextMark = 15,

		/// <summary>
		/// Ruler mark creating tool.
		/// </summary>
		CreateRulerMark = 16,

		/// <summary>
		/// PolyRuler mark creating tool.
		/// </summary>
		CreatePolyRulerMark = 17,

		/// <summary>
		/// Point mark creating tool.
		/// </summary>
		CreatePointMark = 18,

		/// <summary>
		/// Curve mark creating tool.
		/// </summary>
		CreateCurveMark = 19,

		/// <summary>
		/// Image mark creating tool.
		/// </summary>
		CreateImageMark = 20,

		/// <summary>
		/// Protractor mark creating tool.
		/// </summary>
		CreateProtractorMark = 21,

		/// <summary>
		/// Custom mark creating tool.
		/// </summary>
		CreateCustomMark = 22,
	}
}
