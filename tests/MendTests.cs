/*
 * Checks particular behaviours of the designer through save, reopen and export: dialog kinds and
 * captions, form flags, clamped locations, replaced list columns and tree nodes, and pictures
 * written beside the design. It also covers the settings dialog's validation, how each language
 * exports group boxes, trees and list views, files whose XML has no spacing, and dates and font
 * sizes under different cultures. SaveAndExport and Reopen write the design to a scratch .guiml
 * file and read it back through the manager, so each check covers the file format as well as the
 * in-memory state.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace guie.Tests
{
	public class MendTests
	{
		static string SaveAndExport(Design d, GuiTypeEnum type)
		{
			string file = Files.Temp("design.guiml");
			Assert.True(d.manager.guimlSave(d.id, file));
			// Export reads the saved file, not the Design, and writes its result beside that file
			// with .out appended.
			Assert.True(new GUICreatorFactory(type).GUIMLManager.Export(file, file + ".out"));
			return File.ReadAllText(file + ".out");
		}

		static Design Reopen(Design d)
		{
			string file = Files.Temp("design.guiml");
			Assert.True(d.manager.guimlSave(d.id, file));
			Design e = new Design();
			Assert.True(e.manager.guimlOpen(e.id, file));
			return e;
		}

		[Fact]
		public void ASaveDialogStaysASaveDialogWithItsCaption()
		{
			Design d = new Design();
			// The toolbox name Save Dialog becomes the stored type "save dialog", in lower case.
			ControlStruct dialog = d.Draw("Save Dialog", 40, 40, 72, 72);
			((GUIE_DialogSave)dialog.ctrl).TitleCaption = "Save the report";

			Assert.Equal("save dialog", dialog.type);
			// A save dialog is exported with the save style and with its caption as the message.
			Assert.Contains("self.dialogsave1 = wx.FileDialog(self.panel, message='Save the report', defaultDir='', defaultFile='', wildcard='', style=wx.SAVE | wx.CHANGE_DIR)", SaveAndExport(d, GuiTypeEnum.wxPython));
			ControlStruct reopened = Reopen(d).Controls.GetStruct("dialogsave1");
			Assert.IsType<GUIE_DialogSave>(reopened.ctrl);
			Assert.Equal("Save the report", ((GUIE_DialogSave)reopened.ctrl).TitleCaption);
		}

		[Fact]
		public void AnOpenDialogsCaptionIsExported()
		{
			Design d = new Design();
			((GUIE_DialogOpen)d.Draw("Open Dialog", 40, 40, 72, 72).ctrl).TitleCaption = "Pick a file";

			Assert.Contains("self.dialogopen1 = OpenFileDialog(Multiselect=False, Title='Pick a file'", SaveAndExport(d, GuiTypeEnum.IronPython));
		}

		[Fact]
		public void ShowInTaskbarSurvivesSaveAndOpen()
		{
			Design d = new Design();
			// ShowInTaskbar is a flag on the form's own properties, not on a control's.
			d.Window.props.ShowInTaskbar = true;

			Assert.True(Reopen(d).Window.props.ShowInTaskbar);
		}

		[Fact]
		public void ALocationTooSmallOnBothAxesIsClampedOnBoth()
		{
			Design d = new Design();
			ControlType button = d.Draw("Button", 40, 40, 120, 70).prop;

			// Both coordinates are below the minimum and each one is clamped, so the result equals
			// CONTROL_MIN_LOCATION exactly.
			button.Location = new Point(-30, -40);

			Assert.Equal(Settings.CONTROL_MIN_LOCATION, button.Location);
		}

		[Fact]
		public void AssignedColumnsAndNodesReplaceTheControlsOwn()
		{
			Design d = new Design();
			ListViewType listview = (ListViewType)d.Draw("ListView", 40, 40, 200, 140).prop;
			listview.Columns = new string[] { "Name", "Size", "Date" };

			// A shorter assignment replaces the old columns; any nulls in the getter's array are
			// filtered out before the comparison.
			listview.Columns = new string[] { "Name", "Date" };

			Assert.Equal(new string[] { "Name", "Date" }, Array.FindAll(listview.Columns, delegate(string c) { return c != null; }));

			TreeView source = new TreeView();
			source.Nodes.Add("root").Nodes.Add("leaf");
			TreeViewType tree = (TreeViewType)d.Draw("TreeView", 220, 40, 320, 140).prop;
			tree.Nodes = source.Nodes;
			// The given nodes stay in their own tree: taking one out there leaves the design's.
			source.Nodes[0].Nodes[0].Remove();
			Assert.Equal("leaf", tree.Nodes[0].Nodes[0].Text);
		}

		[Fact]
		public void APictureAndAFormIconAreSavedBesideTheDesign()
		{
			string png = Files.Temp("picture.png");
			using (Bitmap bmp = new Bitmap(6, 4))
				bmp.Save(png, ImageFormat.Png);
			Design d = new Design();
			((PictureBoxType)d.Draw("PictureBox", 40, 40, 120, 100).prop).Image = Image.FromFile(png);
			// The form icon is set from the same PNG, so two images have to be saved.
			d.Window.props.Icon = Image.FromFile(png);
			string file = Files.Temp("design.guiml");

			Assert.True(d.manager.guimlSave(d.id, file));

			string folder = Path.GetDirectoryName(file);
			// The picture is stored as the control name followed by img, and the icon as img.png
			// with no control name in front.
			Assert.True(File.Exists(Path.Combine(folder, "picturebox1img.png")));
			Assert.True(File.Exists(Path.Combine(folder, "img.png")));
			Design e = new Design();
			Assert.True(e.manager.guimlOpen(e.id, file));
			// Reopening loads both images from the files beside the design, each back at 6 by 4.
			Assert.Equal(new Size(6, 4), ((PictureBoxType)e.Controls.GetStruct("picturebox1").prop).Image.Size);
			Assert.Equal(new Size(6, 4), e.Window.props.Icon.Size);
		}

		[Fact]
		public void TheSettingsDialogRefusesABlankSizeOrSpaceCount()
		{
			// The dialog is given no owner and the shared Settings instance.
			using (frmSettings settings = new frmSettings(null, Settings.Instance()))
			{
				settings.Show();
				MaskedTextBox width = (MaskedTextBox)settings.Controls.Find("mtxtWidth", true)[0];

				width.Text = "";

				// ValidateChildren runs each child's Validating handler, and a blank width makes
				// it fail.
				Assert.False(settings.ValidateChildren());
				width.Text = "640";
				Assert.True(settings.ValidateChildren());

				// Space indentation with a blank count: Save stores nothing and the dialog stays.
				TabTypeEnum tabtype = Settings.TABTYPE;
				((RadioButton)settings.Controls.Find("rbSpace", true)[0]).Checked = true;
				settings.Controls.Find("mtxtNumSpace", true)[0].Text = "";
				((Button)settings.Controls.Find("btnSave", true)[0]).PerformClick();
				Assert.True(settings.Visible);
				Assert.Equal(tabtype, Settings.TABTYPE);
			}
		}

		[Fact]
		public void WxRubyAndWxPerlWriteGroupBoxesAndTreeViews()
		{
			Design d = new Design();
			d.Draw("GroupBox", 40, 40, 200, 140);
			((TreeViewType)d.Draw("TreeView", 220, 40, 320, 140).prop).Nodes.Add("first").Nodes.Add("second");

			string ruby = SaveAndExport(d, GuiTypeEnum.wxRuby);
			// Ruby writes a group box as a StaticBox, with its label in double quotes.
			Assert.Contains("\t\t@groupbox1 = StaticBox.new(@panel, -1, \"groupbox\", Point.new(35,17), Size.new(160, 100))", ruby);
			// Before the design's own nodes are appended, a root labelled Root is added.
			Assert.Contains("\t\t@treeview1_root = @treeview1.add_root(\"Root\")", ruby);
			Assert.Contains("\t\t@treeview1_0 = @treeview1.append_item(@treeview1_root, \"first\")", ruby);
			Assert.Contains("\t\t@treeview1_00 = @treeview1.append_item(@treeview1_0, \"second\")", ruby);
			string perl = SaveAndExport(d, GuiTypeEnum.wxPerl);
			// Perl gives position and size as array references, and the tree control takes no
			// style argument.
			Assert.Contains("$this->{treeview1} = Wx::TreeCtrl->new($panel, -1, [215,17], [100, 100]);", perl);
			Assert.Contains("$this->{treeview1_0} = $this->{treeview1}->AppendItem($this->{treeview1_root}, \"first\");", perl);
		}

		[Fact]
		public void IronPythonLinesAreWrittenAsTheyRun()
		{
			Design d = new Design();
			ListViewType listview = (ListViewType)d.Draw("ListView", 40, 40, 200, 140).prop;
			listview.Items.Add(new ListViewItem(new string[] { "row", "cell" }));
			d.Draw("Save Dialog", 220, 40, 252, 72);
			d.Window.props.StayOnTop = true;

			string ipy = SaveAndExport(d, GuiTypeEnum.IronPython);

			// Only the second cell gets its own Text line, named listview1_item01; the first cell
			// gets no line of its own.
			Assert.Contains("listview1_item01.Text = \"cell\"", ipy);
			Assert.DoesNotContain("listview1_item00", ipy);
			// A save dialog with no caption is exported with the default title.
			Assert.Contains("self.dialogsave1 = SaveFileDialog(Title='Choose a file',", ipy);
			// StayOnTop is exported as TopMost set to 1.
			Assert.Contains("self.TopMost = 1", ipy);
		}

		[Fact]
		public void AFileWithNoSpaceBetweenTagsOrCheckValuesIsReadWhole()
		{
			Design d = new Design();
			((TreeViewType)d.Draw("TreeView", 40, 40, 140, 140).prop).Nodes.Add("first");
			d.Draw("CheckBox", 160, 40, 260, 64);
			d.Draw("RadioButton", 160, 80, 260, 104);
			string file = Files.Temp("design.guiml");
			Assert.True(d.manager.guimlSave(d.id, file));
			// Whitespace between tags is stripped and the Boolean values are cut out, so the
			// reader must manage without either.
			string xml = Regex.Replace(File.ReadAllText(file), @">\s+<", "><");
			// The file is written back as UTF-16 (Encoding.Unicode).
			File.WriteAllText(file, Regex.Replace(xml, "<Value type=\"System.Boolean\">\\w+</Value>", ""), Encoding.Unicode);

			Design e = new Design();
			Assert.True(e.manager.guimlOpen(e.id, file));
			Assert.Equal(new Point(40, 40), e.Controls.GetStruct("treeview1").ctrl.Location);
			// Any message box shown during export is answered with OK.
			using (new Answer("OK"))
				foreach (GuiTypeEnum type in new GuiTypeEnum[] { GuiTypeEnum.wxPython, GuiTypeEnum.wxRuby, GuiTypeEnum.wxPerl, GuiTypeEnum.IronPython })
				{
					Assert.True(new GUICreatorFactory(type).GUIMLManager.Export(file, file + ".out"));
					string code = File.ReadAllText(file + ".out");
					// (35,17) is the tree view's position from (40,40) in every language, and no
					// line may end with a bare dot or hold an empty Perl "->;".
					Assert.Contains("35,17", code);
					Assert.DoesNotContain("." + Environment.NewLine, code);
					Assert.DoesNotContain("->;", code);
				}
		}

		[Fact]
		public void DatesAreReadAndFontSizesWrittenWhateverTheCulture()
		{
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			try
			{
				// en-GB writes the day first, and de-DE also writes the day first and uses a comma
				// as its decimal separator.
				foreach (string name in new string[] { "en-US", "en-GB", "de-DE" })
				{
					System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(name);
					Design d = new Design();
					((MonthCalendarType)d.Draw("Calendar", 40, 40, 240, 200).prop).Today = new DateTime(2020, 5, 3);
					((ButtonType)d.Draw("Button", 260, 40, 340, 70).prop).Font = new Font("Arial", 9.75f);
					((DialogFontType)d.Draw("Font Dialog", 260, 100, 292, 132).prop).SelectedFont = new Font("Arial", 9.75f);

					string ipy = SaveAndExport(d, GuiTypeEnum.IronPython);
					// The date is written as year, month, day, whatever order the culture uses.
					Assert.Contains("dt_Today = DateTime(2020, 5, 3)", ipy);
					// 9.75 keeps its dot in every culture; the button's font line closes with one
					// parenthesis and the font dialog's line with two.
					Assert.Contains("', 9.75)" + Environment.NewLine, ipy);
					Assert.Contains("', 9.75))" + Environment.NewLine, ipy);
					Assert.Contains("set_font(Font.new(9.75, ", SaveAndExport(d, GuiTypeEnum.wxRuby));
					string py = SaveAndExport(d, GuiTypeEnum.wxPython);
					Assert.Contains("SetFont(wx.Font(9.75, ", py);
					Assert.Contains("SetInitialFont(wx.Font(9.75, ", py);
				}
			}
			finally
			{
				// The thread's culture is restored even when an assertion fails.
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	}
}
