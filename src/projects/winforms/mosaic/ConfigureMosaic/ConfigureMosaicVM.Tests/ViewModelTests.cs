namespace ConfigureMosaicVM.Tests {
	using System;
	using System.IO;
	using System.Linq;
	using Xunit;

	/// <summary>
	/// Tests of the ViewModel as MainWindow calls it.
	/// </summary>
	public class ViewModelTests {
		/// <summary>
		/// Returns a new file name in a new temporary folder.
		/// </summary>
		private static string TempFile(string name) {
			// Each call gets its own Guid-named folder, so tests never share or overwrite files.
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(dir);
			return Path.Combine(dir, name);
		}

		/// <summary>
		/// Returns a view model holding a display grid and a Mosaic grid.
		/// </summary>
		private static ViewModel TwoGrids() {
			ViewModel vm = new ViewModel();
			vm.AddGridConfig(false);
			vm.AddGridConfig(true);
			return vm;
		}

		/// <summary>
		/// Add, delete and move, with their edges.
		/// </summary>
		[Fact]
		public void AddDeleteAndMoveKeepTheSelection() {
			ViewModel vm = TwoGrids();
			Assert.Equal(1, vm.CurrGridConfigSel);
			GridConfig mosaic = vm.GridConfigList[1];
			// A new Mosaic grid starts whole at 1 x 2 with 2 displays and offers up to 16
			// displays.
			Assert.Equal(new object[] { true, 2, 1, 2, 16 }, new object[] { mosaic.IsMosaic, mosaic.DisplayQ, mosaic.GridRows, mosaic.GridCols, mosaic.MaxDisplayQ });
			Assert.Equal("Display 1 x 1, rotation 0", vm.GridConfigList[0].Description);
			// Moving down from the last place does nothing and keeps the selection.
			vm.MoveCurrGridConfig(false);
			Assert.Equal(1, vm.CurrGridConfigSel);
			vm.MoveCurrGridConfig(true);
			Assert.Same(mosaic, vm.GridConfigList[0]);
			Assert.Equal(0, vm.CurrGridConfigSel);
			// Moving up from the first place does nothing.
			vm.MoveCurrGridConfig(true);
			Assert.Same(mosaic, vm.GridConfigList[0]);
			vm.DeleteCurrGridConfig();
			Assert.Equal(0, vm.CurrGridConfigSel);
			Assert.False(vm.GridConfigList[0].IsMosaic);
			vm.DeleteCurrGridConfig();
			// Deleting the only grid leaves the selection at -1.
			Assert.Equal(-1, vm.CurrGridConfigSel);
			// With no selection, deleting does nothing.
			vm.DeleteCurrGridConfig();
			Assert.Empty(vm.GridConfigList);
		}

		/// <summary>
		/// Save and load back; a failed load leaves the grids.
		/// </summary>
		[Fact]
		public void SaveAndLoadBackOrFailUntouched() {
			string file = TempFile("grids.ini");
			ViewModel vm = TwoGrids();
			vm.GridConfigList[1].Rotation = 90;
			Assert.True(vm.SerializeToFileXml(file));
			ViewModel loaded = new ViewModel();
			Assert.True(loaded.SerializeFromFileXml(file));
			Assert.Equal(vm.GridConfigList.Select(g => g.Description), loaded.GridConfigList.Select(g => g.Description));
			Assert.Equal(2, loaded.GridConfigList[1].DisplayQ);
			// Text that is not XML must make the load fail.
			File.WriteAllText(file, "rows=1 cols=2");
			Assert.False(loaded.SerializeFromFileXml(file));
			Assert.False(loaded.SerializeFromFileXml(file + ".missing"));
			// The failed loads above left the two loaded grids in place.
			Assert.Equal(2, loaded.GridConfigList.Count);
			// Only the default file gets its folder created, so a missing folder makes the save
			// fail.
			Assert.False(vm.SerializeToFileXml(Path.Combine(file + ".missing", "x.ini")));
		}

		/// <summary>
		/// Default file on closing and at start, with and without settings.
		/// </summary>
		[Fact]
		public void DefaultFileIsWrittenOnClosingAndReadAtStart() {
			// On Unix, .NET takes the ApplicationData folder from XDG_CONFIG_HOME, so the default
			// file lands in a fresh temporary folder.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.GetDirectoryName(TempFile("x")));
			ViewModel first = new ViewModel();
			// On first start there is no default file yet, so loading succeeds and the list stays
			// empty.
			Assert.True(first.SerializeFromFileXml(null, true));
			Assert.Empty(first.GridConfigList);
			first.AddGridConfig(true);
			first.IsAutoConfigOnNew = true;
			Assert.True(first.SerializeToFileXml());
			ViewModel start = new ViewModel();
			start.SerializeFromFileXml(null, true);
			Assert.True(start.IsAutoConfigOnNew);
			Assert.True(start.GridConfigList[0].IsMosaic);
			ViewModel load = new ViewModel();
			// Without settings, only the grids are taken over and IsAutoConfigOnNew keeps its
			// default of false.
			load.SerializeFromFileXml(null, false);
			Assert.False(load.IsAutoConfigOnNew);
			Assert.Single(load.GridConfigList);
		}

		/// <summary>
		/// Batch file for two grids, none for no grid.
		/// </summary>
		[Fact]
		public void BatchFileRunsConfigureMosaicForEachGrid() {
			string file = TempFile("mosaic.bat");
			// An empty list writes no batch file.
			Assert.False(new ViewModel().CreateBatchFile(file));
			ViewModel vm = TwoGrids();
			vm.GridConfigList[1].Rotation = 270;
			Assert.True(vm.CreateBatchFile(file));
			Assert.Contains("configureMosaic.exe set rows=1 cols=1 rotate=0 nextgrid rows=1 cols=2 rotate=270\r\n", File.ReadAllText(file));
		}

		/// <summary>
		/// Validation of empty, valid and broken lists.
		/// </summary>
		[Fact]
		public void ValidateDesktopConfigNeedsWholeGrids() {
			ViewModel vm = new ViewModel();
			// An empty list is never valid.
			Assert.NotEqual(1, vm.ValidateDesktopConfig());
			vm.AddGridConfig(true);
			Assert.Equal(1, vm.ValidateDesktopConfig());
			Assert.True(vm.IsValidDesktopConfig);
			vm.AddGridConfig(false);
			// The added grid is whole, but any list change resets the flag until the next
			// validation.
			Assert.False(vm.IsValidDesktopConfig);
			// Only 0, 90, 180 and 270 degrees are valid.
			vm.GridConfigList[1].Rotation = 45;
			Assert.NotEqual(1, vm.ValidateDesktopConfig());
			vm.GridConfigList[1].Rotation = 180;
			// Here 3 displays do not match a 1 x 2 grid.
			vm.GridConfigList[0].DisplayQ = 3;
			Assert.NotEqual(1, vm.ValidateDesktopConfig());
		}

		/// <summary>
		/// GridSize writes rows and cols back.
		/// </summary>
		[Fact]
		public void GridSizeWritesRowsAndCols() {
			GridConfig grid = new GridConfig() { IsMosaic = true, DisplayQ = 6 };
			grid.GridSize = new GridSizeComboBoxElement(2, "2 x 3", 2, 3);
			Assert.Equal("Mosaic 2 x 3, rotation 0", grid.Description);
		}
	}
}
