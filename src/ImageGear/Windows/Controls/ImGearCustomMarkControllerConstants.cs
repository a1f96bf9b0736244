/*
 * Fourteen string constants name mark controllers: one for modifying marks and thirteen that each
 * create one kind of mark.
 */
namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// Names of the mark controllers of the mouse tools, as <see cref="PageView.CustomMarkController"/> takes them.
    /// </summary>
    public static class ImGearCustomMarkControllerConstants
    {
        /// <summary>
        /// Each value spells out its own constant name, so the string and the identifier read the
        /// same; a changed value would no longer match text compared against the old one.
        /// </summary>
        public const string ModifyMarkController = "ModifyMarkController";
        /// <summary>
        /// The creating controllers all share the Create prefix and Controller suffix, while
        /// ModifyMarkController starts with Modify instead.
        /// </summary>
        public const string CreateRectangleController = "CreateRectangleController";
        public const string CreateEllipseController = "CreateEllipseController";
        public const string CreateLineController = "CreateLineController";
        public const string CreatePolylineController = "CreatePolylineController";
        public const string CreateFreehandController = "CreateFreehandController";
        public const string CreatePolygonController = "CreatePolygonController";
        public const string CreateTextController = "CreateTextController";
        public const string CreateRulerController = "CreateRulerController";
        public const string CreatePolyRulerController = "CreatePolyRulerController";
        public const string CreatePointController = "CreatePointController";
        public const string CreateCurveController = "CreateCurveController";
        public const string CreateImageController = "CreateImageController";
        public const string CreateProtractorController = "CreateProtractorController";
    }
}
