namespace ImageGear.Windows.Controls
{
	/// <summary>
	/// Encapsulates a method that will handle the <see cref="ImGearThumbnailList.MarksLoading"/> event.
	/// </summary>
	/// <param name="sender">Specifies the sender of the event.</param>
	/// <param name="e">Specifies <see cref="ImGearMarksLoadingEventArgs"/> event arguments.</param>
	/// <remarks>
	/// <para>
	/// You should use this event handler when you want to provide a custom action for loading marks from an external source to an annotation layer and modify their appearance before showing.
	/// You can stop reading annotation marks from annotation design by setting the <see cref="ImGearMarksLoadingEventArgs.Cancel"/> property to true.
	/// </para>
	/// </remarks>
	public delegate void ImGearMarksLoadingEventHandler(object sender, ImGearMarksLoadingEventArgs e);
}
