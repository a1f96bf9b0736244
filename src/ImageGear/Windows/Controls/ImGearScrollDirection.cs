namespace ImageGear.Windows.Controls
{
	/// <summary>
	/// Specifies the direction of the scrollbar.
	/// </summary>
	public enum ImGearScrollDirection
	{
		/// <summary>
		/// Horizontal scroll.
		/// </summary>
		Horizontal = 0,

		/// <summary>
		/// Vertical scroll.
		/// </summary>
		Vertical = 1
	}
}
