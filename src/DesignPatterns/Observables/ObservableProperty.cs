using System;
using System.Runtime.CompilerServices;

namespace DesignPatterns.Observables
{
	/// <summary>
	/// Handler for value changes
	/// </summary>
	/// <typeparam name="T">Value type</typeparam>
	/// <param name="oldValue">Old value</param>
	/// <param name="newValue">New value</param>
	public delegate void Changed<in T>(T oldValue, T newValue);

	/// <summary>
	/// Provides Observable propery behaviour
	/// </summary>
	[Flags]
	public enum ObservablePropertyBehaviourFlags
	{
		None = 0,
		/// <summary>
		/// OnlyDifferent is a bit in a Flags enum, so test it with a mask or HasFlag, not equality.
		/// </summary>
		OnlyDifferent = 1
	}

}
