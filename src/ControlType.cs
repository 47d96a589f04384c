/*
 * Wraps Windows Forms controls so that each kind exposes a chosen set of editable properties,
 * forwarded straight to the wrapped control. The base class adds grouping state, a stored cursor
 * value, lower size limits and a location shifted by the settings offsets. GetProps reflects over
 * whichever subclass was built and collects its readable public properties into a table keyed by
 * name. Each subclass passes its control to the base constructor and keeps its own typed reference
 * to that same instance, so base and subclass members act on one control.
 */
using System;
using Drawing = System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;

namespace guie
{
	public class ControlType {
		
		/// <summary>
		/// The grouping members change separately: SetGroupName sets the flag and the name,
		/// SetGroup sets the flag and the structure, and SetGrouped(false) clears the flag and the
		/// structure but keeps the name.
		/// </summary>
		private bool _grouped = false;
		private ControlStruct _group = new ControlStruct();
		private string _groupname = "";
		private Control ctrl;
		
		/// <summary>
		/// Copied from Settings when the wrapper is built. They are public fields, not properties,
		/// so GetProps leaves them out. Location reads Settings directly rather than these copies.
		/// </summary>
		public readonly int CTRL_OFFSET_X = Settings.CTRL_OFFSET_X;
		public readonly int CTRL_OFFSET_Y = Settings.CTRL_OFFSET_Y;
		/// <summary>
		/// Value reported by the Cursor property. It is never applied to the control; only
		/// SetCursor changes what the control shows.
		/// </summary>
		private Cursor RealCursor = Cursors.Default;
		
		public ControlType(Control ctrl) {
			this.ctrl = ctrl;
		}
		
		public void Refresh() {
			ctrl.Refresh();
		}
		
		/// <summary>
		/// The getter subtracts the settings offset and the setter adds it back after clamping.
		/// With an X offset of 10 and a minimum X of 0, a control at X 25 reports 15, and setting X
		/// to -4 clamps to 0 and places the control at 10.
		/// </summary>
		public virtual Drawing.Point Location {
			get {
				return new Drawing.Point(ctrl.Location.X-Settings.CTRL_OFFSET_X,ctrl.Location.Y-Settings.CTRL_OFFSET_Y);
			} set {
				// Each axis below the minimum is raised to it.
				Drawing.Point np = value;
				if (value.X < Settings.CONTROL_MIN_LOCATION.X)
					np = new Drawing.Point(Settings.CONTROL_MIN_LOCATION.X,np.Y);
				// The test reads value, but np already holds any X change, so both axes can be
				// raised in one call.
				if (value.Y < Settings.CONTROL_MIN_LOCATION.Y)
					np = new Drawing.Point(np.X,Settings.CONTROL_MIN_LOCATION.Y);
				ctrl.Location = new Drawing.Point(np.X+Settings.CTRL_OFFSET_X,np.Y+Settings.CTRL_OFFSET_Y);
			}
		}
		
		public bool isGrouped() {
			return this._grouped;
		}
		/// <summary>
		/// Clearing the flag also replaces the group structure with a new one, while the stored
		/// name stays, so GetGroupName can still return it.
		/// </summary>
		public void SetGrouped(bool b) {
			if (!b)
				this._group = new ControlStruct();
			this._grouped = b;
		}
		
		public string GetGroupName() {
			return this._groupname;
		}
		/// <summary>
		/// An empty name clears the flag and any other name sets it, a null name included; the
		/// group structure is left untouched.
		/// </summary>
		public void SetGroupName(string name) {
			this._groupname = name;
			if (name != "")
				this._grouped = true;
			else
				this._grouped = false;
		}
		/// <summary>
		/// Same flag that isGrouped returns.
		/// </summary>
		public bool Grouped {
			get {
				return this._grouped;
			}
		}
		/// <summary>
		/// Taken from the group structure's control name, not from the string kept by SetGroupName.
		/// Any exception while reading it yields an empty string.
		/// </summary>
		public string GroupName {
			get {
				try {
					return this._group.ctrl.Name;
				} catch {
					return "";
				}
			}
		}
		/// <summary>
		/// SetGrouped(true) only sets the flag, so the structure just stored is kept.
		/// </summary>
		public void SetGroup(ControlStruct group) {
			this._group = group;
			this.SetGrouped(true);
		}
		public ControlStruct GetGroup() {
			return this._group;
		}
		
		/// <summary>
		/// Only values strictly above the settings minimum are applied; others are ignored without
		/// error. With a minimum of 10, setting 10 leaves the width unchanged and 11 is applied.
		/// </summary>
		public int Width {
			get {
				return ctrl.Width;
			} set {
				if (value > Settings.CONTROL_MIN_SIZE.Width)
					ctrl.Width = value;
			}
		}
		
		public int Height {
			get {
				return ctrl.Height;
			} set {
				// Same strict lower bound as Width, checked against the minimum height.
				if (value > Settings.CONTROL_MIN_SIZE.Height)
					ctrl.Height = value;
			}
		}
		
		public void SetCursor(Cursor selCursor) {
			ctrl.Cursor = selCursor;
		}
		public Cursor Cursor {
			get {
				return this.RealCursor;
			} set {
				this.RealCursor = value;
			}
		}
		public bool Enabled {
			get {
				return ctrl.Enabled;
			} set {
				ctrl.Enabled = value;
			}
		}
		
		public string Name {
			get {
				return ctrl.Name;
			} set {
				ctrl.Name = value;
			}
		}
		
		/// <summary>
		/// GetType returns the runtime type, so a subclass wrapper contributes its own properties
		/// as well as the base ones. A getter that throws, or an indexed property that needs
		/// arguments, leaves its name out instead of failing the whole call.
		/// </summary>
		public Hashtable GetProps()
	  	{
			Hashtable ht = new Hashtable();
			Type typ = GetType();
			PropertyInfo[] pps = typ.GetProperties();
			foreach(PropertyInfo in_pp in pps)
		  	{
				try {
					ht.Add(in_pp.Name,in_pp.GetValue(this,null));
				} catch {
				}
		  	}
			return ht;
	  	}
	}
	
	public class ButtonType : ControlType {
		
		/// <summary>
		/// Same object the base class holds, kept with its concrete type for the typed members
		/// below; every subclass in this file follows this pattern.
		/// </summary>
		private Button ctrl;
		
		public ButtonType(Button ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}
		
		public string Text {
			get {
				return ctrl.Text;
			} set {
				ctrl.Text = value;
			}
		}
		public Drawing.Color BackColor {
			get {
				return ctrl.BackColor;
			} set {
				ctrl.BackColor = value;
			}
		}
		public Drawing.Color ForeColor {
			get {
				return ctrl.ForeColor;
			} set {
				ctrl.ForeColor = value;
			}
		}
		public Drawing.Font Font {
			get {
				return ctrl.Font;
			} set {
				ctrl.Font = value;
			}
		}
	}
	
	public class LabelType : ControlType {
		
		private Label ctrl;
		
		public LabelType(Label ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}
		
		public string Text {
			get {
				return ctrl.Text;
			} set {
				ctrl.Text = value;
			}
		}
		public Drawing.Color BackColor {
			get {
				return ctrl.BackColor;
			} set {
				ctrl.BackColor = value;
			}
		}
		public Drawing.Color ForeColor {
			get {
				return ctrl.ForeColor;
			} set {
				ctrl.ForeColor = value;
			}
		}
		public Drawing.Font Font {
			get {
				return ctrl.Font;
			} set {
				ctrl.Font = value;
			}
		}
	}
	
	public class TextBoxType : ControlType {
		
		private TextBox ctrl;
		
		public TextBoxType(TextBox ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}
		
		public string Text {
			get {
				return ctrl.Text;
			} set {
				ctrl.Text = value;
			}
		}
		public Drawing.Color BackColor {
			get {
				return ctrl.BackColor;
			} set {
				ctrl.BackColor = value;
			}
		}
		public Drawing.Color ForeColor {
			get {
				return ctrl.ForeColor;
			} set {
				ctrl.ForeColor = value;
			}
		}
		public Drawing.Font Font {
			get {
				return ctrl.Font;
			} set {
				ctrl.Font = value;
			}
		}
		/// <summary>
		/// While this is false, a Windows Forms text box sizes its height to its font, so a Height
		/// set through the base class may not take effect.
		/// </summary>
		public bool Multiline {
			get {
				return ctrl.Multiline;
			} set {
				ctrl.Multiline = value;
			}
		}
	}
	
	public class CheckBoxType : ControlType {
		
		private CheckBox ctrl;
		
		public CheckBoxType(CheckBox ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}
		
		public string Text {
			get {
				return ctrl.Text;
			} set {
				ctrl.Text = value;
			}
		}
		public Drawing.Color BackColor {
			get {
				return ctrl.BackColor;
			} set {
				ctrl.BackColor = value;
			}
		}
		public Drawing.Color ForeColor {
			get {
				return ctrl.ForeColor;
			} set {
				ctrl.ForeColor = value;
			}
		}
		public Drawing.Font Font {
			get {
				return ctrl.Font;
			} set {
				ctrl.Font = value;
			}
		}
		/// <summary>
		/// The checked state is exposed as Value, the same name RadioButtonType uses.
		/// </summary>
		public bool Value {
			get {
				return ctrl.Checked;
			} set {
				ctrl.Checked = value;
			}
		}
	}
	
	public class RadioButtonType : ControlType {
		
		private RadioButton ctrl;
		
		public RadioButtonType(RadioButton ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}
		
		public string Text {
			get {
				return ctrl.Text;
			} set {
				ctrl.Text = value;
			}
		}
		public Drawing.Color BackColor {
			get {
				return ctrl.BackColor;
			} set {
				ctrl.BackColor = value;
			}
		}
		public Drawing.Color ForeColor {
			get {
				return ctrl.ForeColor;
			} set {
				ctrl.ForeColor = value;
			}
		}
		public Drawing.Font Font {
			get {
				return ctrl.Font;
			} set {
				ctrl.Font = value;
			}
		}
		/// <summary>
		/// With AutoCheck on, checking a radio button unchecks the other radio buttons in the same
		/// container.
		/// </summary>
		public bool Value {
			get {
				return ctrl.Checked;
			} set {
				ctrl.Checked = value;
			}
		}
	}
	
	public class PictureBoxType : ControlType {
		
		private PictureBox ctrl;
		
		public PictureBoxType(PictureBox ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}
		
		public Drawing.Image Image {
			get {
				return ctrl.Image;
			} set {
				ctrl.Image = value;
			}
		}
		public Drawing.Color BackColor {
			get {
				return ctrl.BackColor;
			} set {
				ctrl.BackColor = value;
			}
		}
	}
	
	public class ListBoxType : ControlType {
		
		private ListBox ctrl;
		
		public ListBoxType(ListBox ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}
		
		public Drawing.Color BackColor {
			get {
				return ctrl.BackColor;
			} set {
				ctrl.BackColor = value;
			}
		}
		public Drawing.Color ForeColor {
			get {
				return ctrl.ForeColor;
			} set {
				ctrl.ForeColor = value;
			}
		}
		public Drawing.Font Font {
			get {
				return ctrl.Font;
			} set {
				ctrl.Font = value;
			}
		}
		/// <summary>
		/// Each item is cast to string while it is copied, so a list holding a non-string item
		/// throws InvalidCastException here. The setter clears the list first, then adds the
		/// strings in array order, duplicates included.
		/// </summary>
		public string[] Items {
			get {
				string[] rtn = new string[ctrl.Items.Count];
				int i = 0;
				foreach(string s in ctrl.Items) {
					rtn[i] = s;
					i++;
				}
				return rtn;
			} set {
				ctrl.Items.Clear();
				foreach(string s in value) {
					ctrl.Items.Add(s);
				}
			}
		}
	}
	
	public class ComboBoxType : ControlType {
		
		private ComboBox ctrl;
		
		public ComboBoxType(ComboBox ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}

		public string Text {
			get {
				return ctrl.Text;
			} set {
				ctrl.Text = value;
			}
		}
		public Drawing.Color BackColor {
			get {
				return ctrl.BackColor;
			} set {
				ctrl.BackColor = value;
			}
		}
		public Drawing.Color ForeColor {
			get {
				return ctrl.ForeColor;
			} set {
				ctrl.ForeColor = value;
			}
		}
		public Drawing.Font Font {
			get {
				return ctrl.Font;
			} set {
				ctrl.Font = value;
			}
		}
		/// <summary>
		/// Same string copy and replacement as ListBoxType.Items.
		/// </summary>
		public string[] Items {
			get {
				string[] rtn = new string[ctrl.Items.Count];
				int i = 0;
				foreach(string s in ctrl.Items) {
					rtn[i] = s;
					i++;
				}
				return rtn;
			} set {
				ctrl.Items.Clear();
				foreach(string s in value) {
					ctrl.Items.Add(s);
				}
			}
		}
	}
	
	public class ListViewType : ControlType {
		
		private GUIE_ListView ctrl;
		
		public ListViewType(GUIE_ListView ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}
		
		public Drawing.Color BackColor {
			get {
				return ctrl.BackColor;
			} set {
				ctrl.BackColor = value;
			}
		}
		public Drawing.Color ForeColor {
			get {
				return ctrl.ForeColor;
			} set {
				ctrl.ForeColor = value;
			}
		}
		public Drawing.Font Font {
			get {
				return ctrl.Font;
			} set {
				ctrl.Font = value;
			}
		}
		/// <summary>
		/// Reads and replaces the items of the separate ListView held by GUIE_ListView, not of the
		/// text box that is drawn. The getter hands back that collection itself, so changes made
		/// through it reach the list directly.
		/// </summary>
		public ListView.ListViewItemCollection Items {
			get {
				return ctrl.tmplv.Items;
			} set {
				// ListView.Clear removes the columns of that list view as well as its items.
				ctrl.tmplv.Clear();
				// Each item is rebuilt because a ListViewItem that already belongs to one list
				// view cannot be added to another.
				foreach(ListViewItem i in value) {
					ListViewItem ni = new ListViewItem(i.Text);
					int itemi = 0;
					foreach(ListViewItem.ListViewSubItem s in i.SubItems) {
						// SubItems[0] holds the item's own text, already passed to the
						// constructor, so only the first entry is skipped. itemi becomes 1 after
						// it and stays there; an item with sub-items a, b and c becomes item a
						// with sub-items b and c.
						if (itemi != 0) {
							ListViewItem.ListViewSubItem ns = new ListViewItem.ListViewSubItem(ni,s.Text);
							ni.SubItems.Add(ns);
						} else ++itemi;
					}
					ctrl.tmplv.Items.Add(ni);
				}
			}
		}
		public string[] Columns {
			get {
				// Returns all 128 slots, with null in the unused ones, not only the titles that
				// were set.
				string[] rtn = new string[ctrl.Columns.Length];
				int i = 0;
				foreach(string s in ctrl.Columns) {
					rtn[i] = s;
					i++;
				}
				return rtn;
			} set {
				// Writes from index 0 and clears the slots past the new list; more than 128 titles
				// throws.
				int i = 0;
				foreach(string s in value) {
					ctrl.Columns[i] = s;
					i++;
				}
				for (; i < ctrl.Columns.Length; i++)
					ctrl.Columns[i] = null;
			}
		}
		public bool Grid {
			get {
				return ctrl.Grid;
			} set {
				ctrl.Grid = value;
			}
		}
	}
	
	public class TreeViewType : ControlType {
		
		private GUIE_TreeView ctrl;
		
		public TreeViewType(GUIE_TreeView ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}
		
		public Drawing.Color BackColor {
			get {
				return ctrl.BackColor;
			} set {
				ctrl.BackColor = value;
			}
		}
		public Drawing.Color ForeColor {
			get {
				return ctrl.ForeColor;
			} set {
				ctrl.ForeColor = value;
			}
		}
		public Drawing.Font Font {
			get {
				return ctrl.Font;
			} set {
				ctrl.Font = value;
			}
		}
		public TreeNodeCollection Nodes {
			get {
				return ctrl.Nodes;
			} set {
				// Child nodes are copied with their own children, so the given collection keeps
				// its nodes.
				ctrl.Nodes.Clear();
				foreach(TreeNode node in value) {
					// A node that already belongs to a tree cannot be added to another, so each
					// top-level node is rebuilt. It is rebuilt from its Text alone, while Clone
					// carries each child's other settings along.
					TreeNode newnode = new TreeNode(node.Text);
					foreach(TreeNode subnode in node.Nodes)
						newnode.Nodes.Add((TreeNode)subnode.Clone());
					ctrl.Nodes.Add(newnode);
				}
			}
		}
	}
	
	public class ProgressBarType : ControlType {
		
		private ProgressBar ctrl;
		
		public ProgressBarType(ProgressBar ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}
		
		/// <summary>
		/// A Windows Forms progress bar lowers Value to a smaller new Maximum and throws on a Value
		/// outside its range, so set Max before Value.
		/// </summary>
		public int Max {
			get {
				return ctrl.Maximum;
			} set {
				ctrl.Maximum = value;
			}
		}
		public int Value {
			get {
				return ctrl.Value;
			} set {
				ctrl.Value = value;
			}
		}
	}
	
	public class TrackBarType : ControlType {
		
		private TrackBar ctrl;
		
		public TrackBarType(TrackBar ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}
		
		/// <summary>
		/// A TrackBar throws on a Value outside Min to Max, so set the range before the value.
		/// </summary>
		public int Max {
			get {
				return ctrl.Maximum;
			} set {
				ctrl.Maximum = value;
			}
		}
		public int Min {
			get {
				return ctrl.Minimum;
			} set {
				ctrl.Minimum = value;
			}
		}
		public Orientation Orientation {
			get {
				return ctrl.Orientation;
			} set {
				ctrl.Orientation = value;
			}
		}
		public int Value {
			get {
				return ctrl.Value;
			} set {
				ctrl.Value = value;
			}
		}
		public TickStyle TickStyle {
			get {
				return ctrl.TickStyle;
			} set {
				ctrl.TickStyle = value;
			}
		}
		public Drawing.Color BackColor {
			get {
				return ctrl.BackColor;
			} set {
				ctrl.BackColor = value;
			}
		}
	}
	
	public class MonthCalendarType : ControlType {
		
		private GUIE_MonthCalendar ctrl;
		
		public MonthCalendarType(GUIE_MonthCalendar ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}
		
		/// <summary>
		/// Sets the date the calendar treats as today in place of the system date.
		/// </summary>
		public DateTime Today {
			get {
				return ctrl.TodayDate;
			} set {
				ctrl.TodayDate = value;
			}
		}
		
		/// <summary>
		/// Maps to dates that are bolded every year on the same month and day, whatever year the
		/// given dates carry.
		/// </summary>
		public DateTime[] Holidays {
			get {
				return ctrl.AnnuallyBoldedDates;
			} set {
				ctrl.AnnuallyBoldedDates = value;
			}
		}
		
		public Day FirstDayOfWeek {
			get {
				return ctrl.FirstDayOfWeek;
			} set {
				ctrl.FirstDayOfWeek = value;
			}
		}
		public Drawing.Color BackColor {
			get {
				return ctrl.BackColor;
			} set {
				ctrl.BackColor = value;
			}
		}
		public Drawing.Color ForeColor {
			get {
				return ctrl.ForeColor;
			} set {
				ctrl.ForeColor = value;
			}
		}
		public Drawing.Color TitleBackColor {
			get {
				return ctrl.TitleBackColor;
			} set {
				ctrl.TitleBackColor = value;
			}
		}
		public Drawing.Color TitleForeColor {
			get {
				return ctrl.TitleForeColor;
			} set {
				ctrl.TitleForeColor = value;
			}
		}
		/// <summary>
		/// A MinDate later than MaxDate is rejected with an exception, so when the range moves, set
		/// first whichever bound keeps the two in order.
		/// </summary>
		public DateTime MinDate {
			get {
				return ctrl.MinDate;
			} set {
				ctrl.MinDate = value;
			}
		}
		
		public DateTime MaxDate {
			get {
				return ctrl.MaxDate;
			} set {
				ctrl.MaxDate = value;
			}
		}
	}
	
	public class GroupBoxType : ControlType {
		
		private GroupBox ctrl;
		/// <summary>
		/// PictureBoxes handed in through SetSqr. This class only stores the array reference and
		/// GetSqr returns that same array.
		/// </summary>
		private PictureBox[] _pbSqr;
		
		public GroupBoxType(GroupBox ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}
		
		public void SetSqr(PictureBox[] pbSqr) {
			this._pbSqr = pbSqr;
		}

		public PictureBox[] GetSqr() {
			return this._pbSqr;
		}
		
		public string Text {
			get {
				return ctrl.Text;
			} set {
				ctrl.Text = value;
			}
		}
		public Drawing.Color BackColor {
			get {
				return ctrl.BackColor;
			} set {
				ctrl.BackColor = value;
			}
		}
		public Drawing.Color ForeColor {
			get {
				return ctrl.ForeColor;
			} set {
				ctrl.ForeColor = value;
			}
		}
		public Drawing.Font Font {
			get {
				return ctrl.Font;
			} set {
				ctrl.Font = value;
			}
		}
	}
	
	/// <summary>
	/// Forwards to plain fields of the placeholder control, so setting these only stores a value
	/// and changes nothing on screen; the save, colour and folder wrappers below do the same.
	/// </summary>
	public class DialogOpenType : ControlType {
		
		private GUIE_DialogOpen ctrl;
		
		public DialogOpenType(GUIE_DialogOpen ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}
		
		public string Filter
		{
			get {
				return ctrl.Filter;
			}
			set {
				ctrl.Filter = value;
			}
		}
		
		public string FileName
		{
			get {
				return ctrl.FileName;
			}
			set {
				ctrl.FileName = value;
			}
		}
		
		public string InitialDir
		{
			get {
				return ctrl.InitialDir;
			}
			set {
				ctrl.InitialDir = value;
			}
		}
		
		public string TitleCaption
		{
			get {
				return ctrl.TitleCaption;
			}
			set {
				ctrl.TitleCaption = value;
			}
		}
		
		public bool AllowMultiple
		{
			get {
				return ctrl.AllowMultiple;
			}
			set {
				ctrl.AllowMultiple = value;
			}
		}
	}
	
	public class DialogSaveType : ControlType {
		
		private GUIE_DialogSave ctrl;
		
		public DialogSaveType(GUIE_DialogSave ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}
		
		public string Filter
		{
			get {
				return ctrl.Filter;
			}
			set {
				ctrl.Filter = value;
			}
		}
		
		public string FileName
		{
			get {
				return ctrl.FileName;
			}
			set {
				ctrl.FileName = value;
			}
		}
		
		public string InitialDir
		{
			get {
				return ctrl.InitialDir;
			}
			set {
				ctrl.InitialDir = value;
			}
		}
		
		public string TitleCaption
		{
			get {
				return ctrl.TitleCaption;
			}
			set {
				ctrl.TitleCaption = value;
			}
		}
		
		public bool AllowMultiple
		{
			get {
				return ctrl.AllowMultiple;
			}
			set {
				ctrl.AllowMultiple = value;
			}
		}
	}

	public class DialogColorType : ControlType {
		
		private GUIE_DialogColor ctrl;
		
		public DialogColorType(GUIE_DialogColor ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}

		public System.Drawing.Color Color
		{
			get {
				return ctrl.Color;
			}
			set {
				ctrl.Color = value;
			}
		}
		
		public bool FullColor
		{
			get {
				return ctrl.FullColor;
			}
			set {
				ctrl.FullColor = value;
			}
		}
	}
	
	public class DialogFolderBrowserType : ControlType {
		
		private GUIE_DialogFolderBrowser ctrl;
		
		public DialogFolderBrowserType(GUIE_DialogFolderBrowser ctrl) : base(ctrl) {
			this.ctrl = ctrl;
		}

		public string SelectedPath
		{
			get {
				return ctrl.SelectedPath;
			}
			set {
				ctrl.SelectedPath = value;
			}
		}
		
		public bool AllowNewFolder
		{
			get {
				return ctrl.AllowNewFolder;
			}
			set {
				ctrl.AllowNewFolder = value;
			}
		}
	}
}
