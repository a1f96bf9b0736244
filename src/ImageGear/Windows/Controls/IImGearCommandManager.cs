namespace ImageGear.Windows.Controls
{
	using System;


	/// <summary>
	/// Provides an interface for WPF command manager that is compatible with both .NET Framework 4.0 and 4.5.
	/// </summary>
	public interface IImGearCommandManager
	{
		/// <summary>
		/// Informs WPF commanding infrastructure that conditions for command execution that could be changed were detected.
		/// </summary>
		event EventHandler RequerySuggested;
	}
}
