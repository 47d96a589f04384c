/*
 * Drives a Design (a form being edited, with its control list, manager and undo traveler) through
 * the calls the editor itself makes. These include making controls from toolbox names, drawing
 * them by rectangle, moving them with keys and mouse drags, aligning, copying, cutting, deleting,
 * undoing and redoing. Saved .guiml files are opened into a fresh Design and compared control by
 * control, and they are exported to each target language to check the written lines. Settings is
 * static and shared across tests, so tests that change the indentation, the interpreter path or
 * the config location put them back before returning.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace guie.Tests
{
	public class DesignTests
	{
		[Fact]
		public void EveryToolboxKindIsMadeAndRegistered()
		{
			// The toolbox names and the wrapper types are parallel arrays: the control made from
			// kinds[i] must be i-th in the list and carry wrappers[i] as its property object.
			// Calendar, for example, maps to MonthCalendarType.
			string[] kinds = { "Button", "Label", "TextBox", "CheckBox", "RadioButton", "ListBox", "ComboBox",
				"ListView", "TreeView", "ProgressBar", "PictureBox", "TrackBar", "Calendar", "GroupBox",
				"Open Dialog", "Save Dialog", "Color Dialog", "Folder Browser Dialog", "Font Dialog" };
			Type[] wrappers = { typeof(ButtonType), typeof(LabelType), typeof(TextBoxType), typeof(CheckBoxType),
				typeof(RadioButtonType), typeof(ListBoxType), typeof(ComboBoxType), typeof(ListViewType),
				typeof(TreeViewType), typeof(ProgressBarType), typeof(PictureBoxType), typeof(TrackBarType),
				typeof(MonthCalendarType), typeof(GroupBoxType), typeof(DialogOpenType), typeof(DialogSaveType),
				typeof(DialogColorType), typeof(DialogFolderBrowserType), typeof(DialogFontType) };
			Design d = new Design();

			// Each call must add exactly one ControlStruct, in call order, for the index checks
			// below to line up.
			for (int i = 0; i < kinds.Length; i++)
				d.manager.MakeControl(d.id, kinds[i], false);

			Assert.Equal(kinds.Length, d.Controls.controls.Count);
			for (int i = 0; i < kinds.Length; i++)
			{
				ControlStruct cstruct = (ControlStruct)d.Controls.controls[i];
				Assert.IsType(wrappers[i], cstruct.prop);
				// Both the control and its selection frame hang on the design's form, and the
				// struct is also recorded in added.
				Assert.Same(d.Window.guiform, cstruct.ctrl.Parent);
				Assert.Same(d.Window.guiform, cstruct.selection.Parent);
				Assert.True(d.added.Contains(cstruct));
			}
		}

		[Fact]
		public void DrawnRectangleGivesLocationAndSize()
		{
			Design d = new Design();

			// The corners are given as (120,90) and (40,60), so the rectangle is normalised: its
			// location is the smaller corner and its size is 80 by 30.
			ControlStruct button = d.Draw("Button", 120, 90, 40, 60);

			Assert.Equal(new Rectangle(40, 60, 80, 30), button.ctrl.Bounds);
			// The property Location is the control's position less the Settings offsets, while the
			// control itself keeps the drawn position.
			Assert.Equal(new Point(40 - Settings.CTRL_OFFSET_X, 60 - Settings.CTRL_OFFSET_Y), button.prop.Location);
		}

		/// <summary>
		/// Several kinds of value: text, items, nested tree nodes, a colour, a font, a control in a
		/// group box, and the form's own properties.
		/// </summary>
		internal static Design Sample()
		{
			// Controls are named by kind and count (button1, textbox1, ...), and the tests look
			// them up by those names with GetStruct.
			Design d = new Design();
			// The caption holds an apostrophe, so every export has to escape it inside its
			// quoting.
			d.Window.props.Caption = "Sam's sample";
			d.Window.props.Size = new Size(420, 320);
			ButtonType button = (ButtonType)d.Draw("Button", 20, 40, 120, 70).prop;
			button.Text = "Don't press";
			button.BackColor = Color.FromArgb(255, 0, 0);
			button.Font = new Font("Arial", 12f);
			TextBoxType text = (TextBoxType)d.Draw("TextBox", 20, 80, 160, 100).prop;
			text.Text = "hello";
			text.Multiline = true;
			((ListBoxType)d.Draw("ListBox", 200, 40, 300, 120).prop).Items = new string[] { "one", "two" };
			TreeNode root = new TreeNode("root");
			root.Nodes.Add("leaf");
			root.Nodes[0].Nodes.Add("deep");
			((TreeViewType)d.Draw("TreeView", 200, 130, 300, 200).prop).Nodes.Add(root);
			// The calendar adds a date value, which the wxPython export writes as dt_Today.
			d.Draw("Calendar", 320, 40, 400, 120);
			d.Draw("GroupBox", 20, 150, 180, 280);
			ControlStruct label = d.Draw("Label", 40, 180, 120, 200);
			((LabelType)label.prop).Text = "inside";
			// Group membership is set by name, and DoGroupAssociation then parents the label in
			// the group box.
			label.prop.SetGroupName("groupbox1");
			d.Controls.DoGroupAssociation();
			return d;
		}

		[Fact]
		public void SavedDesignOpensWithTheSameControlsAndValues()
		{
			Design d = Sample();
			string file = Files.Temp("sample.guiml");
			Assert.True(d.manager.guimlSave(d.id, file));

			Design e = new Design();
			// Opening into a new Design shows that the file alone carries the state, because
			// nothing is shared with d.
			Assert.True(e.manager.guimlOpen(e.id, file));

			Assert.Equal("Sam's sample", e.Window.props.Caption);
			Assert.Equal(new Size(420, 320), e.Window.props.Size);
			Assert.Equal(d.Controls.controls.Count, e.Controls.controls.Count);
			// Controls come back in saved order, with the same type, name and bounds.
			for (int i = 0; i < d.Controls.controls.Count; i++)
			{
				ControlStruct a = (ControlStruct)d.Controls.controls[i];
				ControlStruct b = (ControlStruct)e.Controls.controls[i];
				Assert.Equal(a.type, b.type);
				Assert.Equal(a.prop.Name, b.prop.Name);
				Assert.Equal(a.ctrl.Bounds, b.ctrl.Bounds);
			}
			ButtonType button = (ButtonType)e.Controls.GetStruct("button1").prop;
			Assert.Equal("Don't press", button.Text);
			// Colours are compared by ARGB value, because Color equality also compares how a
			// colour was made, not only its channels.
			Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), button.BackColor.ToArgb());
			Assert.Equal(12f, button.Font.Size);
			Assert.Equal("hello", ((TextBoxType)e.Controls.GetStruct("textbox1").prop).Text);
			Assert.True(((TextBoxType)e.Controls.GetStruct("textbox1").prop).Multiline);
			Assert.Equal(new string[] { "one", "two" }, ((ListBoxType)e.Controls.GetStruct("listbox1").prop).Items);
			TreeNodeCollection nodes = ((TreeViewType)e.Controls.GetStruct("treeview1").prop).Nodes;
			Assert.Equal("root", nodes[0].Text);
			Assert.Equal("deep", nodes[0].Nodes[0].Nodes[0].Text);
			ControlStruct label = e.Controls.GetStruct("label1");
			// After loading, the label is parented in the group box again and keeps its group
			// name.
			Assert.Same(e.Controls.GetStruct("groupbox1").ctrl, label.ctrl.Parent);
			Assert.Equal("groupbox1", label.prop.GroupName);
		}

		static string Export(GuiTypeEnum type, string guiml)
		{
			// The output file sits beside the .guiml, with the target's enum name appended as its
			// extension.
			string output = guiml + "." + type;
			Assert.True(new GUICreatorFactory(type).GUIMLManager.Export(guiml, output));
			return File.ReadAllText(output);
		}

		[Fact]
		public void ExportWritesEachLanguagesLines()
		{
			// Tab indentation is set so that the expected lines can start with two tab characters.
			Settings.TABTYPE = TabTypeEnum.Tab;
			string file = Files.Temp("sample.guiml");
			Design d = Sample();
			Assert.True(d.manager.guimlSave(d.id, file));

			string py = Export(GuiTypeEnum.wxPython, file);
			// The apostrophe is escaped as \' inside single quotes, and the form size is written
			// as (420, 320).
			Assert.Contains("\t\twx.Frame.__init__(self, parent, -1, 'Sam\\'s sample', wx.DefaultPosition, (420, 320), style=wx.CLOSE_BOX | wx.SYSTEM_MENU | wx.CAPTION | wx.RESIZE_BORDER | 0 | 0 | wx.MAXIMIZE_BOX | wx.MINIMIZE_BOX)", py);
			// The button drawn from (20,40) to (120,70) is exported at (15,17) with size (100,
			// 30): the position less the form offsets, and the size taken from the rectangle.
			Assert.Contains("\t\tself.button1 = wx.Button(self.panel, -1, 'Don\\'t press', (15,17), (100, 30))", py);
			Assert.Contains("\t\tself.button1.SetBackgroundColour(wx.Colour(255, 0, 0))", py);
			// The height of the size is left out of the check, and the multiline style follows
			// later on the same line.
			Assert.Contains("\t\tself.textbox1 = wx.TextCtrl(self.panel, -1, 'hello', (15,57), size=(140, ", py);
			Assert.Contains(", style=wx.TE_MULTILINE)", py);
			Assert.Contains("\t\tself.listbox1_list = ['one','two']", py);
			// Tree item names add one digit per level to the control name: root's first child is
			// _0, its child leaf is _00, and deep under leaf is _000.
			Assert.Contains("\t\tself.treeview1_0 = self.treeview1.AppendItem(self.treeview1_root, \"root\")", py);
			Assert.Contains("\t\tself.treeview1_000 = self.treeview1.AppendItem(self.treeview1_00, \"deep\")", py);
			Assert.Contains("\t\tdt_Today = wx.DateTimeFromDMY(", py);

			Assert.Contains("\t\t@button1 = Button.new(@panel, -1, 'Don\\'t press', Point.new(15,17), Size.new(100, 30))", Export(GuiTypeEnum.wxRuby, file));
			string perl = Export(GuiTypeEnum.wxPerl, file);
			Assert.Contains("\t\tmy $this = $class->SUPER::new( undef, -1, 'Sam\\'s sample', [-1,-1], [420, 320]);", perl);
			Assert.Contains("\t\t$this->{button1} = Wx::Button->new($panel, -1, 'Don\\'t press',[15,17], [100, 30]);", perl);
			string ipy = Export(GuiTypeEnum.IronPython, file);
			Assert.Contains("\t\tself.button1 = Button(Text='Don\\'t press', Location=Point(15,17), Size=Size(100, 30))", ipy);
			// In IronPython, grouped controls are added to the Controls collection of their group
			// box.
			Assert.Contains("\t\tself.groupbox1.Controls.Add(self.label1)", ipy);
		}

		[Fact]
		public void ExportedWxPythonScriptCompiles()
		{
			// Four-space indentation is checked here, and the tab setting is restored right after
			// the export so later tests are not affected.
			Settings.TABTYPE = TabTypeEnum.Space;
			Settings.NUMSPACE = 4;
			Design d = Sample();
			string file = Files.Temp("sample.guiml");
			d.manager.guimlSave(d.id, file);
			string script = Path.ChangeExtension(file, "py");
			Assert.True(new GUICreatorFactory(GuiTypeEnum.wxPython).GUIMLManager.Export(file, script));
			Settings.TABTYPE = TabTypeEnum.Tab;

			Assert.Contains("\n        self.button1 = wx.Button(", File.ReadAllText(script));
			// py_compile only compiles the script without running it, so this needs python3 on the
			// path but not the wx library.
			Process python = Process.Start(new ProcessStartInfo("python3", "-m py_compile \"" + script + "\"") { UseShellExecute = false });
			python.WaitForExit();
			Assert.Equal(0, python.ExitCode);
		}

		[Fact]
		public void ArrowKeysMoveByOneOrByTheGrid()
		{
			Design d = new Design();
			ControlStruct button = d.Draw("Button", 40, 60, 120, 90);
			// DrawSelection makes the button the selection that the arrow keys act on.
			d.Controls.DrawSelection(button);

			// Without snapping, one key press moves the control by one pixel.
			d.Key(Keys.Right);
			Assert.Equal(new Point(41, 60), button.ctrl.Location);

			d.manager.SetSnapToGrid(d.Window, true);
			// With snapping on, Down moves by SNAP_TO_GRID, and the selection frame follows,
			// offset by half its size on each axis.
			d.Key(Keys.Down);
			Assert.Equal(new Point(41, 60 + Settings.SNAP_TO_GRID), button.ctrl.Location);
			Assert.Equal(new Point(41 - Settings.CONTROL_SELECTION_SIZE / 2, 60 + Settings.SNAP_TO_GRID - Settings.CONTROL_SELECTION_SIZE / 2), button.selection.Location);
		}

		[Fact]
		public void KeysOnTheFormActOnTheRubberBandSelection()
		{
			Design d = new Design();
			ControlStruct a = d.Draw("Button", 40, 40, 120, 70);
			ControlStruct b = d.Draw("Button", 40, 100, 120, 130);
			ControlStruct outside = d.Draw("Button", 200, 40, 280, 70);
			// The Selection kind draws a rubber band from (30,30) to (277,140). It holds a and b
			// but not the third button, which ends at x 280, past 277, so only controls wholly
			// inside are picked.
			d.Draw("Selection", 30, 30, 277, 140);

			// IsInputKey is protected, so reflection is used to call it. It must claim the arrow
			// key, or WinForms would treat Right as focus navigation and OnKeyDown would never see
			// it.
			Assert.True((bool)typeof(guiForm).GetMethod("IsInputKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(d.Window.guiform, new object[] { Keys.Right }));
			// The key is raised on the form itself, not on any of the controls.
			Input.Raise(d.Window.guiform, "OnKeyDown", new KeyEventArgs(Keys.Right));

			Assert.Equal(new Point(41, 40), a.ctrl.Location);
			Assert.Equal(new Point(41, 100), b.ctrl.Location);
			Assert.Equal(new Point(200, 40), outside.ctrl.Location);
		}

		static void Drag(Control ctrl, int dx, int dy)
		{
			// Presses at (5,5) in the control, moves by (dx,dy) with the button held, then
			// releases at that point.
			Input.Raise(ctrl, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
			Input.Raise(ctrl, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 5 + dx, 5 + dy, 0));
			Input.Raise(ctrl, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5 + dx, 5 + dy, 0));
		}

		[Fact]
		public void ADragOutOfAGroupBoxLandsWhereItIsReleased()
		{
			Design d = new Design();
			d.Draw("GroupBox", 20, 40, 220, 200);
			ControlStruct button = d.Draw("Button", 250, 60, 310, 85);
			// The first drag drops the button at form point (60,80), which lies inside the group
			// box spanning (20,40) to (220,200).
			Drag(button.ctrl, -190, 20);

			// The second drag goes 150 further down, past the box's bottom edge. The button must
			// return to the form at its form position (60,230), not at a position relative to the
			// group.
			Drag(button.ctrl, 0, 150);

			Assert.Same(d.Window.guiform, button.ctrl.Parent);
			Assert.Equal(new Point(60, 230), button.ctrl.Location);
		}

		[Fact]
		public void AlignLeftsLinesUpTheSelection()
		{
			Design d = new Design();
			ControlStruct a = d.Draw("Button", 40, 40, 120, 70);
			ControlStruct b = d.Draw("Label", 90, 100, 150, 120);
			// SelectAll puts both controls in the selection that the align commands act on.
			d.SelectAll();

			// Both lefts end up at 40, which is the left of a.
			d.manager.AlignLefts(d.Window);

			Assert.Equal(40, a.ctrl.Left);
			Assert.Equal(40, b.ctrl.Left);

			// A selection that starts beyond the form's right and bottom edges.
			int width = d.Window.guiform.Width, height = d.Window.guiform.Height;
			a.ctrl.Location = new Point(width + 20, height + 10);
			b.ctrl.Location = new Point(width + 50, height + 40);
			d.manager.AlignLefts(d.Window);
			d.manager.AlignTops(d.Window);
			// b takes a's left and top even beyond the form's edges, so the alignment is not
			// clipped to the form.
			Assert.Equal(new Point(width + 20, height + 10), b.ctrl.Location);

			d.manager.AlignCenterHorizontal(d.Window);
			d.manager.AlignCenterVertical(d.Window);
			// Centring puts a in the middle of the form: its left is (width - a.Width) / 2, and
			// its top is worked out the same way with the heights.
			Assert.Equal(new Point((width - a.ctrl.Width) / 2, (height - a.ctrl.Height) / 2), a.ctrl.Location);
		}

		[Fact]
		public void CopyAndPasteThroughTheKeys()
		{
			Design d = new Design();
			ControlStruct button = d.Draw("Button", 40, 40, 120, 70);
			((ButtonType)button.prop).Text = "Copy me";
			d.Controls.DrawSelection(button);

			// The key sequence is Ctrl then C, followed by Ctrl then V.
			d.Key(Keys.ControlKey, Keys.C, Keys.ControlKey, Keys.V);

			// The pasted copy gets the next free name, button2, and sits 10 further on each axis
			// than the original at (40,40).
			ControlStruct copy = d.Controls.GetStruct("button2");
			Assert.Equal("Copy me", ((ButtonType)copy.prop).Text);
			Assert.Equal(new Point(50, 50), copy.ctrl.Location);
		}

		[Fact]
		public void UndoAndRedoAMove()
		{
			Design d = new Design();
			ControlStruct button = d.Draw("Button", 40, 40, 120, 70);
			d.Controls.DrawSelection(button);
			// The count is read after drawing, so the check measures only the step added by the
			// key press.
			int steps = d.undoCount;
			d.Key(Keys.Right);
			Assert.Equal(steps + 1, d.undoCount);

			d.Window.traveler.Undo();
			Assert.Equal(new Point(40, 40), button.ctrl.Location);
			// Undo moves the step to the redo list, and Redo takes it back, leaving the list
			// empty.
			Assert.Equal(1, d.redoCount);

			d.Window.traveler.Redo();
			Assert.Equal(new Point(41, 40), button.ctrl.Location);
			Assert.Equal(0, d.redoCount);
		}

		[Fact]
		public void UndoBringsADeletedControlBack()
		{
			Design d = new Design();
			ControlStruct button = d.Draw("Button", 40, 40, 120, 70);
			d.Controls.DrawSelection(button);

			// Deleting asks for confirmation, which is answered with Yes for the length of the
			// using block.
			using (Answer yes = new Answer("Yes"))
				d.Key(Keys.Delete);
			Assert.Null(button.ctrl.Parent);
			// The deleted control has left the selection, so the next key does not move it.
			d.Key(Keys.Right);
			Assert.Equal(new Point(40, 40), button.ctrl.Location);

			d.Window.traveler.Undo();
			// Undo restores the very same ControlStruct, with both its control and its selection
			// frame parented on the form again.
			Assert.Same(d.Window.guiform, button.ctrl.Parent);
			Assert.Same(d.Window.guiform, button.selection.Parent);
			Assert.True(d.Controls.controls.Contains(button));
		}

		[Fact]
		public void UndoAndRedoADragIntoAGroupBox()
		{
			Design d = new Design();
			ControlStruct group = d.Draw("GroupBox", 20, 40, 220, 200);
			ControlStruct button = d.Draw("Button", 250, 60, 310, 85);

			Drag(button.ctrl, -190, 20);
			Assert.Same(group.ctrl, button.ctrl.Parent);

			d.Window.traveler.Undo();
			// Undoing the drag puts the button back on the form at its old spot (250,60) and
			// clears its group.
			Assert.Same(d.Window.guiform, button.ctrl.Parent);
			Assert.Equal(new Point(250, 60), button.ctrl.Location);
			Assert.False(button.prop.isGrouped());

			d.Window.traveler.Redo();
			Assert.Same(group.ctrl, button.ctrl.Parent);
			// Redo regroups the button at (40,40) relative to the group box: the drop point
			// (60,80) less the box origin (20,40).
			Assert.Equal(new Point(40, 40), button.ctrl.Location);
			Assert.Same(group, button.prop.GetGroup());
		}

		[Fact]
		public void APasteIsOneStep()
		{
			Design d = new Design();
			d.Draw("Button", 40, 40, 120, 70);
			d.Draw("Label", 40, 100, 120, 120);
			d.SelectAll();
			d.Key(Keys.ControlKey, Keys.C, Keys.ControlKey, Keys.V);
			// button2 exists only after the paste, and the same object is checked again after
			// Redo.
			ControlStruct copy = d.Controls.GetStruct("button2");

			d.Window.traveler.Undo();
			// One undo removes both pasted controls together.
			Assert.Equal(2, d.Controls.controls.Count);

			d.Window.traveler.Redo();
			Assert.Equal(4, d.Controls.controls.Count);
			Assert.Equal(new Point(50, 50), copy.ctrl.Location);
		}

		[Fact]
		public void ACutOfTwoControlsIsOneStep()
		{
			Design d = new Design();
			ControlStruct a = d.Draw("Button", 40, 40, 120, 70);
			ControlStruct b = d.Draw("Label", 40, 100, 120, 120);
			d.SelectAll();
			int steps = d.undoCount;

			d.Key(Keys.ControlKey, Keys.X);
			Assert.Empty(d.Controls.controls);
			Assert.Equal(steps + 1, d.undoCount);

			d.Window.traveler.Undo();
			// Undo restores the cut controls in their original order.
			Assert.Equal(new ArrayList { a, b }, d.Controls.controls);
			Assert.Same(d.Window.guiform, b.ctrl.Parent);

			d.Window.traveler.Redo();
			Assert.Empty(d.Controls.controls);
			Assert.Null(a.ctrl.Parent);
		}

		[Fact]
		public void SettingsAreSavedAndReadBack()
		{
			string home = Files.Temp("config");
			// Settings saves under XDG_CONFIG_HOME, which is pointed here at a scratch folder.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
			try
			{
				Settings.PYTHON_PATH = "/usr/bin/python3";
				Settings.SELECTED_GUI_TYPE = GuiTypeEnum.wxPerl;
				Settings.GUIFORM_DEFAULT_SIZE = new Size(640, 480);
				Assert.True(Settings.Instance().Save());
				Settings.PYTHON_PATH = "";
				Settings.SELECTED_GUI_TYPE = GuiTypeEnum.wxPython;
				Settings.GUIFORM_DEFAULT_SIZE = new Size(400, 300);

				// Clearing the private singleton field forces Instance to build a new Settings,
				// and that new instance reads the saved file back.
				typeof(Settings).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
				Settings.Instance();

				Assert.Equal("/usr/bin/python3", Settings.PYTHON_PATH);
				Assert.Equal(GuiTypeEnum.wxPerl, Settings.SELECTED_GUI_TYPE);
				Assert.Equal(new Size(640, 480), Settings.GUIFORM_DEFAULT_SIZE);

				// A folder that cannot be made: the settings are not saved.
				File.WriteAllText(home + "/file", "");
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home + "/file");
				Assert.False(Settings.Instance().Save());
			}
			finally
			{
				// The statics are put back even when an assertion fails, because other tests share
				// them.
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
				Settings.PYTHON_PATH = "";
				Settings.SELECTED_GUI_TYPE = GuiTypeEnum.wxPython;
				Settings.GUIFORM_DEFAULT_SIZE = new Size(400, 300);
			}
		}

		[Fact]
		public void RunHandsTheGeneratedScriptToTheInterpreter()
		{
			string received = Files.Temp("received.py");
			string interpreter = Path.Combine(Path.GetDirectoryName(received), "python.sh");
			File.WriteAllText(interpreter, "#!/bin/sh\necho \"$1\" > " + received + ".path\ncp \"$1\" " + received + "\n");
			Process.Start("chmod", "+x " + interpreter).WaitForExit();
			Design d = Sample();
			string file = Files.Temp("sample.guiml");
			d.manager.guimlSave(d.id, file);
			Settings.PYTHON_PATH = interpreter;
			string current = Environment.CurrentDirectory;
			// The working directory is moved to the scratch folder, and the last check expects the
			// script Run hands over to be in that folder.
			Environment.CurrentDirectory = Path.GetDirectoryName(received);
			try
			{
				Assert.True(new GUICreatorFactory(GuiTypeEnum.wxPython).GUIMLManager.Run(file));
				// Run can return before the interpreter has finished, so the copy is polled for up
				// to about ten seconds (100 tries of 100 ms).
				for (int i = 0; i < 100 && !File.Exists(received); i++)
					Thread.Sleep(100);
			}
			finally
			{
				Settings.PYTHON_PATH = "";
				Environment.CurrentDirectory = current;
			}

			Assert.Contains("self.button1 = wx.Button(", File.ReadAllText(received));
			Assert.Equal(Path.GetDirectoryName(received), Path.GetDirectoryName(File.ReadAllText(received + ".path").Trim()));
		}
	}
}
