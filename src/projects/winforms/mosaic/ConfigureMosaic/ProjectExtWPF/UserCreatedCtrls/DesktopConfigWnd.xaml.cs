namespace ConfigureMosaicUI {
	using System.Windows;
	using System.Windows.Input;
	using ConfigureMosaicHlp;

	/// <summary>
	/// Code behind for the DesktopConfigWnd.xaml.
	/// </summary>
	public partial class DesktopConfigWnd: CustomWindow {
		/// <summary>
		/// Constructor.
		/// </summary>
		public DesktopConfigWnd() {
			this.InitializeComponent();

			// Attach OnPreviewKeyDown() method so that ESC will close this window
			this.PreviewKeyDown += new KeyEventHandler(this.OnPreviewKeyDown);
		}

		/// <summary>
		/// Event handler to handle Click of the Close button.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="args">Event parameter.</param>
		public void OnClick_Close(object sender, RoutedEventArgs args) {
			// Marks the click as handled so it is not routed further.
			args.Handled = true;
			// Close window (DialogResult true)
			this.DialogResult = true;
		}

		/// <summary>
		/// Common event handler for key down.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event parameter.</param>
		protected void OnPreviewKeyDown(object sender, KeyEventArgs e) {
			// Close this window if Esc key was pressed.
			if (e.Key == Key.Escape) {
				// Setting DialogResult closes the window with the same result as the Close button.
				// This is only valid while the window is shown with ShowDialog.
				this.DialogResult = true;
			}
		}
	}
}
