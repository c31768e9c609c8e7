namespace ConfigureMosaicVM {
	using System;
	using System.Collections.ObjectModel;
	using System.IO;
	using System.Linq;
	using System.Xml.Serialization;

	/// <summary>
	/// View model of the main window: the list of display grids.
	/// </summary>
	public class ViewModel: NotifyBase {
		/// <summary>
		/// Constructor.
		/// </summary>
		public ViewModel() {
			// A changed list has to be validated again
			this.GridConfigList.CollectionChanged += (sender, args) => this.IsValidDesktopConfig = false;
		}

		/// <summary>
		/// The display grids in order.
		/// </summary>
		public ObservableCollection<GridConfig> GridConfigList { get; } = new ObservableCollection<GridConfig>();

		/// <summary>
		/// Index of the selected grid, -1 for none.
		/// </summary>
		[XmlIgnore]
		public int CurrGridConfigSel {
			get { return this._CurrGridConfigSel; }
			set { this.SetProperty(ref this._CurrGridConfigSel, value, "CurrGridConfigSel"); }
		}

		/// <summary>
		/// Whether a new grid's window opens at once.
		/// </summary>
		public bool IsAutoConfigOnNew {
			get { return this._IsAutoConfigOnNew; }
			set { this.SetProperty(ref this._IsAutoConfigOnNew, value, "IsAutoConfigOnNew"); }
		}

		/// <summary>
		/// Whether the grids were validated and found valid since the list last changed.
		/// </summary>
		[XmlIgnore]
		public bool IsValidDesktopConfig {
			get { return this._IsValidDesktopConfig; }
			private set { this.SetProperty(ref this._IsValidDesktopConfig, value, "IsValidDesktopConfig"); }
		}

		/// <summary>
		/// Default configuration file in the user's application-data folder.
		/// </summary>
		private static string DefaultFileName {
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ConfigureMosaic", "ConfigureMosaic.xml"); }
		}

		/// <summary>
		/// Appends a display grid (1 x 1) or a Mosaic grid (1 x 2) and selects it.
		/// </summary>
		/// <param name="mosaic">True for a Mosaic grid.</param>
		public void AddGridConfig(bool mosaic) {
			// A Mosaic grid starts at 1 x 2 with 2 displays and a display starts at 1 x 1, so a
			// new grid already passes validation.
			int q = mosaic ? 2 : 1;
			this.GridConfigList.Add(new GridConfig() { IsMosaic = mosaic, DisplayQ = q, GridCols = q });
			this.CurrGridConfigSel = this.GridConfigList.Count - 1;
		}

		/// <summary>
		/// Removes the selected grid and selects its neighbour.
		/// </summary>
		public void DeleteCurrGridConfig() {
			int sel = this.CurrGridConfigSel;
			// A selection of -1, or an index past the end, makes this do nothing.
			if ( sel < 0 || sel >= this.GridConfigList.Count ) {
				return;
			}
			this.GridConfigList.RemoveAt(sel);
			// The next item moves into the freed place. After deleting the last item, Min picks
			// the new last item; for example, deleting index 2 of 3 selects 1, and deleting the
			// only item gives -1.
			this.CurrGridConfigSel = Math.Min(sel, this.GridConfigList.Count - 1);
		}

		/// <summary>
		/// Moves the selected grid one place up or down.
		/// </summary>
		/// <param name="up">True to move up.</param>
		public void MoveCurrGridConfig(bool up) {
			int sel = this.CurrGridConfigSel;
			int to = up ? sel - 1 : sel + 1;
			// At either end of the list, or with no selection, this does nothing.
			if ( sel < 0 || to < 0 || to >= this.GridConfigList.Count ) {
				return;
			}
			// Move raises CollectionChanged, so the list must be validated again.
			this.GridConfigList.Move(sel, to);
			this.CurrGridConfigSel = to;
		}

		/// <summary>
		/// Validates the grids.
		/// </summary>
		/// <returns>1 when there is a grid and every grid is whole, 0 otherwise.</returns>
		public int ValidateDesktopConfig() {
			// Each grid needs rows x cols equal to its display count and a right-angle rotation;
			// for example, 2 x 3 with 6 displays at 90 is valid.
			this.IsValidDesktopConfig = this.GridConfigList.Count > 0 && this.GridConfigList.All(g => g.GridRows >= 1 && g.GridCols >= 1
					&& g.GridRows * g.GridCols == g.DisplayQ && (g.Rotation == 0 || g.Rotation == 90 || g.Rotation == 180 || g.Rotation == 270));
			return this.IsValidDesktopConfig ? 1 : 0;
		}

		/// <summary>
		/// Writes the grids and settings as XML.
		/// </summary>
		/// <param name="filename">File name, null for the default file.</param>
		/// <returns>False when the file can't be written.</returns>
		public bool SerializeToFileXml(string filename = null) {
			try {
				if ( filename == null ) {
					filename = DefaultFileName;
					// Only the default file's folder is created; an explicit file name needs an
					// existing folder.
					Directory.CreateDirectory(Path.GetDirectoryName(filename));
				}
				// File.Create overwrites an existing file.
				using ( FileStream stream = File.Create(filename) ) {
					// Properties marked XmlIgnore, such as the selection and the validity flag,
					// are not written.
					new XmlSerializer(typeof(ViewModel)).Serialize(stream, this);
				}
				return true;
			}
			catch ( Exception ) {
				return false;
			}
		}

		/// <summary>
		/// Reads the grids, and with withsettings the settings, from XML.
		/// </summary>
		/// <param name="filename">File name, null for the default file.</param>
		/// <param name="withsettings">True to read the settings too.</param>
		/// <returns>False, leaving the grids as they were, when the file can't be read.</returns>
		public bool SerializeFromFileXml(string filename = null, bool withsettings = false) {
			if ( filename == null ) {
				filename = DefaultFileName;
				// First start: no default file yet
				if ( !File.Exists(filename) ) {
					// On first start, the grids and settings stay as they are.
					return true;
				}
			}
			ViewModel loaded;
			try {
				using ( FileStream stream = File.OpenRead(filename) ) {
					// Reading into a separate ViewModel keeps this list untouched when the file
					// can't be read. Clearing afterwards raises CollectionChanged and resets
					// validity.
					loaded = (ViewModel)new XmlSerializer(typeof(ViewModel)).Deserialize(stream);
				}
			}
			catch ( Exception ) {
				return false;
			}

			// Take over the loaded grids
			this.GridConfigList.Clear();
			foreach ( GridConfig gridcfg in loaded.GridConfigList ) {
				this.GridConfigList.Add(gridcfg);
			}
			// Old indices don't match the new list, so nothing stays selected.
			this.CurrGridConfigSel = -1;
			if ( withsettings ) {
				this.IsAutoConfigOnNew = loaded.IsAutoConfigOnNew;
			}
			return true;
		}

		/// <summary>
		/// Writes a batch file that runs configureMosaic.exe for the grids.
		/// </summary>
		/// <param name="filename">File name.</param>
		/// <returns>False when there is no grid or the file can't be written.</returns>
		public bool CreateBatchFile(string filename) {
			if ( this.GridConfigList.Count == 0 ) {
				return false;
			}
			// First grid is the primary display, each next one follows after nextgrid
			string grids = String.Join(" nextgrid", this.GridConfigList.Select(g => String.Format(" rows={0} cols={1} rotate={2}", g.GridRows, g.GridCols, g.Rotation)));
			try {
				// A 1 x 1 grid followed by a 1 x 2 grid at 270 gives "configureMosaic.exe set
				// rows=1 cols=1 rotate=0 nextgrid rows=1 cols=2 rotate=270", with CRLF line ends
				// for the batch file.
				File.WriteAllText(filename, "@echo off\r\nconfigureMosaic.exe set" + grids + "\r\n");
				return true;
			}
			catch ( Exception ) {
				return false;
			}
		}

		/// <summary>
		/// Private data members of the properties.
		/// </summary>
		private int _CurrGridConfigSel = -1;
		private bool _IsAutoConfigOnNew = false;
		private bool _IsValidDesktopConfig = false;
	}
}
