namespace ConfigureMosaicVM {
	using System;
	using System.Xml.Serialization;

	/// <summary>
	/// One display grid: a single display or a Mosaic grid of rows x cols displays.
	/// </summary>
	public class GridConfig: NotifyBase {
		/// <summary>
		/// Whether this is a Mosaic grid.
		/// </summary>
		public bool IsMosaic {
			get { return this._IsMosaic; }
			// MaxDisplayQ and Description depend on IsMosaic, so they are notified too.
			set { this.SetProperty(ref this._IsMosaic, value, "IsMosaic", "MaxDisplayQ", "Description"); }
		}

		/// <summary>
		/// Number of displays.
		/// </summary>
		public int DisplayQ {
			get { return this._DisplayQ; }
			// DisplayQ is not part of Description, so only its own name is raised.
			set { this.SetProperty(ref this._DisplayQ, value, "DisplayQ"); }
		}

		/// <summary>
		/// Number of rows.
		/// </summary>
		public int GridRows {
			get { return this._GridRows; }
			set { this.SetProperty(ref this._GridRows, value, "GridRows", "Description"); }
		}

		/// <summary>
		/// Number of columns.
		/// </summary>
		public int GridCols {
			get { return this._GridCols; }
			set { this.SetProperty(ref this._GridCols, value, "GridCols", "Description"); }
		}

		/// <summary>
		/// Rotation in degrees.
		/// </summary>
		public int Rotation {
			get { return this._Rotation; }
			set { this.SetProperty(ref this._Rotation, value, "Rotation", "Description"); }
		}

		/// <summary>
		/// Highest display count offered: 1 for a display, 16 for Mosaic (four GPUs of four outputs).
		/// </summary>
		[XmlIgnore]
		public int MaxDisplayQ {
			// Nothing here clamps DisplayQ to this maximum.
			get { return this.IsMosaic ? 16 : 1; }
		}

		/// <summary>
		/// Selected grid size; sets GridRows and GridCols.
		/// </summary>
		[XmlIgnore]
		public GridSizeComboBoxElement GridSize {
			get { return this._GridSize; }
			set {
				// A null size is stored, but GridRows and GridCols keep their values.
				this._GridSize = value;
				if ( value != null ) {
					this.GridRows = value.RowQ;
					this.GridCols = value.ColQ;
				}
			}
		}

		/// <summary>
		/// Short text for the list of grids.
		/// </summary>
		[XmlIgnore]
		public string Description {
			// For example, a Mosaic 1 x 2 grid turned 90 degrees reads "Mosaic 1 x 2, rotation
			// 90".
			get { return String.Format("{0} {1} x {2}, rotation {3}", this.IsMosaic ? "Mosaic" : "Display", this.GridRows, this.GridCols, this.Rotation); }
		}

		/// <summary>
		/// Private data members of the properties.
		/// </summary>
		private bool _IsMosaic = false;
		/// <summary>
		/// The defaults form a whole single display: 1 x 1, 1 display, rotation 0.
		/// </summary>
		private int _DisplayQ = 1;
		private int _GridRows = 1;
		private int _GridCols = 1;
		private int _Rotation = 0;
		private GridSizeComboBoxElement _GridSize = null;
	}
}
