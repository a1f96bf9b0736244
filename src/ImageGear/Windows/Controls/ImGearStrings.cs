namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// Strings shared by the controls.
    /// </summary>
    public static class ImGearStrings
    {
        /// <summary>
        /// The blank string.
        /// </summary>
        public const string blankstring = "";
    }
}
