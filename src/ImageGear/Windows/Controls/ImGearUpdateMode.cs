namespace ImageGear.Windows.Controls
{
	/// <summary>
	/// Specifies the update mode for the <see cref="PageView"/> control. 
	/// </summary>
	public enum ImGearUpdateMode
	{
		/// <summary>
		/// Updates the <see cref="PageView"/> control only after explicitly calling the <see cref="PageView.Update"/> method.
		/// </summary>
		Manual = 0,

		/// <summary>
		/// Automatically updates the <see cref="PageView"/> control after changing the <see cref="PageView.Display"/> property, or
		/// creating marks by a mouse tool.
		/// </summary>
		Automatic = 1
	}
}
