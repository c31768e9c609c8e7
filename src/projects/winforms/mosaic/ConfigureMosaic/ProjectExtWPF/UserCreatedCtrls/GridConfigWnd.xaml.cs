namespace ConfigureMosaicUI {
	using ConfigureMosaicHlp;

	/// <summary>
	/// Code behind for the GridConfigWnd.xaml; its Close button and Esc close it (IsCancel).
	/// </summary>
	public partial class GridConfigWnd: CustomWindow {
		/// <summary>
		/// Constructor.
		/// </summary>
		public GridConfigWnd() {
			// This loads the XAML; the window adds no code of its own.
			this.InitializeComponent();
		}
	}
}
