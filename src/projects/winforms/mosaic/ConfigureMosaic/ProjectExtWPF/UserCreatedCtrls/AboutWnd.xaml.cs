namespace ConfigureMosaicUI {
	using System;
	using ConfigureMosaicHlp;

	/// <summary>
	/// Code behind for the AboutWnd.xaml; its Close button and Esc close it (IsCancel).
	/// </summary>
	public partial class AboutWnd: CustomWindow {
		/// <summary>
		/// Constructor.
		/// </summary>
		public AboutWnd() {
			// This must run first so that _Version exists before its text is set below.
			this.InitializeComponent();

			// Show the program's version
			this._Version.Text = String.Format("Version {0}", typeof(AboutWnd).Assembly.GetName().Version);
		}
	}
}
