namespace ConfigureMosaicUI {
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using ConfigureMosaicHlp;
	using ConfigureMosaicVM;

	/// <summary>
	/// Code behind for the ConfigureCtrls control.
	/// </summary>
	/// <remarks>
	/// Add in the following at the beginning of the XAML file where this control is used:
	///
	///     xmlns:local="clr-namespace:ConfigureMosaicUI"
	///
	/// And use it like this:
	///
	///     <local:ConfigureCtrls/>
	///
	/// Control templates are defined in the Themes subfolder.
	/// </remarks>
	public partial class ConfigureCtrls : Control {
		/// <summary>
		/// Dependency property to hold the GPU Display Info ComboBox.
		/// </summary>
		public static readonly DependencyProperty GPUDisplayInfoQProperty = DependencyProperty.Register("GPUDisplayInfoQ",
				typeof(int), typeof(ConfigureCtrls), new FrameworkPropertyMetadata(GPUDisplayInfoQ_PropertyChanged));

		/// <summary>
		/// Dependency property to hold the GPU Display Info ComboBox List.
		/// </summary>
		public static readonly DependencyProperty GPUDisplayInfoQListProperty = DependencyProperty.Register("GPUDisplayInfoQList",
				typeof(List<SimpleComboBoxElement>), typeof(ConfigureCtrls), new FrameworkPropertyMetadata());

		/// <summary>
		/// Dependency property to hold the Grid Size List.
		/// </summary>
		public static readonly DependencyProperty GridSizeListProperty = DependencyProperty.Register("GridSizeList",
				typeof(List<GridSizeComboBoxElement>), typeof(ConfigureCtrls), new FrameworkPropertyMetadata());

		/// <summary>
		/// Dependency property to hold the Display ComboBox.
		/// </summary>
		public static readonly DependencyProperty DisplayQProperty = DependencyProperty.Register("DisplayQ",
				typeof(int), typeof(ConfigureCtrls), new FrameworkPropertyMetadata(DisplayQ_PropertyChanged));

		/// <summary>
		/// Dependency property to hold the Display Rotation List.
		/// </summary>
		public static readonly DependencyProperty DisplayRotationListProperty = DependencyProperty.Register("DisplayRotationList",
				typeof(List<SimpleComboBoxElement>), typeof(ConfigureCtrls), new FrameworkPropertyMetadata());

		/// <summary>
		/// Static constructor.
		/// </summary>
		static ConfigureCtrls() {
			// Inform WPF that we want to use the default style (from generic.xaml (not we are therefore
			// dependent on the namespace name -> ConfigureMosaicUI)) defined for this type
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ConfigureCtrls), new FrameworkPropertyMetadata(typeof(ConfigureCtrls)));
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ConfigureCtrls() {
			// Each instance gets its own list here. A default value in the property metadata would
			// be one list shared by every instance. The invalid-value branch of
			// DisplayQ_PropertyChanged calls Clear() on GridSizeList, so that list must never be
			// null.
			this.GPUDisplayInfoQList = new List<SimpleComboBoxElement>();

			this.GridSizeList = new List<GridSizeComboBoxElement>();

			// The element values are rotation angles in degrees (0, 90, 180, 270), each paired
			// with the text shown to the user.
			List<SimpleComboBoxElement> dscb = new List<SimpleComboBoxElement>();
			dscb.Add(new SimpleComboBoxElement(0, "Landscape"));
			dscb.Add(new SimpleComboBoxElement(90, "Portrait"));
			dscb.Add(new SimpleComboBoxElement(180, "Landscape flipped"));
			dscb.Add(new SimpleComboBoxElement(270, "Portrait flipped"));
			this.DisplayRotationList = dscb;
		}

		/// <summary>
		/// Property to hold the GPU Display Info ComboBox.
		/// </summary>
		public int GPUDisplayInfoQ {
			get { return (int)GetValue(GPUDisplayInfoQProperty); }
			set { SetValue(GPUDisplayInfoQProperty, value); }
		}

		/// <summary>
		/// Property to hold the GPU Display Info ComboBox List.
		/// </summary>
		public List<SimpleComboBoxElement> GPUDisplayInfoQList {
			get { return (List<SimpleComboBoxElement>)GetValue(GPUDisplayInfoQListProperty); }
			set { SetValue(GPUDisplayInfoQListProperty, value); }
		}

		/// <summary>
		/// Property to hold the Grid Size List.
		/// </summary>
		public List<GridSizeComboBoxElement> GridSizeList {
			get { return (List<GridSizeComboBoxElement>)GetValue(GridSizeListProperty); }
			set { SetValue(GridSizeListProperty, value); }
		}

		/// <summary>
		/// Property to hold the Display ComboBox.
		/// </summary>
		public int DisplayQ {
			get { return (int)GetValue(DisplayQProperty); }
			set { SetValue(DisplayQProperty, value); }
		}

		/// <summary>
		/// Property to hold the Display Rotation List.
		/// </summary>
		public List<SimpleComboBoxElement> DisplayRotationList {
			get { return (List<SimpleComboBoxElement>)GetValue(DisplayRotationListProperty); }
			set { SetValue(DisplayRotationListProperty, value); }
		}

		/// <summary>
		/// Private data member to hold the GridSize ComboBox.
		/// </summary>
		private ComboBox _GridSizeCtrl = null;

		/// <summary>
		/// Callback function which is called when the control is fully configured and displayed to the user.
		/// </summary>
		public override void OnApplyTemplate() {
			// Must call base class method
			base.OnApplyTemplate();

			// Get template properties
			if ( this._GridSizeCtrl == null ) {
				// The template must contain a ComboBox named "_GridSizeCtrl". If the name is
				// missing, FindName returns null and no selection is made. If the part is not a
				// ComboBox, the cast throws.
				this._GridSizeCtrl = (ComboBox)this.Template.FindName("_GridSizeCtrl", this);
			}

			// Get viewmodel
			GridConfig gridcfg = this.DataContext as GridConfig;
			// A selection is only made when the DataContext is a GridConfig.
			if ( gridcfg != null && this._GridSizeCtrl != null ) {
				// Set selected values
				int rows = gridcfg.GridRows;
				int cols = gridcfg.GridCols;

				List<GridSizeComboBoxElement> glist = this.GridSizeList;
				int gcnt = glist.Count;
				// The first entry matching the configured rows and columns wins, and its list
				// index is used as the ComboBox index. With no match, the current selection is
				// left as it is.
				for (int i = 0 ; i < gcnt ; i++) {
					GridSizeComboBoxElement gel = glist[i];
					if ( rows == gel.RowQ && cols == gel.ColQ ) {
						this._GridSizeCtrl.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Event handler for GPUDisplayInfoQProperty property change.
		/// </summary>
		/// <param name="obj">Dependency object.</param>
		/// <param name="args">Event parameters.</param>
		private static void GPUDisplayInfoQ_PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
			ConfigureCtrls thisobj = (ConfigureCtrls)obj;
			
			// Counts below 2 give an empty list. For example, q = 4 gives the entries 2, 3 and 4,
			// each holding its own number as value and text.
			if ( args.NewValue is int ) {
				int q = (int)args.NewValue;
				if ( q >= 2 ) {
					// Fill data member
					List<SimpleComboBoxElement> dscb = new List<SimpleComboBoxElement>();
					int i = 2;
					while ( i <= q ) {
						dscb.Add(new SimpleComboBoxElement(i, String.Format("{0}", i)));
						i += 1;
					}
					thisobj.GPUDisplayInfoQList = dscb;
					return;
				}
			}

			// Invalid number or zero
			thisobj.GPUDisplayInfoQList = new List<SimpleComboBoxElement>();
		}

		/// <summary>
		/// Event handler for DisplayQProperty property change.
		/// </summary>
		/// <param name="obj">Dependency object.</param>
		/// <param name="args">Event parameters.</param>
		private static void DisplayQ_PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
			ConfigureCtrls thisobj = (ConfigureCtrls)obj;
			
			if ( args.NewValue is int ) {
				// Lists every rows x cols split of q. For example, q = 6 gives "1 x 6", "2 x 3",
				// "3 x 2" and "6 x 1" with ids 0 to 3. If q is zero or negative, the loop never
				// runs and the list is empty.
				int q = (int)args.NewValue;

				int cols;
				int n = -1;
				List<GridSizeComboBoxElement> dscb = new List<GridSizeComboBoxElement>();
				
				// Get valid grid sizes for passed number
				GridConfig gridcfg = thisobj.DataContext as GridConfig;
				// -1 never equals a row or column count, so without a GridConfig nothing matches.
				int pickrows = (gridcfg != null) ? gridcfg.GridRows : -1;
				int pickcols = (gridcfg != null) ? gridcfg.GridCols : -1;

				int e = 0;
				for ( int r = 1 ; r <= q ; r++) {
					// Integer division, so r * cols equals q only when r divides q exactly.
					cols = q / r;		// Calc number of columns and check if integer result
					if ( (r*cols) == q ) {
						dscb.Add(new GridSizeComboBoxElement(e, String.Format("{0} x {1}", r, cols), r, cols));
						if ( r == pickrows && cols == pickcols ) {
							n = e;
						}
						e += 1;
					}
				}

				// Pass list
				thisobj.GridSizeList = dscb;

				// Select ComboBox element if possible
				if ( thisobj._GridSizeCtrl != null ) {
					// The matching entry is selected. If nothing matches, the first entry is
					// selected. If the list is empty, n stays -1 and the selection is cleared.
					thisobj._GridSizeCtrl.SelectedIndex = dscb.Count > 0 && n < 0 ? 0 : n;
				}
			}
			else {
				// Invalid number
				thisobj.GridSizeList.Clear();
				if ( thisobj._GridSizeCtrl != null ) {
					// -1 clears the ComboBox selection.
					thisobj._GridSizeCtrl.SelectedIndex = -1;
				}
			}
		}
	}
}
