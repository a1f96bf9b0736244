namespace ImageGear.Windows.Controls
{
	/// <summary>
	/// Specifies the current mouse tool in the PageView control, and allows the control to interpret events from the mouse.
	/// </summary>
	public enum ImGearMouseTool
	{
		/// <summary>
		/// No mouse tool is active.
		/// </summary>
		None = 0,

		/// <summary>
		/// Hand pan tool for panning the image.
		/// </summary>
		HandPan = 1,

		/// <summary>
		/// Selection tool for making selections.
		/// </summary>
		Select = 2,

		/// <summary>
		/// Zoom rectangle tool for zooming into parts of the image.
		/// </summary>
		RectangleZoom = 3,

		/// <summary>
		/// Zoom in tool for zooming into the image when the image is clicked.
		/// </summary>
		ZoomIn = 4,

		/// <summary>
		/// Zoom out tool for zooming out of the image when the image is clicked.
		/// </summary>
		ZoomOut = 5,

		/// <summary>
		/// Magnifier tool for magnifying parts of the image.
		/// </summary>
		Magnifier = 6,

		/// <summary>
		/// Mark selection tool for selecting marks in the image.
		/// </summary>
		SelectMark = 7,

		/// <summary>
		/// Rectangle mark creating tool.
		/// </summary>
		CreateRectangleMark = 8,

		/// <summary>
		/// Ellipse mark creating tool.
		/// </summary>
		CreateEllipseMark = 9,

		/// <summary>
		/// Line mark creating tool.
		/// </summary>
		CreateLineMark = 10,

		/// <summary>
		/// Polyline mark creating tool.
		/// </summary>
		CreatePolylineMark = 11,

		/// <summary>
		/// Freehand mark creating tool.
		/// </summary>
		CreateFreehandMark = 12,

		/// <summary>
		/// Polygon mark creating tool.
		/// </summary>
		CreatePolygonMark = 13,

		/// <summary>
		/// Text mark creating tool.
		/// </summary>
		CreateTextMark = 14,

		/// <summary>
		/// Ruler mark creating tool.
		/// </summary>
		CreateRulerMark = 15,

		/// <summary>
		/// PolyRuler mark creating tool.
		/// </summary>
		CreatePolyRulerMark = 16,

		/// <summary>
		/// Point mark creating tool.
		/// </summary>
		CreatePointMark = 17,

		/// <summary>
		/// Curve mark creating tool.
		/// </summary>
		CreateCurveMark = 18,

		/// <summary>
		/// Image mark creating tool.
		/// </summary>
		CreateImageMark = 19,

		/// <summary>
		/// Protractor mark creating tool.
		/// </summary>
		CreateProtractorMark = 20,

		/// <summary>
		/// Custom mark creating tool.
		/// </summary>
		CreateCustomMark = 21,
	}
}
