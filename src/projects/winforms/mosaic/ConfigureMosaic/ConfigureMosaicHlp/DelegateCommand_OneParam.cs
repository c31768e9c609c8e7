namespace ConfigureMosaicHlp {
	using System;
	using System.Windows.Input;

	/// <summary>
	/// Command that calls a delegate with the command parameter.
	/// </summary>
	/// <typeparam name="T">Type of the command parameter.</typeparam>
	public class DelegateCommand_OneParam<T>: ICommand {
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="execute">Delegate to call.</param>
		public DelegateCommand_OneParam(Action<T> execute) {
			this._Execute = execute;
		}

		/// <summary>
		/// Event of ICommand; the command can always execute.
		/// </summary>
		public event EventHandler CanExecuteChanged { add { } remove { } }

		/// <summary>
		/// The command can always execute.
		/// </summary>
		/// <param name="parameter">Command parameter.</param>
		public bool CanExecute(object parameter) {
			// This is always true, so CanExecuteChanged is never raised and its accessors keep no
			// handlers.
			return true;
		}

		/// <summary>
		/// Calls the delegate with the command parameter.
		/// </summary>
		/// <param name="parameter">Command parameter.</param>
		public void Execute(object parameter) {
			// A parameter that is not a T throws InvalidCastException here, and a null parameter
			// for a value-type T fails to unbox; a null delegate from the constructor also fails
			// only here.
			this._Execute((T)parameter);
		}

		/// <summary>
		/// Private data member to hold the delegate.
		/// </summary>
		private readonly Action<T> _Execute = null;
	}
}
