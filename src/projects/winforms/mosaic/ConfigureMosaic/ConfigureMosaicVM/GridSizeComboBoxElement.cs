namespace ConfigureMosaicVM {
	/// <summary>
	/// ComboBox element for a grid size of rows x cols.
	/// </summary>
	public class GridSizeComboBoxElement: SimpleComboBoxElement {
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="text">The text shown.</param>
		/// <param name="rowQ">Number of rows.</param>
		/// <param name="colQ">Number of columns.</param>
		public GridSizeComboBoxElement(int value, string text, int rowQ, int colQ): base(value, text) {
			// Nothing ties RowQ and ColQ to the value or text. GridConfig.GridSize copies them
			// into GridRows and GridCols.
			this.RowQ = rowQ;
			this.ColQ = colQ;
		}

		/// <summary>
		/// Number of rows.
		/// </summary>
		public int RowQ { get; }

		/// <summary>
		/// Number of columns.
		/// </summary>
		public int ColQ { get; }
	}
}
