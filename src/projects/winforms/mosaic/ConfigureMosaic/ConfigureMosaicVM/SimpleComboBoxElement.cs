namespace ConfigureMosaicVM {
	/// <summary>
	/// ComboBox element with a value and a text.
	/// </summary>
	public class SimpleComboBoxElement {
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="text">The text shown.</param>
		public SimpleComboBoxElement(int value, string text) {
			// Value and Text are set once here and never change afterwards.
			this.Value = value;
			this.Text = text;
		}

		/// <summary>
		/// The value.
		/// </summary>
		public int Value { get; }

		/// <summary>
		/// The text shown.
		/// </summary>
		public string Text { get; }
	}
}
