namespace ConfigureMosaicHlp {
	using System.Windows;

	/// <summary>
	/// Base class of the program's windows.
	/// </summary>
	public class CustomWindow: Window {
	}
}
