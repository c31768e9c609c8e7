namespace ConfigureMosaicUI {
	using System;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;
	using ConfigureMosaicHlp;
	using ConfigureMosaicVM;

	/// <summary>
	/// Code behind for the MainWindow.xaml.
	/// </summary>
	public partial class MainWindow: CustomWindow {
		/// <summary>
		/// Constructor.
		/// </summary>
		public MainWindow() {
			// The DataContext is set last, so bindings first see the view model after the
			// configuration was loaded and the command created.
			this.InitializeComponent();

			// Attach Window_Closing() method
			this.Closing += new CancelEventHandler(this.OnWindow_Closing);

			// Create View model and set it as DataContext
			this._ViewModel = new ViewModel();

			// Load configuration file
			this._ViewModel.SerializeFromFileXml(null, true);

			// Create commands
			this._Cmd_GridConfig = new DelegateCommand_OneParam<string>(this.OnCmd_GridConfig);

			// Set view model as the DataContext
			this.DataContext = this._ViewModel;
		}

		/// <summary>
		/// Property for the view model.
		/// </summary>
		public ViewModel ViewModel {
			get { return this._ViewModel; }
		}

		/// <summary>
		/// Property for Command Config Grid.
		/// </summary>
		public DelegateCommand_OneParam<string> Cmd_GridConfig {
			get { return this._Cmd_GridConfig; }
		}

		/// <summary>
		/// Callback function which is called when the window is fully configured and displayed to the user.
		/// </summary>
		public override void OnApplyTemplate() {
			// Must call base class method
			base.OnApplyTemplate();

			// Get template properties
			this._MenuInfo = this.TryFindResource("Menu_Info") as ContextMenu;
		}

		/// <summary>
		/// Event handler to handle Click of the Close button.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="args">Event parameter.</param>
		public void OnBtnClicked_Close(object sender, RoutedEventArgs args) {
			args.Handled = true;

			this.Close();
		}

		/// <summary>
		/// Event handler to handle Click of the Info button.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="args">Event parameter.</param>
		public void OnClick_InfoBtn(object sender, RoutedEventArgs args) {
			args.Handled = true;

			// If the "Menu_Info" resource was not found when the template was applied, the Info
			// button does nothing.
			if ( this._MenuInfo == null )
				return;

			// Position the context menu so that it appears below the info button
			UIElement uie = sender as UIElement;
			if ( uie == null )
				return;

			this._MenuInfo.PlacementTarget = uie;
			// Bottom places the menu directly under its PlacementTarget, the clicked button.
			this._MenuInfo.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
			this._MenuInfo.IsOpen = true;
		}

		/// <summary>
		/// Custom event handler to handle Click of the About menu item.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="args">Event parameter.</param>
		public void OnClick_ShowAbout(object sender, RoutedEventArgs args) {
			args.Handled = true;

			// As an owned modal window, it stays above this window and blocks it until closed.
			Window wnd = new AboutWnd();
			wnd.Owner = this;
			wnd.ShowDialog();
		}

		/// <summary>
		/// Event handler to handle Click of the Help menu item.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="args">Event parameter.</param>
		public void OnClick_ShowHelp(object sender, RoutedEventArgs args) {
			args.Handled = true;

			// Show a short help on the buttons
			MessageWndBase.ShowMsgWnd(MessageWndTyp.OK, this, "Add display / Add Mosaic: append a grid.\nChange: displays, grid size and rotation of the selected grid.\n"
					+ "Delete, Up, Down: remove or move the selected grid.\nDesktop: check the grids and show the desktop.\n"
					+ "Save, Load: write or read the grids.\nBatch file: write a batch file that runs configureMosaic.exe.", "Help", MessageWndIcon.Information);
		}

		/// <summary>
		/// Event handler for when the form is closed.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="args">Event parameter.</param>
		protected void OnWindow_Closing(object sender, CancelEventArgs args) {
			// Save configuration into file
			if ( this._ViewModel != null ) {
				// The result is ignored, so a failed save on close is not reported and never
				// cancels the closing.
				this._ViewModel.SerializeToFileXml();
			}
		}

		/// <summary>
		/// Event handler for the grid config buttons.
		/// </summary>
		/// <param name="op">The operation</param>
		protected void OnCmd_GridConfig(string op) {
			// Cast current view model to view model type
			ViewModel viewmodel = this.DataContext as ViewModel;
			if ( viewmodel == null )
				return;

			// The op strings must match the command parameters used by the buttons. An unknown op
			// does nothing.
			if ( op == "display") {
				// Add new display grid configuration
				viewmodel.AddGridConfig(false);

				// ShowCurrGridConfigWnd edits the currently selected grid, and does nothing when
				// there is no selection.
				if ( viewmodel.IsAutoConfigOnNew ) {
					this.ShowCurrGridConfigWnd(viewmodel);
				}
			}
			else if ( op == "mosaic") {
				// Add new mosaic grid configuration
				viewmodel.AddGridConfig(true);

				if ( viewmodel.IsAutoConfigOnNew ) {
					this.ShowCurrGridConfigWnd(viewmodel);
				}
			}
			else if ( op == "delete" ) {
				// Delete current selection
				viewmodel.DeleteCurrGridConfig();
			}
			else if ( op == "change" ) {
				// Show display grid confiuration window
				this.ShowCurrGridConfigWnd(viewmodel);
			}
			else if ( op == "up" ) {
				// Move currently selected grid config
				viewmodel.MoveCurrGridConfig(true);
			}
			else if ( op == "down" ) {
				// Move currently selected grid config
				viewmodel.MoveCurrGridConfig(false);
			}
			else if ( op == "pos" ) {
				// Show desktop configuration window
				if ( !viewmodel.IsValidDesktopConfig ) {
					// Validation runs only when the configuration is not already valid. Any
					// summary other than 1 leaves the desktop window unopened.
					int summary = viewmodel.ValidateDesktopConfig();
					if ( summary != 1 ) {
						return;
					}
				}
				// The desktop window shares this view model, so its changes act on the same data.
				Window wnd = new DesktopConfigWnd() { Owner = this, DataContext = this.DataContext };
				wnd.ShowDialog();
			}
			else if ( op == "save" ) {
				// Get file name to save to
				Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
				dlg.Title = "Select file to save to";
				dlg.DefaultExt = "ini";
				dlg.Filter = "ini file|*.ini|all files|*.*||";
				dlg.FilterIndex = 1;
				dlg.CheckPathExists = true;
				// The built-in overwrite prompt is off because the existing file is confirmed
				// below with the application's own message window. This avoids asking twice.
				dlg.OverwritePrompt = false;
				bool? result = dlg.ShowDialog(this);
				// A cancelled or closed dialog gives an empty name, which ends the operation.
				string filename = (result == true) ? dlg.FileName : String.Empty;

				if ( String.IsNullOrEmpty(filename) ) {
					return;
				}

				// Check if the file already exists
				if ( System.IO.File.Exists(filename) ) {
					if ( !MessageWndBase.ShowMsgWnd(MessageWndTyp.Confirmation, this, "\"" + filename + "\" already exists.\nDo you want to replace it?", "Question", MessageWndIcon.Question) ) {
						// Replacing the file was canceled
						return;
					}
				}

				// Serialize to file and show error message if errors occured
				if ( !viewmodel.SerializeToFileXml(filename) ) {
					MessageWndBase.ShowMsgWnd(MessageWndTyp.OK, this, "Could not save configuration\nto file: " + filename, "Error", MessageWndIcon.Error);
				}
			}
			else if ( op == "load" ) {
				// Get file name to lload from
				Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
				dlg.Title = "Select file to load from";
				dlg.DefaultExt = "ini";
				dlg.Filter = "ini file|*.ini|all files|*.*||";
				dlg.FilterIndex = 1;
				dlg.CheckPathExists = true;
				// The dialog only accepts files that exist, so the load is never attempted on a
				// missing path.
				dlg.CheckFileExists = true;
				dlg.Multiselect = false;
				bool? result = dlg.ShowDialog(this);
				string filename = (result == true) ? dlg.FileName : String.Empty;

				if ( String.IsNullOrEmpty(filename) ) {
					return;
				}

				// Serialize from file and show error message if errors occured
				if ( !viewmodel.SerializeFromFileXml(filename) ) {
					MessageWndBase.ShowMsgWnd(MessageWndTyp.OK, this, "Could not load configuration\nfrom file: " + filename, "Error", MessageWndIcon.Error);
				}
			}
			else if ( op == "bat" ) {
				// Get batch snippet file name to save to
				Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
				dlg.Title = "Select batch file to save to";
				dlg.DefaultExt = "bat";
				// Only .bat and .cmd are offered; there is no all-files choice here.
				dlg.Filter = "bat file|*.bat|cmd file|*.cmd||";
				dlg.FilterIndex = 1;
				dlg.CheckPathExists = true;
				dlg.OverwritePrompt = false;
				bool? result = dlg.ShowDialog(this);
				string filename = (result == true) ? dlg.FileName : String.Empty;

				if ( String.IsNullOrEmpty(filename) ) {
					return;
				}

				// Check if the file already exists
				if ( System.IO.File.Exists(filename) ) {
					if ( !MessageWndBase.ShowMsgWnd(MessageWndTyp.Confirmation, this, "\"" + filename + "\" already exists.\nDo you want to replace it?", "Question", MessageWndIcon.Question) ) {
						// Replacing the file was canceled
						return;
					}
				}

				// Create the file and show error message if errors occured
				if ( !viewmodel.CreateBatchFile(filename) ) {
					MessageWndBase.ShowMsgWnd(MessageWndTyp.OK, this, "Could not create batch file:\n " + filename, "Error", MessageWndIcon.Error);
				}
			}
		}

		/// <summary>
		/// Function to show the curretly selected display grid configuration window.
		/// </summary>
		/// <param name="vm">The view model.</param>
		protected void ShowCurrGridConfigWnd(ViewModel vm) {
			// Without a view model or a selection (-1), no window is shown.
			int currsel = (vm != null) ? vm.CurrGridConfigSel : -1;
			if ( currsel < 0 ) {
				return;
			}

			GridConfigWnd wnd = new GridConfigWnd();
			wnd.Owner = this;
			// The window edits the selected GridConfig directly rather than a copy made here.
			wnd.DataContext = vm.GridConfigList[currsel];
			// Position window carefully next to the Display configuration window
			wnd.Left = this.Left - 300;
			// Centers the config window vertically on this window. For example, with ActualHeight
			// 400 and MinHeight 600, Top is this.Top - 100, so it reaches 100 above and 100 below.
			wnd.Top = this.Top - (wnd.MinHeight - this.ActualHeight)/2;
			wnd.ShowDialog();
		}

		/// <summary>
		/// Private data member to hold the view model for the main window.
		/// </summary>
		private ViewModel _ViewModel = null;

		/// <summary>
		/// Private data member to hold the info ContextMenu.
		/// </summary>
		private ContextMenu _MenuInfo = null;

		/// <summary>
		/// Private data member to hold command delegate for config grid.
		/// </summary>
		private readonly DelegateCommand_OneParam<string> _Cmd_GridConfig = null;
	}
}
