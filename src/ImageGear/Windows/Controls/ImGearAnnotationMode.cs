namespace ImageGear.Windows.Controls
{
	using ImageGear.ART;


	/// <summary>
	/// Defines annotation modes of <see cref="ImageGear.Windows.Controls.PageView"/>.
	/// </summary>
	public enum ImGearAnnotationMode
	{
		/// <summary>
		/// Specifies that <see cref="PageView"/> control allows annotation marks to be created and managed.
		/// </summary>
		Edit = 0,

		/// <summary>
		/// Specifies that all annotation marks from <see cref="ImageGear.ART.ImGearARTPage"/> are rendered on top of the image and can be copied to clipboard, so customization of annotation statement is possible.
		/// </summary>
		Run = 1,

		/// <summary>
		/// Specifies that annotation marks of <see cref="PageView"/> control can only be viewed, but no mark interaction is possible.
		/// </summary>
		View = 2
	}
}
