namespace ConfigureMosaicHlp {
	using System.Windows;

	/// <summary>
	/// Kind of message window.
	/// </summary>
	public enum MessageWndTyp {
		/// <summary>OK button only.</summary>
		OK,
		/// <summary>Yes and No buttons.</summary>
		Confirmation
	}

	/// <summary>
	/// Icon of a message window.
	/// </summary>
	public enum MessageWndIcon {
		/// <summary>Question mark.</summary>
		Question = MessageBoxImage.Question,
		/// <summary>Error sign.</summary>
		Error = MessageBoxImage.Error,
		/// <summary>Information sign.</summary>
		Information = MessageBoxImage.Information
	}

	/// <summary>
	/// Shows message windows.
	/// </summary>
	public static class MessageWndBase {
		/// <summary>
		/// Shows a message over its owner.
		/// </summary>
		/// <param name="typ">Kind of message window.</param>
		/// <param name="owner">Owner window.</param>
		/// <param name="text">Message text.</param>
		/// <param name="caption">Window caption.</param>
		/// <param name="icon">Icon.</param>
		/// <returns>True when the user confirms.</returns>
		public static bool ShowMsgWnd(MessageWndTyp typ, Window owner, string text, string caption, MessageWndIcon icon) {
			// Any kind other than Confirmation gets the OK button only.
			MessageBoxButton btn = (typ == MessageWndTyp.Confirmation) ? MessageBoxButton.YesNo : MessageBoxButton.OK;
			// The cast works because each MessageWndIcon value is defined as the matching
			// MessageBoxImage value.
			MessageBoxResult result = MessageBox.Show(owner, text, caption, btn, (MessageBoxImage)icon);
			// OK counts as confirmation, so an OK-only window returns true when the user presses
			// OK.
			return result == MessageBoxResult.Yes || result == MessageBoxResult.OK;
		}
	}
}
