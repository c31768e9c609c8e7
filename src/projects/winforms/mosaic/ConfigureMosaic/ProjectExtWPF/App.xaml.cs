[assembly: System.Windows.ThemeInfo(System.Windows.ResourceDictionaryLocation.None, System.Windows.ResourceDictionaryLocation.SourceAssembly)]

namespace ConfigureMosaicUI {
	using System.Windows;

	/// <summary>
	/// The program: opens MainWindow.
	/// </summary>
	public partial class App: Application {
	}
}
