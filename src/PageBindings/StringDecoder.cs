/*
 * Maps integer ids to fixed strings through two static tables. Each table is a dictionary filled
 * once, when its class is first used, and only read afterwards. DecodeString reads the first table
 * and GetString reads the second. The two tables share many id numbers but mostly give different
 * text for them, so an id means something only together with the method that looks it up.
 */
using System.Collections.Generic;

namespace PageBindings
{
	/// <summary>
	/// The string table of the control library: property names, binding paths and messages by id.
	/// </summary>
	internal static class StringDecoder
	{
		/// <summary>
		/// The ids are not contiguous, and the same text appears under several ids, as with
		/// "Orientation" and "FitMode". Repeated text causes no conflict, but a repeated id would:
		/// the initializer adds entries one by one, so a second Add of an existing key throws when
		/// the class is first used.
		/// </summary>
		private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
		{
			{ 769315584, "MaxRow" }, { 769315585, "MaxColumn" }, { 769315586, "MinRow" }, { 769315587, "MinColumn" },
			{ 769315588, "BottomBound" }, { 769315589, "RightBound" }, { 769315590, "TopBound" }, { 769315591, "LeftBound" },
			{ 769315592, "RowIndex" }, { 769315593, "ColumnIndex" }, { 769315594, "CurrentRow" }, { 769315595, "ViewportColumn" },
			{ 769315596, "IsAutoScrollEnabled" }, { 769315597, "ZoomFactor" }, { 769315598, "AlignmentHMode" }, { 769315599, "AlignmentVMode" },
			{ 769315600, "ColorAliasMode" }, { 769315601, "ClipRectangle" }, { 769315602, "Orientation" }, { 769315604, "Channels" },
			{ 769315605, "Background" }, { 769315606, "OrientationMode" }, { 769315607, "Rotation" }, { 769315608, "RotationStep" },
			{ 769315609, "Orientation" }, { 769315610, "HoverMarkIndex" }, { 769315611, "ActiveMarkIndex" }, { 769315612, "ClipRectangle" },
			{ 769315613, "SelectedMarkIndex" }, { 769315614, "ResampleMode" }, { 769315615, "Method" },
			{ 769315626, "" }, { 769315627, "MouseTool" },
			{ 769315632, "FitMode" }, { 769315633, "FitMode" }, { 769315634, "MaxCachedPages" }, { 769315635, "Threshold" },
			{ 769315636, "AliasMode" }, { 769315637, "LookupTable" }, { 769315638, "LUT" }, { 769315639, "DICOMDisplaySettings" },
			{ 769315640, "Page" }, { 769315641, "ARTPage" },
			{ 769315680, "The index is out of range." },
			{ 769315682, "IsHandPanEnabled" }, { 769315683, "IsMouseWheelScrollEnabled" }, { 769315684, "CreateNewPageDisplayForImage" },
			{ 769315685, "OpenDocument" }, { 769315686, "OpenAnnotations" }, { 769315687, "DefaultPageNumber" }, { 769315688, "DragDropOpen" },
			{ 769315689, "OpenImages" }, { 769315690, "AnnotationMode" }, { 769315691, "MouseToolSettings" }, { 769315692, "OrientationFallback" },
			{ 769315693, "Display" }, { 769315694, "OrientationMode" }, { 769315695, "Rotation" },
			{ 769315707, "ScrollDirection" }
		};

		public static string DecodeString(int id)
		{
			// The dictionary indexer throws KeyNotFoundException for an id that is not listed
			// rather than returning null, so callers must pass only ids from this table.
			return strings[id];
		}
	}

	/// <summary>
	/// The second string table of the control library.
	/// </summary>
	internal static class StringDecoder2
	{
		/// <summary>
		/// This table uses the same id numbers as the first table but maps most of them to other
		/// text. For example, 769315584 gives "Left" here and "MaxRow" through DecodeString.
		/// </summary>
		private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
		{
			{ 769315584, "Left" }, { 769315585, "Bottom" }, { 769315586, "Value" }, { 769315587, "Top" },
			{ 769315588, "Vertical" }, { 769315589, "Fixed" }, { 769315590, "AutoFit" }, { 769315591, "Horizontal" },
			{ 769315592, "ColorAliasMode" }, { 769315593, "AutoFit" }, { 769315594, "Method" }, { 769315595, "LUT" },
			{ 769315596, "OrientationFallback" }, { 769315597, "OrientationFallback" }, { 769315602, "AlignmentHMode" }, { 769315603, "CustomMarkController" },
			{ 769315604, "MaxCachedPages" }, { 769315605, "FitMode" }, { 769315606, "Rotation" }, { 769315607, "AliasMode" },
			{ 769315608, "Orientation" }, { 769315609, "OrientationMode" }, { 769315610, "ActiveMarkIndex" }, { 769315611, "RotationStep" },
			{ 769315612, "SelectedMarkIndex" }, { 769315613, "HoverMarkIndex" }, { 769315614, "Right" }, { 769315615, "ClipRectangle" },
			{ 769315694, "ARTPage" }
		};

		public static string GetString(int id)
		{
			// As in DecodeString, an id that is not listed throws KeyNotFoundException. An example
			// is 769315598, which appears only in the first table.
			return strings[id];
		}
	}
}
