namespace ImageGear.Windows.Controls
{
	/// <summary>
	/// Describes behavior of the <see cref="PageView"/> control while using mouse tools involved in selection of annotation marks.
	/// </summary>
	public enum ImGearInteractionArea
	{
		/// <summary>
		/// Pointing devices can select objects and cause annotations to be displayed only on device coordinates that correspond to image coordinates of annotation mark. This behavior is appropriate when displaying annotations that show detail in an image.
		/// </summary>
		Device = 0,

		/// <summary>
		/// Pointing device can select an annotation mark in image space even if the mouse pointer is not pointing at it on device coordinates. The description, or type of annotation that is being displayed, appears even when the pointer is not on the image.
		/// </summary>
		Image = 1
	}
}
