/*
 * Opens the real main window after turning off, in Settings, the exit prompt, the code view and
 * the target question. It then finds the window's parts by walking the control tree by type. Each
 * test draws through the toolbox onto the selected tab's design form and checks the control list,
 * the property grid, the change mark in the tab title, the menus and the files written. The window
 * is shown in the constructor and closed and disposed in Dispose, which xUnit calls after each
 * test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ToolboxControl;
using Xunit;

namespace guie.Tests
{
	/// <summary>
	/// The main window as a user drives it: the toolbox, the menus, the control list, the property
	/// grid and the designs' forms. Input the tests cannot type is raised on the control it goes to.
	/// </summary>
	public class MainWindowTests : IDisposable
	{
		frmMain form;

		public MainWindowTests()
		{
			// These settings are switched off before the window is built, so it starts without
			// them.
			Settings.MAIN_ASK_EXIT = false;
			Settings.SHOW_CODE = false;
			Settings.ASK_GUI_TYPE = false;
			form = new frmMain();
			form.Show();
		}

		public void Dispose()
		{
			form.Close();
			form.Dispose();
		}

		/// <summary>
		/// Checks each child and then all of its descendants before moving to the next sibling, and
		/// returns null when nothing matches.
		/// </summary>
		static T Find<T>(Control parent, Predicate<T> match) where T : Control
		{
			foreach (Control child in parent.Controls)
			{
				if (child is T && match((T)child))
					return (T)child;
				T found = Find<T>(child, match);
				if (found != null)
					return found;
			}
			return null;
		}

		static T Find<T>(Control parent) where T : Control
		{
			return Find<T>(parent, delegate(T c) { return true; });
		}

		static object[] Items(System.Collections.IList list)
		{
			// Copies an item list into an array so xUnit can compare it with an expected array.
			object[] items = new object[list.Count];
			list.CopyTo(items, 0);
			return items;
		}

		TabControl Tabs { get { return Find<TabControl>(form); } }
		/// <summary>
		/// The design form is searched for only in the selected tab, so it follows tab changes.
		/// </summary>
		guiForm Design { get { return Find<guiForm>(Tabs.SelectedTab); } }
		/// <summary>
		/// The control list is told apart from any other combo box by being docked at the top.
		/// </summary>
		ComboBox ControlList { get { return Find<ComboBox>(form, delegate(ComboBox c) { return c.Dock == DockStyle.Top; }); } }
		PropertyGrid Grid { get { return Find<PropertyGrid>(form); } }

		ToolStripMenuItem Menu(string text)
		{
			// Searches only one level below the top menus, matching the text including its &
			// marks, and throws if the text is not found.
			foreach (ToolStripMenuItem top in form.MainMenuStrip.Items)
				foreach (ToolStripItem item in top.DropDownItems)
					if (item.Text == text)
						return (ToolStripMenuItem)item;
			throw new ArgumentException(text);
		}

		Control Draw(string kind, int x1, int y1, int x2, int y2)
		{
			Find<ToolBox>(form).SelectedItem = kind;
			// The toolbox's selected kind decides what the form's draw callback makes from the two
			// corners.
			Design.MakeCallback(Design, new Point(x1, y1), new Point(x2, y2));
			// Returns the form's second-to-last child, which the tests treat as the control just
			// drawn.
			return Design.Controls[Design.Controls.Count - 2];
		}

		[Fact]
		public void ToolboxMakesControlsThatTheListShows()
		{
			Assert.Equal("Untitled1", Tabs.SelectedTab.Text);

			Control button = Draw("Button", 40, 60, 140, 90);
			Point screen = Design.PointToScreen(new Point(200, 120));
			// DragEventArgs carries screen coordinates, so the drop point is converted, and the
			// label must land at form point (200,120).
			Input.Raise(Design, "OnDragDrop", new DragEventArgs(new DataObject(new ToolBoxEventArgs("Label")), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy));

			Assert.IsType<GUIE_Button>(button);
			Assert.Equal(new Rectangle(40, 60, 100, 30), button.Bounds);
			Assert.Equal(new Point(200, 120), Find<GUIE_Label>(Design).Location);
			Assert.Equal(new object[] { "button1", "label1" }, Items(ControlList.Items));
			// The asterisk in the tab title marks unsaved changes.
			Assert.Equal("Untitled1*", Tabs.SelectedTab.Text);

			// Clicking the button selects it in the control list.
			Input.Raise(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 50, 15, 0));
			Input.Raise(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 50, 15, 0));
			Assert.Equal("button1", ControlList.SelectedItem);

			ControlList.SelectedItem = "label1";
			// Setting SelectedItem in code does not raise SelectionChangeCommitted, so the event
			// is raised by hand to bring label1 into the grid.
			Input.Raise(ControlList, "OnSelectionChangeCommitted", EventArgs.Empty);
			Assert.Equal("label1", ((ControlType)Grid.SelectedObject).Name);

			((ControlType)Grid.SelectedObject).Name = "title";
			// The rename takes effect through the grid's change event, after which the list shows
			// the new name in place of the old one.
			Input.Raise(Grid, "OnPropertyValueChanged", new PropertyValueChangedEventArgs(null, "label1"));
			Assert.Equal(new object[] { "button1", "title" }, Items(ControlList.Items));
		}

		[Fact]
		public void StatusBarShowsThePointerOnTheDesign()
		{
			Input.Raise(Design, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 105, 73, 0));

			// The pointer at (105,73) is shown as X 100 and Y 50, the form offsets being
			// subtracted.
			Assert.Equal("X: 100  Y: 50", Find<StatusStrip>(form).Items[0].Text);
		}

		[Fact]
		public void SaveThenOpenGivesTheSameDesignInANewTab()
		{
			Control button = Draw("Button", 40, 60, 140, 90);
			string file = Files.Temp("form.guiml");

			// Saving renames the tab to the file name and clears the change mark.
			Assert.True(form.SaveFile(file));
			Assert.Equal("form.guiml", Tabs.SelectedTab.Text);
			// Opening adds a second tab, even for a file that is already open.
			Assert.True(form.OpenFile(file));

			Assert.Equal(2, Tabs.TabCount);
			Assert.Equal("form.guiml", Tabs.SelectedTab.Text);
			Assert.Equal(button.Bounds, Find<GUIE_Button>(Design).Bounds);
			Assert.Equal("button1", ControlList.Items[0]);

			// Close shuts only the selected tab.
			Menu("&Close").PerformClick();
			Assert.Equal(1, Tabs.TabCount);
		}

		[Fact]
		public void UndoAfterAFormatCommandPutsTheControlsBack()
		{
			Control a = Draw("Button", 40, 60, 140, 90);
			Control b = Draw("Button", 90, 120, 190, 150);
			// A Selection drawn over the whole area selects both buttons.
			Draw("Selection", 0, 0, 400, 300);

			Menu("Align &Lefts").PerformClick();
			Assert.Equal(40, b.Left);

			Assert.True(Menu("&Undo").Enabled);
			Menu("&Undo").PerformClick();
			Assert.Equal(90, b.Left);
			Assert.Equal(40, a.Left);

			Menu("&Redo").PerformClick();
			Assert.Equal(40, b.Left);
		}

		[Fact]
		public void AMoveMarksTheDesignChanged()
		{
			Control button = Draw("Button", 40, 60, 140, 90);
			// The save clears the change mark, and a click alone does not set it again; the key
			// move does.
			Assert.True(form.SaveFile(Files.Temp("form.guiml")));
			Input.Raise(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 50, 15, 0));
			Input.Raise(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 50, 15, 0));
			Assert.Equal("form.guiml", Tabs.SelectedTab.Text);

			Input.Raise(button, "OnKeyDown", new KeyEventArgs(Keys.Right));

			Assert.Equal("form.guiml*", Tabs.SelectedTab.Text);
		}

		[Fact]
		public void SnapToGridMovesByTheGrid()
		{
			Control button = Draw("Button", 40, 60, 140, 90);
			ControlList.SelectedItem = "button1";
			Input.Raise(ControlList, "OnSelectionChangeCommitted", EventArgs.Empty);

			// Snap to Grid makes the arrow key raised on the button move it by the grid step.
			Menu("Snap to &Grid").PerformClick();
			Input.Raise(button, "OnKeyDown", new KeyEventArgs(Keys.Right));

			Assert.Equal(40 + Settings.SNAP_TO_GRID, button.Left);
		}

		[Fact]
		public void ExportWritesTheTargetsFile()
		{
			Draw("Button", 40, 60, 140, 90);
			string file = Files.Temp("form.rb");

			Assert.True(form.ExportFile(GuiTypeEnum.wxRuby, file));

			// The button drawn at (40,60) is exported at (35,37).
			Assert.Contains("@button1 = Button.new(@panel, -1, 'button', Point.new(35,37)", File.ReadAllText(file));
		}

		[Fact]
		public void AnExportedScriptFindsItsPictureBesideIt()
		{
			string png = Files.Temp("picture.png");
			using (Bitmap bmp = new Bitmap(6, 4))
				bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
			((PictureBox)Draw("PictureBox", 40, 60, 140, 130)).Image = Image.FromFile(png);
			string file = Files.Temp("form.py");

			Assert.True(form.ExportFile(GuiTypeEnum.wxPython, file));

			Assert.Contains("wx.Bitmap('picturebox1img.png')", File.ReadAllText(file));
			// The export folder must hold just the script and the picture, written under the
			// control's name, which the script loads by that relative name.
			Assert.Equal(new string[] { "form.py", "picturebox1img.png" }, Array.ConvertAll(Directory.GetFiles(Path.GetDirectoryName(file)), Path.GetFileName));
			string perl = Files.Temp("form.pl");
			Assert.True(form.ExportFile(GuiTypeEnum.wxPerl, perl));
			Assert.Contains("Wx::Image->new('picturebox1img.png', wxBITMAP_TYPE_PNG)", File.ReadAllText(perl));
			// The Perl file uses CRLF between the package line and the use line.
			Assert.Contains("package MyFrame;\r\nuse Wx qw(:everything);", File.ReadAllText(perl));
		}
	}
}
