namespace ConfigureMosaicVM {
	using System.Collections.Generic;
	using System.ComponentModel;

	/// <summary>
	/// Base class for change notification.
	/// </summary>
	public abstract class NotifyBase: INotifyPropertyChanged {
		/// <summary>
		/// Event raised when a property changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Sets a field and notifies the named properties when its value changes.
		/// </summary>
		/// <param name="field">Field to set.</param>
		/// <param name="value">New value.</param>
		/// <param name="names">Names of the properties that change.</param>
		protected void SetProperty<T>(ref T field, T value, params string[] names) {
			// An equal value raises nothing, not even the dependent names.
			if ( EqualityComparer<T>.Default.Equals(field, value) ) {
				return;
			}
			field = value;
			foreach ( string name in names ) {
				// The field is set first, so handlers read the new value. One event is raised per
				// name, in the order given.
				this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
			}
		}
	}
}
