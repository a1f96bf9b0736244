namespace ImageGear.Windows.Controls
{
	using System;


	/// <summary>
	/// Used as a .NET Framework 4.0 equivalent of System.Func family of delegates.
	/// </summary>
	/// <typeparam name="TParam">Type of function parameter.</typeparam>
	/// <typeparam name="TResult">Type of function result.</typeparam>
	/// <param name="p">Specifies function parameter value.</param>
	/// <returns>Function result of type <typeparamref name="TResult"/>.</returns>
	public delegate TResult ImGearFunc<TParam, TResult>(TParam p);
}
