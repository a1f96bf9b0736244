namespace ImageGear.Windows.Controls
{
	/// <summary>
	/// Specifies a type of the step for scrollbar buttons, a scrollbar bar, and the mouse wheel.
	/// </summary>
	public enum ScrollBarIncrementType
	{
		/// <summary>
		/// Uses absolute values of scroll and page increment. 
		/// </summary>
		Absolute = 0,

		/// <summary>
		/// Uses relative values of scroll and page increment, in percent of page length.
		/// </summary>
		Relative = 1
	}
}
