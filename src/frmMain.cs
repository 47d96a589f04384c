/*
 * Hosts the designer. Each design sits in a TabPage whose Tag holds a PanelStruct with its id,
 * title, file name, changed flag and panel, while WindowManager holds the design itself, reached
 * by that id. The constructor hands WindowManager callbacks into this form, so tab titles, the
 * control list, the status bar and the Undo/Redo items follow what happens in a design. Commands
 * act on the active tab through ActivePanel and ActiveId, which give null or "" when no tab is
 * open, and most commands check for that first. Export and Run save the design to a temporary
 * .guiml file, give it to a GUICreatorFactory and delete it afterwards.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ToolboxControl;

namespace guie
{
	/// <summary>
	/// The main window: the toolbox, the designs in tabs, the control list above the property
	/// grid, the status bar and the menus every job is reached through.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		// The gap the Distribute commands leave between controls.
		private const int DISTRIBUTE_GAP = 10;

		/// <summary>
		/// Toolbox captions in display order; the caption picked is passed to MakeControl as the
		/// control type.
		/// </summary>
		private static readonly string[] toolboxItems = {
			"Selection", "Button", "Label", "TextBox", "CheckBox", "RadioButton", "ListBox", "ComboBox",
			"ListView", "TreeView", "ProgressBar", "PictureBox", "TrackBar", "Calendar", "GroupBox",
			"Open Dialog", "Save Dialog", "Color Dialog", "Folder Browser Dialog", "Font Dialog" };

		/// <summary>
		/// The Settings singleton, handed to WindowManager and frmSettings; the flags read in this
		/// form are static members of Settings.
		/// </summary>
		private Settings settings;
		private WindowManager windowManager;
		// Undo and redo counts of each design, by id, for the Edit menu of the active one.
		private Hashtable undoCounts = new Hashtable();
		private Hashtable redoCounts = new Hashtable();
		/// <summary>
		/// Only ever incremented, so "Untitled" numbers are not reused after a tab closes.
		/// </summary>
		private int untitled = 0;

		private System.Windows.Forms.MenuStrip menuMain;
		private System.Windows.Forms.ToolStripMenuItem menuUndo;
		private System.Windows.Forms.ToolStripMenuItem menuRedo;
		private System.Windows.Forms.ToolStripMenuItem menuSnap;
		private ToolboxControl.ToolBox toolBox;
		private System.Windows.Forms.TabControl tabDesigns;
		private System.Windows.Forms.Panel pnlRight;
		private System.Windows.Forms.ComboBox cbControls;
		private System.Windows.Forms.PropertyGrid propertyGrid;
		private System.Windows.Forms.StatusStrip statusBar;
		private System.Windows.Forms.ToolStripStatusLabel lblPosition;

		/// <summary>
		/// Signature shared by the Format menu commands, which Format runs against the active
		/// design.
		/// </summary>
		private delegate void DFormat(WindowStruct wstruct);

		public frmMain()
		{
			settings = Settings.Instance();
			// The property grid is created before InitializeComponent because the WindowManager
			// constructor takes it; InitializeComponent then only configures it.
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			// windowManager must exist before InitializeComponent, because the Format items bind
			// its methods as delegates there.
			windowManager = new WindowManager(settings, propertyGrid);

			InitializeComponent();

			// Set before NewDesign, so any callback WindowManager makes while the first design is
			// built reaches this form.
			windowManager.AddWindowToGUI = new WindowManager.DAddWindowToGUI(AddWindowToGUI);
			windowManager.MarkMousePosition = new ControlManager.DMarkMousePosition(MarkMousePosition);
			windowManager.MarkChange = new WindowManager.DMarkChange(MarkChange);
			windowManager.AddCtrl = new ControlManager.DAddCtrl(AddCtrl);
			windowManager.DelCtrl = new ControlManager.DDelCtrl(DelCtrl);
			windowManager.SelectCtrl = new ControlManager.DSelectCtrl(SelectCtrl);
			windowManager.AddUndo = new TimeTravel.DAddUndo(AddUndo);
			windowManager.AddRedo = new TimeTravel.DAddRedo(AddRedo);
			windowManager.DropControl = new WindowManager.DDropControl(DropControl);

			if (Settings.MAIN_OPEN_MAXIMIZED)
				this.WindowState = FormWindowState.Maximized;

			// The window always opens with one empty design.
			NewDesign();
		}

		/// <summary>
		/// Returns the item so that Undo, Redo and Snap can be kept in fields; Keys.None means the
		/// item has no shortcut.
		/// </summary>
		private ToolStripMenuItem AddMenuItem(ToolStripMenuItem menu, string text, Keys keys, EventHandler click)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text, null, click);
			item.ShortcutKeys = keys;
			menu.DropDownItems.Add(item);
			return item;
		}

		private void AddFormatItem(ToolStripMenuItem menu, string text, DFormat command)
		{
			// The anonymous handler captures command, so each item runs its own command through
			// Format, which records undo and refreshes the grid around it.
			AddMenuItem(menu, text, Keys.None, delegate(object sender, EventArgs e) { Format(command); });
		}

		/// <summary>
		/// Builds the menus, toolbox, tab area, right panel and status bar. Windows Forms docks
		/// controls in the reverse order they were added, so the Fill tab area is added first and
		/// gets what the menu, status bar, toolbox and right panel leave. The right panel follows
		/// the same rule: the Fill grid is added before the Top combo box.
		/// </summary>
		private void InitializeComponent()
		{
			this.menuMain = new System.Windows.Forms.MenuStrip();
			this.toolBox = new ToolboxControl.ToolBox();
			this.tabDesigns = new System.Windows.Forms.TabControl();
			this.pnlRight = new System.Windows.Forms.Panel();
			this.cbControls = new System.Windows.Forms.ComboBox();
			this.statusBar = new System.Windows.Forms.StatusStrip();
			this.lblPosition = new System.Windows.Forms.ToolStripStatusLabel();

			ToolStripMenuItem menuFile = new ToolStripMenuItem("&File");
			AddMenuItem(menuFile, "&New", Keys.Control | Keys.N, new EventHandler(menuNew_Click));
			AddMenuItem(menuFile, "&Open...", Keys.Control | Keys.O, new EventHandler(menuOpen_Click));
			AddMenuItem(menuFile, "&Save", Keys.Control | Keys.S, new EventHandler(menuSave_Click));
			AddMenuItem(menuFile, "Save &As...", Keys.None, new EventHandler(menuSaveAs_Click));
			AddMenuItem(menuFile, "&Close", Keys.Control | Keys.W, new EventHandler(menuClose_Click));
			menuFile.DropDownItems.Add(new ToolStripSeparator());
			AddMenuItem(menuFile, "&Export...", Keys.Control | Keys.E, new EventHandler(menuExport_Click));
			AddMenuItem(menuFile, "&Run", Keys.F5, new EventHandler(menuRun_Click));
			menuFile.DropDownItems.Add(new ToolStripSeparator());
			AddMenuItem(menuFile, "Se&ttings...", Keys.None, new EventHandler(menuSettings_Click));
			menuFile.DropDownItems.Add(new ToolStripSeparator());
			AddMenuItem(menuFile, "E&xit", Keys.None, new EventHandler(menuExit_Click));

			ToolStripMenuItem menuEdit = new ToolStripMenuItem("&Edit");
			this.menuUndo = AddMenuItem(menuEdit, "&Undo", Keys.Control | Keys.Z, new EventHandler(menuUndo_Click));
			this.menuRedo = AddMenuItem(menuEdit, "&Redo", Keys.Control | Keys.Y, new EventHandler(menuRedo_Click));
			this.menuUndo.Enabled = false;
			this.menuRedo.Enabled = false;
			menuEdit.DropDownItems.Add(new ToolStripSeparator());
			this.menuSnap = AddMenuItem(menuEdit, "Snap to &Grid", Keys.None, new EventHandler(menuSnap_Click));
			this.menuSnap.CheckOnClick = true;

			ToolStripMenuItem menuFormat = new ToolStripMenuItem("F&ormat");
			AddFormatItem(menuFormat, "Center &Horizontally", windowManager.AlignCenterHorizontal);
			AddFormatItem(menuFormat, "Center &Vertically", windowManager.AlignCenterVertical);
			menuFormat.DropDownItems.Add(new ToolStripSeparator());
			AddFormatItem(menuFormat, "Align &Lefts", windowManager.AlignLefts);
			AddFormatItem(menuFormat, "Align &Rights", windowManager.AlignRights);
			AddFormatItem(menuFormat, "Align &Tops", windowManager.AlignTops);
			AddFormatItem(menuFormat, "Align &Bottoms", windowManager.AlignBottoms);
			AddFormatItem(menuFormat, "Align &Middles", windowManager.AlignMiddles);
			AddFormatItem(menuFormat, "Align &Centers", windowManager.AlignCenters);
			menuFormat.DropDownItems.Add(new ToolStripSeparator());
			AddFormatItem(menuFormat, "Distribute Hori&zontally", delegate(WindowStruct wstruct) { windowManager.DistributeHoriz(wstruct, DISTRIBUTE_GAP); });
			AddFormatItem(menuFormat, "Distribute V&ertically", delegate(WindowStruct wstruct) { windowManager.DistributeVert(wstruct, DISTRIBUTE_GAP); });
			menuFormat.DropDownItems.Add(new ToolStripSeparator());
			AddFormatItem(menuFormat, "Make Same &Width", windowManager.EqualWidth);
			AddFormatItem(menuFormat, "Make Same H&eight", windowManager.EqualHeight);

			this.menuMain.Items.AddRange(new ToolStripItem[] { menuFile, menuEdit, menuFormat });

			this.toolBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolBox.IntegralHeight = false;
			this.toolBox.Width = 150;
			foreach (string item in toolboxItems)
				this.toolBox.Items.Add(item);
			this.toolBox.ItemSelected += new EventHandler<ToolBoxEventArgs>(toolBox_ItemSelected);

			this.tabDesigns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabDesigns.SelectedIndexChanged += new EventHandler(tabDesigns_SelectedIndexChanged);

			this.cbControls.Dock = System.Windows.Forms.DockStyle.Top;
			this.cbControls.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbControls.SelectionChangeCommitted += new EventHandler(cbControls_SelectionChangeCommitted);

			this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);

			this.pnlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlRight.Width = 260;
			this.pnlRight.Controls.Add(this.propertyGrid);
			this.pnlRight.Controls.Add(this.cbControls);

			this.statusBar.Items.Add(this.lblPosition);

			this.ClientSize = new System.Drawing.Size(1000, 680);
			this.Controls.Add(this.tabDesigns);
			this.Controls.Add(this.pnlRight);
			this.Controls.Add(this.toolBox);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.menuMain);
			this.MainMenuStrip = this.menuMain;
			this.Text = "guie - GUI designer";
			this.FormClosing += new FormClosingEventHandler(frmMain_FormClosing);
		}

		//---- the active design

		private PanelStruct ActivePanel()
		{
			if (tabDesigns.SelectedTab == null)
				return null;
			// Every tab's Tag is set to its PanelStruct in AddWindowToGUI, so this cast holds for
			// every tab.
			return (PanelStruct)tabDesigns.SelectedTab.Tag;
		}

		private string ActiveId()
		{
			PanelStruct pstruct = ActivePanel();
			// "" stands for "no open design"; callers test for it rather than for null.
			return pstruct == null ? "" : pstruct.id;
		}

		private void UpdateTitle(PanelStruct pstruct)
		{
			// The panel's parent is its TabPage, so this sets the tab caption, for example
			// "form.guiml*" while the design is unsaved.
			pstruct.panel.Parent.Text = pstruct.name + (pstruct.changed ? "*" : "");
		}

		//---- what WindowManager calls

		private void AddWindowToGUI(Panel panel, string id)
		{
			untitled++;
			PanelStruct pstruct = new PanelStruct();
			pstruct.id = id;
			pstruct.name = "Untitled" + untitled;
			pstruct.filename = "";
			pstruct.changed = false;
			pstruct.panel = panel;

			TabPage page = new TabPage(pstruct.name);
			page.Tag = pstruct;
			panel.Dock = DockStyle.Fill;
			page.Controls.Add(panel);
			tabDesigns.TabPages.Add(page);
			// Selecting the page makes the new design the active one straight away.
			tabDesigns.SelectedTab = page;
		}

		/// <summary>
		/// Flags the active design as unsaved and adds the * to its tab; with no tab open it does
		/// nothing.
		/// </summary>
		private void MarkChange()
		{
			PanelStruct pstruct = ActivePanel();
			if (pstruct == null)
				return;
			pstruct.changed = true;
			UpdateTitle(pstruct);
		}

		/// <summary>
		/// Shows the pointer's position in the design area, the coordinates control locations use.
		/// </summary>
		private void MarkMousePosition(object sender, MouseEventArgs e)
		{
			Control ctrl = (Control)sender;
			Point pos = e.Location;
			// Adds each ancestor's location until the guiForm is reached, without adding the
			// guiForm's own, so a pointer at (5,5) inside a button placed at (40,30) gives
			// (45,35). The CTRL_OFFSET values are then subtracted.
			while (ctrl != null && !(ctrl is guiForm))
			{
				pos.Offset(ctrl.Location);
				ctrl = ctrl.Parent;
			}
			lblPosition.Text = "X: " + (pos.X - Settings.CTRL_OFFSET_X) + "  Y: " + (pos.Y - Settings.CTRL_OFFSET_Y);
		}

		private void AddCtrl(ControlStruct cstruct)
		{
			// List entries are plain names; DelCtrl and SelectCtrl find them again by string
			// equality.
			cbControls.Items.Add(cstruct.ctrl.Name);
		}

		private void DelCtrl(ControlStruct cstruct)
		{
			cbControls.Items.Remove(cstruct.ctrl.Name);
		}

		private void SelectCtrl(ControlStruct cstruct)
		{
			cbControls.SelectedItem = cstruct.ctrl.Name;
		}

		private void AddUndo(int count)
		{
			// The count is stored under the active id so that switching tabs can restore the menu
			// state. A new undo step means an edit, so MarkChange is called; AddRedo does not call
			// it.
			undoCounts[ActiveId()] = count;
			menuUndo.Enabled = count > 0;
			MarkChange();
		}

		private void AddRedo(int count)
		{
			redoCounts[ActiveId()] = count;
			menuRedo.Enabled = count > 0;
		}

		private void DropControl(string controlType, Point dropPos)
		{
			// Puts a control of the dragged type at dropPos in the active design.
			windowManager.MakeControl(ActiveId(), controlType, dropPos);
		}

		//---- toolbox, control list and property grid

		private void toolBox_ItemSelected(object sender, ToolBoxEventArgs e)
		{
			windowManager.MakeControl(ActiveId(), e.ItemCaption, true);
		}

		/// <summary>
		/// Lists the active design's controls and marks the one the property grid shows.
		/// </summary>
		private void RefreshCtrlList()
		{
			// The list is rebuilt from scratch each time, so names changed in the property grid
			// show up.
			cbControls.Items.Clear();
			if (ActiveId() == "")
				return;
			foreach (ControlStruct cstruct in windowManager.GetWindowStruct(ActiveId()).control_manager.controls)
				cbControls.Items.Add(cstruct.ctrl.Name);
			// When the grid shows something other than a ControlType, such as a design's props,
			// nothing is marked.
			ControlType ctype = propertyGrid.SelectedObject as ControlType;
			if (ctype != null)
				cbControls.SelectedItem = ctype.Name;
		}

		private void SelectByName(string name)
		{
			ControlManager control_manager = windowManager.GetWindowStruct(ActiveId()).control_manager;
			ControlStruct cstruct = control_manager.GetStruct(name);
			// GetStruct reports an unknown name with a struct whose type is "empty", and then
			// nothing is selected.
			if (cstruct.type == "empty")
				return;
			control_manager.DrawSelection(cstruct);
			propertyGrid.SelectedObject = cstruct.prop;
		}

		private void cbControls_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// SelectionChangeCommitted fires only on a user's choice, so setting SelectedItem from
			// code, as SelectCtrl and RefreshCtrlList do, never leads back into SelectByName.
			if (cbControls.SelectedItem != null)
				SelectByName((string)cbControls.SelectedItem);
		}

		private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			MarkChange();
			// Selecting again by the current Name redraws the selection around a control that was
			// moved or resized; the list rebuild that follows picks up a rename.
			ControlType ctype = propertyGrid.SelectedObject as ControlType;
			if (ctype != null)
				SelectByName(ctype.Name);
			RefreshCtrlList();
		}

		private void tabDesigns_SelectedIndexChanged(object sender, EventArgs e)
		{
			string id = ActiveId();
			// With no tab left, id is "", the grid is cleared and the list is left empty.
			propertyGrid.SelectedObject = id == "" ? null : windowManager.GetWindowStruct(id).props;
			RefreshCtrlList();
			// A Hashtable gives null for an id with no recorded count, which leaves the item
			// disabled.
			menuUndo.Enabled = undoCounts[id] != null && (int)undoCounts[id] > 0;
			menuRedo.Enabled = redoCounts[id] != null && (int)redoCounts[id] > 0;
			// The design makes what the toolbox shows as chosen.
			if (toolBox.SelectedItem != null)
				windowManager.MakeControl(id, (string)toolBox.SelectedItem, true);
		}

		//---- File menu

		/// <summary>
		/// Adds an empty design in a new tab, with "Selection" chosen; returns its id.
		/// </summary>
		public string NewDesign()
		{
			windowManager.AddWindow(tabDesigns.DisplayRectangle.Size);
			// The id is read from the selected tab, so this relies on the new design's tab being
			// selected, as AddWindowToGUI does, by the time AddWindow returns.
			string id = ActiveId();
			// A new design takes the current Snap to Grid menu state.
			windowManager.SetSnapToGrid(windowManager.GetWindowStruct(id), menuSnap.Checked);
			propertyGrid.SelectedObject = windowManager.GetWindowStruct(id).props;
			// The toolbox and the design are both set to Selection so that they agree.
			toolBox.SelectedItem = "Selection";
			windowManager.MakeControl(id, "Selection", true);
			return id;
		}

		/// <summary>
		/// Opens a .guiml file into a new design; a file that cannot be read leaves no design.
		/// </summary>
		public bool OpenFile(string filename)
		{
			string id = NewDesign();
			// pstruct is taken before loading, so the failure path removes this design's tab.
			PanelStruct pstruct = ActivePanel();
			if (!windowManager.guimlOpen(id, filename))
			{
				RemoveDesign(pstruct);
				return false;
			}
			// File name, title and changed flag are set only after a successful load, so the
			// opened design shows no *.
			pstruct.filename = filename;
			pstruct.name = Path.GetFileName(filename);
			pstruct.changed = false;
			UpdateTitle(pstruct);
			RefreshCtrlList();
			return true;
		}

		/// <summary>
		/// Saves the active design as filename, which it keeps for the next Save.
		/// </summary>
		public bool SaveFile(string filename)
		{
			PanelStruct pstruct = ActivePanel();
			// On failure nothing changes: the file name, title and changed flag stay as they were.
			if (pstruct == null || !windowManager.guimlSave(pstruct.id, filename))
				return false;
			pstruct.filename = filename;
			pstruct.name = Path.GetFileName(filename);
			pstruct.changed = false;
			UpdateTitle(pstruct);
			return true;
		}

		private bool SaveAs()
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "GUIML files (*.guiml)|*.guiml";
			dlg.DefaultExt = "guiml";
			// Cancelling returns false, and CloseDesign reads that as "do not close".
			if (dlg.ShowDialog() != DialogResult.OK)
				return false;
			return SaveFile(dlg.FileName);
		}

		private bool Save()
		{
			PanelStruct pstruct = ActivePanel();
			if (pstruct == null)
				return false;
			// A design that was never saved or opened has filename "" and goes through Save As.
			if (pstruct.filename == "")
				return SaveAs();
			return SaveFile(pstruct.filename);
		}

		private void RemoveDesign(PanelStruct pstruct)
		{
			windowManager.RemoveWindow(pstruct.id);
			// Drops the closed design's Undo/Redo counts from the tables.
			undoCounts.Remove(pstruct.id);
			redoCounts.Remove(pstruct.id);
			// Focus leaves the design first: Mono's TabControl fails when the focus falls to it
			// as its last page goes.
			this.ActiveControl = toolBox;
			tabDesigns.TabPages.Remove((TabPage)pstruct.panel.Parent);
			// Removing the last page leaves nothing selected, so the handler is called directly to
			// clear the grid, the control list and the Undo/Redo items.
			if (tabDesigns.TabCount == 0)
				tabDesigns_SelectedIndexChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Closes the active design, asking first when it holds unsaved changes.
		/// </summary>
		private void CloseDesign()
		{
			PanelStruct pstruct = ActivePanel();
			if (pstruct == null)
				return;
			if (pstruct.changed)
			{
				DialogResult dr = MessageBox.Show("Save the changes to " + pstruct.name + "?", "Close", MessageBoxButtons.YesNoCancel);
				// Yes closes only if the save succeeds, so a cancelled Save As keeps the tab open;
				// No closes without saving.
				if (dr == DialogResult.Cancel || (dr == DialogResult.Yes && !Save()))
					return;
			}
			RemoveDesign(pstruct);
		}

		/// <summary>
		/// The active design saved to a temporary .guiml file, for Export and Run, in the folder
		/// the script goes to, so the picture-box images the save writes lie beside the script.
		/// </summary>
		private string TempDesignFile(string folder)
		{
			// The "N" format gives 32 hex digits with no hyphens, so names look like
			// guie-<digits>.guiml and never collide with one another.
			string tmp = Path.Combine(folder, "guie-" + Guid.NewGuid().ToString("N") + ".guiml");
			if (!windowManager.guimlSave(ActiveId(), tmp))
			{
				// Removes whatever a failed save left; File.Delete does nothing when the file is
				// not there.
				File.Delete(tmp);
				return null;
			}
			return tmp;
		}

		public bool ExportFile(GuiTypeEnum type, string filename)
		{
			// GetFullPath comes first so that a bare name still gives a folder: "out.py" resolves
			// into the current folder rather than "".
			string tmp = TempDesignFile(Path.GetDirectoryName(Path.GetFullPath(filename)));
			if (tmp == null)
				return false;
			bool done = new GUICreatorFactory(type).GUIMLManager.Export(tmp, filename);
			// The temporary design is deleted once Export returns, whatever it returned.
			File.Delete(tmp);
			return done;
		}

		public bool RunDesign(GuiTypeEnum type)
		{
			// Run writes its script in the current folder.
			string tmp = TempDesignFile(Environment.CurrentDirectory);
			if (tmp == null)
				return false;
			bool done = new GUICreatorFactory(type).GUIMLManager.Run(tmp);
			// Deleted the same way once Run returns.
			File.Delete(tmp);
			return done;
		}

		/// <summary>
		/// The target of Export and Run: the one in Settings, or, when Settings asks for it, the
		/// one the user picks.
		/// </summary>
		private bool ChooseGuiType(out GuiTypeEnum type)
		{
			// type is assigned before any return because an out parameter must be set on every
			// path, the cancel path included.
			type = Settings.SELECTED_GUI_TYPE;
			if (!Settings.ASK_GUI_TYPE)
				return true;

			// A dialog built in code: the two buttons close it through their DialogResult, and
			// AcceptButton and CancelButton map Enter and Esc onto them.
			Form dlg = new Form();
			guiTypeSelection selection = new guiTypeSelection();
			Button btnOK = new Button();
			Button btnCancel = new Button();
			selection.Location = new Point(12, 12);
			selection.Size = new Size(120, 98);
			selection.SetSelection(type);
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(12, 116);
			btnOK.Text = "OK";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(96, 116);
			btnCancel.Text = "Cancel";
			dlg.Controls.AddRange(new Control[] { selection, btnOK, btnCancel });
			dlg.AcceptButton = btnOK;
			dlg.CancelButton = btnCancel;
			dlg.ClientSize = new Size(184, 150);
			dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
			dlg.MaximizeBox = false;
			dlg.MinimizeBox = false;
			dlg.ShowInTaskbar = false;
			dlg.StartPosition = FormStartPosition.CenterParent;
			dlg.Text = "Target";
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return false;
			// Read after the dialog closes; a modal form is hidden rather than disposed when it
			// closes, so the control still holds the choice.
			type = selection.GetSelection();
			return true;
		}

		/// <summary>
		/// wxRuby gives "rb", wxPerl gives "pl", and every other type gives "py".
		/// </summary>
		private static string Extension(GuiTypeEnum type)
		{
			switch (type)
			{
				case GuiTypeEnum.wxRuby:
					return "rb";
				case GuiTypeEnum.wxPerl:
					return "pl";
				default:
					return "py";
			}
		}

		private void menuNew_Click(object sender, EventArgs e)
		{
			NewDesign();
		}

		private void menuOpen_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "GUIML files (*.guiml)|*.guiml|All files (*.*)|*.*";
			if (dlg.ShowDialog() == DialogResult.OK)
				OpenFile(dlg.FileName);
		}

		private void menuSave_Click(object sender, EventArgs e)
		{
			Save();
		}

		private void menuSaveAs_Click(object sender, EventArgs e)
		{
			if (ActivePanel() != null)
				SaveAs();
		}

		private void menuClose_Click(object sender, EventArgs e)
		{
			CloseDesign();
		}

		private void menuExport_Click(object sender, EventArgs e)
		{
			GuiTypeEnum type;
			if (ActiveId() == "" || !ChooseGuiType(out type))
				return;
			SaveFileDialog dlg = new SaveFileDialog();
			// The enum name heads the filter, so wxRuby gives "wxRuby files (*.rb)|*.rb".
			dlg.Filter = type + " files (*." + Extension(type) + ")|*." + Extension(type);
			dlg.DefaultExt = Extension(type);
			if (dlg.ShowDialog() == DialogResult.OK)
				ExportFile(type, dlg.FileName);
		}

		private void menuRun_Click(object sender, EventArgs e)
		{
			GuiTypeEnum type;
			if (ActiveId() != "" && ChooseGuiType(out type))
				RunDesign(type);
		}

		private void menuSettings_Click(object sender, EventArgs e)
		{
			new frmSettings(this, settings).ShowDialog();
		}

		private void menuExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Asks only when MAIN_ASK_EXIT is set, and any answer other than Yes cancels the
			// close.
			if (Settings.MAIN_ASK_EXIT &&
				MessageBox.Show("Exit the designer?", "Exit", MessageBoxButtons.YesNo) != DialogResult.Yes)
				e.Cancel = true;
		}

		//---- Edit menu

		private void menuUndo_Click(object sender, EventArgs e)
		{
			TravelTo(true);
		}

		private void menuRedo_Click(object sender, EventArgs e)
		{
			TravelTo(false);
		}

		private void TravelTo(bool back)
		{
			if (ActiveId() == "")
				return;
			WindowStruct wstruct = windowManager.GetWindowStruct(ActiveId());
			// Selections are cleared and the grid goes back to the design's props, so no selection
			// frame or grid entry points at a control the step may have removed or replaced.
			wstruct.control_manager.ClearAllSelections();
			if (back)
				wstruct.traveler.Undo();
			else
				wstruct.traveler.Redo();
			// Stepping through history counts as an edit, even when it returns to the saved state.
			MarkChange();
			propertyGrid.SelectedObject = wstruct.props;
			RefreshCtrlList();
		}

		private void menuSnap_Click(object sender, EventArgs e)
		{
			// Applies to every open design, not only the active one; CheckOnClick has already
			// flipped Checked by the time Click runs.
			foreach (WindowStruct wstruct in windowManager.windows)
				windowManager.SetSnapToGrid(wstruct, menuSnap.Checked);
		}

		//---- Format menu

		/// <summary>
		/// Runs a Format command on the active design's selected controls as one undo step.
		/// </summary>
		private void Format(DFormat command)
		{
			if (ActiveId() == "")
				return;
			WindowStruct wstruct = windowManager.GetWindowStruct(ActiveId());
			// SetBefore must run before the command and SetAfter after it for the change to be
			// recorded.
			wstruct.traveler.SetBefore();
			command(wstruct);
			wstruct.traveler.SetAfter();
			MarkChange();
			// Refresh makes the grid show the new locations and sizes the command set.
			propertyGrid.Refresh();
		}
	}
}
