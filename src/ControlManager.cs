/*
 * Keeps the design surface of a form editor: it builds each kind of control, wraps it in a
 * ControlStruct with its property object and selection box, and keeps them all in controls. Mouse
 * and key handlers hooked onto every placed control drive selection, moving, edge resizing through
 * eight handle boxes, clipboard cut, copy and paste, deletion, and moving controls into group
 * boxes they are dropped inside. Edits are bracketed by SetBefore and SetAfter on the traveler,
 * which must be assigned before any edit, and the host hears of changes through the public
 * delegates it assigns. MouseDown sets a drag mode, MouseMove applies it and MouseUp clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;


namespace guie
{
	/// <summary>
	/// Bundles one placed control with the property object that carries its geometry, a kind string
	/// used for lookups, and the box drawn around it when selected. Failed lookups return one with
	/// type "empty" and the other fields unset.
	/// </summary>
	public class ControlStruct
	{
		public Control ctrl;
		public ControlType prop;
		/// <summary>
		/// Kind key such as "button", "groupbox" or "open dialog"; GetGroupControls matches
		/// "groupbox" and MouseMove checks "combobox", so the spelling matters.
		/// </summary>
		public string type;
		/// <summary>
		/// Created in MyAddControlToGUI and null until then, so code that hides or aligns it
		/// expects a control that went through that step.
		/// </summary>
		public BoxSelection selection;
	}

	public class ControlManager
	{
		/// <summary>
		/// A left press in MouseDown sets one of the eight edge flags or do_move, chosen by which
		/// handle zone was hit; MouseMove reads them and MouseUp clears them all.
		/// </summary>
		private bool do_resize_free_bottom_right;
		private bool do_resize_free_bottom_left;
		private bool do_resize_free_top_right;
		private bool do_resize_free_top_left;
		private bool do_resize_left;
		private bool do_resize_right;
		private bool do_resize_top;
		private bool do_resize_bottom;
		private bool do_move;

		/// <summary>
		/// Set by a right press and cleared by either context menu item; while set, MouseUp does
		/// not replace the selection with the clicked control.
		/// </summary>
		private bool right_menu_open;
		/// <summary>
		/// True only for the KeyDown that directly follows a Control key event, because every other
		/// key resets it; MouseDown and MouseUp use it to toggle or keep the selection.
		/// </summary>
		private bool ctrl_key_pressed;
		private bool snapToGrid;

		public delegate void DAddControlToGUI(guiForm guiform, Control ctrl);
		public delegate void DAddCtrl(ControlStruct cstruct);
		public delegate void DDelCtrl(ControlStruct cstruct);
		public delegate void DSelectCtrl(ControlStruct cstruct);
		public delegate void DMarkChange();
		public delegate void DMarkMousePosition(object sender, MouseEventArgs e);

		ClipboardManager clipboard_manager;
		Aligner aligner;
		guiForm guiform;
		/// <summary>
		/// Undo recorder; SetBefore and SetAfter bracket each edit. The constructor does not assign
		/// it, so the host must set it before any edit.
		/// </summary>
		public TimeTravel traveler;
		PropertyGrid propGrid;
		/// <summary>
		/// Every placed control's ControlStruct; lookups scan it in order and return the first
		/// match.
		/// </summary>
		public ArrayList controls = new ArrayList();
		/// <summary>
		/// The selected subset of controls, in the order they were picked; the aligner and the
		/// clipboard work from it.
		/// </summary>
		public ArrayList selectedControls = new ArrayList();
		/// <summary>
		/// Resize handles for controls that sit directly on the form; DrawSqr indexes all eight, so
		/// the constructor must receive eight boxes.
		/// </summary>
		PictureBox[] pbSqr = new PictureBox[8];
		/// <summary>
		/// Mouse position, in the pressed control's own coordinates, at the last left press; moves
		/// are measured from it.
		/// </summary>
		Point start_point;

		/// <summary>
		/// Per-kind count used to name new controls; each Make method adds one before naming, so
		/// the third button is named button3. Nothing in this class lowers a count, so names are
		/// not reused after a deletion.
		/// </summary>
		Hashtable control_counter = new Hashtable();

		/// <summary>
		/// One context menu shared by every control built here; its items act on the whole
		/// selection.
		/// </summary>
		ContextMenuStrip rightMenuControl;
		ToolStripMenuItem menuDelete;
		ToolStripMenuItem menuProperties;

		/// <summary>
		/// DelCtrl, AddControlToGUI and MarkChange are invoked without a null check, so the host
		/// must assign them before controls are built or deleted; AddCtrl and SelectCtrl are
		/// optional.
		/// </summary>
		public DAddCtrl AddCtrl;
		public DDelCtrl DelCtrl;
		public DSelectCtrl SelectCtrl;
		public DAddControlToGUI AddControlToGUI;
		public DMarkChange MarkChange;
		public DMarkMousePosition MarkMousePosition;

		/// <summary>
		/// The boxes in pb become the form-level handles and are re-parented onto the form; more
		/// than eight would overflow pbSqr.
		/// </summary>
		public ControlManager(ArrayList pb, guiForm guifrm, PropertyGrid prop)
		{
			this.guiform = guifrm;
			this.propGrid = prop;

			// Keys must match those the Make methods use, because they cast the stored value to
			// int and a missing key would yield null.
			control_counter.Add("button", 0);
			control_counter.Add("label", 0);
			control_counter.Add("textbox", 0);
			control_counter.Add("checkbox", 0);
			control_counter.Add("radiobutton", 0);
			control_counter.Add("listbox", 0);
			control_counter.Add("combobox", 0);
			control_counter.Add("listview", 0);
			control_counter.Add("treeview", 0);
			control_counter.Add("progressbar", 0);
			control_counter.Add("picturebox", 0);
			control_counter.Add("imagelist", 0);
			control_counter.Add("trackbar", 0);
			control_counter.Add("calendar", 0);
			control_counter.Add("groupbox", 0);
			control_counter.Add("dialogopen", 0);
			control_counter.Add("dialogsave", 0);
			control_counter.Add("dialogcolor", 0);
			control_counter.Add("dialogfolderbrowser", 0);
			control_counter.Add("dialogfont", 0);

			// The clipboard manager gets MakeControl and GetStruct so that pasted controls are
			// built and looked up through this class.
			clipboard_manager = new ClipboardManager(new ClipboardManager.DMakeControl(MakeControl), new ClipboardManager.DGetStruct(GetStruct));
			aligner = new Aligner(guifrm);

			int count = 0;
			foreach (PictureBox b in pb)
			{
				pbSqr[count] = b;
				b.Parent = guifrm;
				count++;
			}

			rightMenuControl = new ContextMenuStrip();
			menuDelete = new ToolStripMenuItem();
			menuProperties = new ToolStripMenuItem();
			rightMenuControl.Items.AddRange(new ToolStripItem[] { menuDelete, menuProperties });
			menuDelete.Text = "Delete";
			menuDelete.Click += new EventHandler(menuDelete_Click);
			menuProperties.Text = "Properties";
			menuProperties.Click += new EventHandler(menuProperties_Click);
		}

		/// <summary>
		/// More than one selected control gets a generic prompt, one control gets a prompt naming
		/// it, and an empty selection does nothing. The deleted controls leave the selection.
		/// </summary>
		private void PreClearControls()
		{
			if (selectedControls.Count > 1)
			{
				DialogResult dr = MessageBox.Show("Delete?", "Delete controls?", MessageBoxButtons.YesNo);
				if (dr == DialogResult.Yes)
				{
					foreach (ControlStruct cstruct in selectedControls)
						ClearSingleControl(cstruct.ctrl);
					// The selection is cleared only after the loop, since the loop is still
					// enumerating selectedControls.
					ClearAllSelections();
				}
			}
			else if (selectedControls.Count == 1)
			{
				ControlStruct cstruct = (ControlStruct)selectedControls[0];
				ControlType ctype = cstruct.prop;
				DialogResult dr = MessageBox.Show("Delete?", "Delete control (" + ctype.Name + ") ?", MessageBoxButtons.YesNo);
				if (dr == DialogResult.Yes)
				{
					ClearSingleControl(cstruct.ctrl);
					ClearAllSelections();
				}
			}
		}

		/// <summary>
		/// Removes one control from the form and from controls as its own undo step. The struct
		/// comes from GetStruct, so the control must be registered and have a selection box;
		/// DelCtrl is told last, after the struct has left the list.
		/// </summary>
		public void ClearSingleControl(Control ctrl)
		{
			traveler.SetBefore();
			ControlStruct cstruct = GetStruct(ctrl);
			cstruct.selection.Visible = false;
			guiform.Controls.Remove(ctrl);
			controls.Remove(cstruct);
			this.DelCtrl.Invoke(cstruct);
			traveler.SetAfter();
		}

		/// <summary>
		/// Removes every control without an undo step. The loop only reads controls and the list is
		/// emptied afterwards, because removing items inside the foreach would break the
		/// enumerator.
		/// </summary>
		public void ClearControls()
		{
			foreach (ControlStruct cstruct in controls)
			{
				cstruct.selection.Visible = false;
				guiform.Controls.Remove(cstruct.ctrl);
				this.DelCtrl.Invoke(cstruct);
			}
			controls.Clear();
		}

		public void SetSnapToGrid(bool val)
		{
			this.snapToGrid = val;
		}

		/// <summary>
		/// The alignment and sizing commands below pass the live selection list to the aligner, so
		/// they act on whatever is selected at that moment.
		/// </summary>
		public void CenterHorizontal()
		{
			aligner.CenterHorizontal(selectedControls);
		}

		public void CenterVertical()
		{
			aligner.CenterVertical(selectedControls);
		}

		public void AlignTops()
		{
			aligner.AlignTops(selectedControls);
		}

		public void AlignBottoms()
		{
			aligner.AlignBottoms(selectedControls);
		}

		public void AlignLefts()
		{
			aligner.AlignLefts(selectedControls);
		}

		public void AlignRights()
		{
			aligner.AlignRights(selectedControls);
		}

		public void AlignMiddles()
		{
			aligner.AlignMiddles(selectedControls);
		}

		public void AlignCenters()
		{
			aligner.AlignCenters(selectedControls);
		}

		public void DistributeHoriz(int diff)
		{
			aligner.DistributeHoriz(selectedControls, diff);
		}

		public void DistributeVert(int diff)
		{
			aligner.DistributeVert(selectedControls, diff);
		}

		public void EqualWidth()
		{
			aligner.EqualWidth(selectedControls);
		}

		public void EqualHeight()
		{
			aligner.EqualHeight(selectedControls);
		}

		/// <summary>
		/// Hides every selection box before emptying the list, so no box stays drawn for a control
		/// that is no longer selected.
		/// </summary>
		public void ClearAllSelections()
		{
			foreach (ControlStruct cstruct in selectedControls)
			{
				cstruct.selection.Visible = false;
			}
			selectedControls.Clear();
		}

		/// <summary>
		/// Makes the box CONTROL_SELECTION_SIZE larger than the control and moves it back by half
		/// that amount, so the margin splits evenly on each side; the CTRL offsets shift it onto
		/// the visible control. With a size of 8, a 100 by 30 control at (40, 20) with zero offsets
		/// gets a 108 by 38 box at (36, 16).
		/// </summary>
		public void SelectionAlign(ControlStruct cstruct)
		{
			ControlType ctype = cstruct.prop;
			cstruct.selection.Width = ctype.Width + Settings.CONTROL_SELECTION_SIZE;
			cstruct.selection.Height = ctype.Height + Settings.CONTROL_SELECTION_SIZE;
			cstruct.selection.Location = new Point(ctype.Location.X - Settings.CONTROL_SELECTION_SIZE / 2 + ctype.CTRL_OFFSET_X, ctype.Location.Y - Settings.CONTROL_SELECTION_SIZE / 2 + ctype.CTRL_OFFSET_Y);
			cstruct.selection.Visible = true;
		}

		/// <summary>
		/// Rewrites two drag corners as the top-left and bottom-right of their rectangle. Dragging
		/// from (50, 10) to (20, 40) takes the outer else and then the inner else, giving start
		/// (20, 10) and end (50, 40). Equal X values also go to the outer else.
		/// </summary>
		private void DetermineStartEnd(ref Point start, ref Point end)
		{
			Point tmp_start = start;
			Point tmp_end = end;

			if (tmp_start.X < tmp_end.X)
			{
				if (tmp_start.Y < tmp_end.Y)
				{
					start = tmp_start;
					end = tmp_end;
				}
				else
				{
					start = new Point(tmp_start.X, tmp_end.Y);
					end = new Point(tmp_end.X, tmp_start.Y);
				}
			}
			else
			{
				if (tmp_start.Y > tmp_end.Y)
				{
					start = tmp_end;
					end = tmp_start;
				}
				else
				{
					start = new Point(tmp_end.X, tmp_start.Y);
					end = new Point(tmp_start.X, tmp_end.Y);
				}
			}
		}

		/// <summary>
		/// Adds to the selection every control lying inside the rectangle between start and end;
		/// controls already selected stay selected and are not added twice.
		/// </summary>
		public void DrawMultiSelection(guiForm guiform, Point start, Point end)
		{
			DetermineStartEnd(ref start, ref end);

			foreach (ControlStruct cstruct in controls)
			{
				ControlType ctype = cstruct.prop;
				// A control counts only if its whole box, offsets included, is inside; lying
				// exactly on an edge still counts because the tests use >= and <=.
				bool good_x = ((ctype.Location.X + ctype.CTRL_OFFSET_X) >= start.X && (ctype.Location.X + ctype.CTRL_OFFSET_X + ctype.Width) <= end.X);
				bool good_y = ((ctype.Location.Y + ctype.CTRL_OFFSET_Y) >= start.Y && (ctype.Location.Y + ctype.CTRL_OFFSET_Y + ctype.Height) <= end.Y);

				if (good_x && good_y)
				{
					SelectionAlign(cstruct);
					if (!selectedControls.Contains(cstruct))
						selectedControls.Add(cstruct);
				}
			}
		}

		/// <summary>
		/// Makes cstruct the only selected control: its box is drawn, every other selected box is
		/// hidden, and the list is rebuilt holding just this struct.
		/// </summary>
		public void DrawSelection(ControlStruct cstruct)
		{
			SelectionAlign(cstruct);

			foreach (ControlStruct cstruct2 in selectedControls)
			{
				if (cstruct2.Equals(cstruct) == false)
				{
					cstruct2.selection.Visible = false;
				}
			}
			selectedControls.Clear();
			if (!selectedControls.Contains(cstruct))
				selectedControls.Add(cstruct);
		}

		/// <summary>
		/// Snaps a point onto the grid by subtracting the remainder. With a step of 10, (37, 52)
		/// becomes (30, 50); C# remainders keep the sign, so (-7, 5) becomes (0, 0), rounding
		/// toward zero.
		/// </summary>
		private Point GetGridPoint(Point p)
		{
			return new Point(p.X - (p.X % Settings.SNAP_TO_GRID), p.Y - (p.Y % Settings.SNAP_TO_GRID));
		}

		/// <summary>
		/// Collects group boxes by their type string; the list is rebuilt on every call, so it
		/// reflects controls at that moment.
		/// </summary>
		private ArrayList GetGroupControls()
		{
			ArrayList retstructs = new ArrayList();
			foreach (ControlStruct cstruct in controls)
			{
				if (cstruct.type == "groupbox")
				{
					retstructs.Add(cstruct);
				}
			}
			return retstructs;
		}

		private void ClearSqr(PictureBox[] local_pbSqr)
		{
			foreach (PictureBox pb in local_pbSqr)
			{
				pb.Visible = false;
			}
		}

		/// <summary>
		/// Hides the form's handles and every group box's own handles, since DrawSqr may have drawn
		/// either set.
		/// </summary>
		private void ClearAllSqr()
		{
			ClearSqr(this.pbSqr);
			ArrayList grouped_structs = GetGroupControls();
			foreach (ControlStruct cstruct in grouped_structs)
			{
				GroupBoxType gtype = (GroupBoxType)cstruct.prop;
				ClearSqr(gtype.GetSqr());
			}
		}

		/// <summary>
		/// Places the eight handles at the corners and edge midpoints of ctrl. A control inside a
		/// group uses that group's handle set, which lives in the group's coordinates like the
		/// control's Location; others use the form's set. Indexes 0 to 7 are used directly, so each
		/// set must be full.
		/// </summary>
		public void DrawSqr(Control ctrl)
		{
			int x = ctrl.Width;
			int y = ctrl.Height;
			PictureBox[] local_pb = new PictureBox[8];
			ControlStruct cstruct = GetStruct(ctrl);

			if (cstruct.prop.isGrouped())
			{
				GroupBoxType gtype = (GroupBoxType)cstruct.prop.GetGroup().prop;
				local_pb = gtype.GetSqr();
			}
			else
				local_pb = pbSqr;

			local_pb[0].Location = new Point(ctrl.Location.X + x, ctrl.Location.Y + y); //bottom right
			local_pb[0].Visible = true;

			local_pb[1].Location = new Point(ctrl.Location.X + x / 2 - 2, ctrl.Location.Y + y); //bottom middle
			local_pb[1].Visible = true;

			local_pb[2].Location = new Point(ctrl.Location.X - 7, ctrl.Location.Y + y); //bottom left
			local_pb[2].Visible = true;

			local_pb[3].Location = new Point(ctrl.Location.X - 7, ctrl.Location.Y + y / 2 - 2); //left middle
			local_pb[3].Visible = true;

			local_pb[4].Location = new Point(ctrl.Location.X + x, ctrl.Location.Y + y / 2 - 2); //right middle
			local_pb[4].Visible = true;

			local_pb[5].Location = new Point(ctrl.Location.X - 7, ctrl.Location.Y - 7); //top left
			local_pb[5].Visible = true;

			local_pb[6].Location = new Point(ctrl.Location.X + x / 2 - 2, ctrl.Location.Y - 7); // top middle
			local_pb[6].Visible = true;

			local_pb[7].Location = new Point(ctrl.Location.X + x, ctrl.Location.Y - 7); //top right
			local_pb[7].Visible = true;
		}

		/// <summary>
		/// Hit-tests a point in the control's own coordinates against a square band around one
		/// handle point, a corner or an edge middle, reaching CONTROL_CURSOR_AREA either side with
		/// strict bounds. With a 100 by 40 control and a band of 5, "right" holds for X from 96 to
		/// 104 and Y from 16 to 24. Unknown names return false.
		/// </summary>
		private bool isArea(string area, Point spot, int size_x, int size_y)
		{
			int cca = Settings.CONTROL_CURSOR_AREA;
			switch (area)
			{
				case "top":
					if (spot.X > size_x / 2 - cca && spot.X < size_x / 2 + cca &&
						spot.Y > -cca && spot.Y < cca)
						return true;
					break;

				case "top_left":
					if (spot.X > -cca && spot.X < cca &&
						spot.Y > -cca && spot.Y < cca)
						return true;
					break;

				case "top_right":
					if (spot.X > size_x - cca && spot.X < size_x + cca &&
						spot.Y > -cca && spot.Y < cca)
						return true;
					break;

				case "left":
					if (spot.X > -cca && spot.X < cca &&
						spot.Y > size_y / 2 - cca && spot.Y < size_y / 2 + cca)
						return true;
					break;
				case "right":
					if (spot.X > size_x - cca && spot.X < size_x + cca &&
						spot.Y > size_y / 2 - cca && spot.Y < size_y / 2 + cca)
						return true;
					break;
				case "bottom":
					if (spot.X > size_x / 2 - cca && spot.X < size_x / 2 + cca &&
						spot.Y > size_y - cca && spot.Y < size_y + cca)
						return true;
					break;
				case "bottom_left":
					if (spot.X > -cca && spot.X < cca &&
						spot.Y > size_y - cca && spot.Y < size_y + cca)
						return true;
					break;
				// The band here is a fixed 20 each way rather than the setting; MouseDown and
				// MouseMove both test bottom_right first, so it wins where it meets a neighbouring
				// zone.
				case "bottom_right":
					if (spot.X > size_x - 20 && spot.X < size_x + 20 &&
						spot.Y > size_y - 20 && spot.Y < size_y + 20)
						return true;
					break;
			}
			return false;
		}

		/// <summary>
		/// Turns a mouse position local to a control into the coordinates of its Location by adding
		/// that Location, less one in X; combo boxes also have CONTROL_COMBO_OFFSET_FIX taken off
		/// both axes.
		/// </summary>
		private Point GetPoint(ControlType ctrl, MouseEventArgs e)
		{
			if (ctrl.GetType() == typeof(ComboBoxType))
				return new Point(ctrl.Location.X + e.X - 1 - Settings.CONTROL_COMBO_OFFSET_FIX, ctrl.Location.Y + e.Y - Settings.CONTROL_COMBO_OFFSET_FIX);
			return new Point(ctrl.Location.X + e.X - 1, ctrl.Location.Y + e.Y);
		}

		private Control GetControl(object sender)
		{
			return (Control)sender;
		}

		/// <summary>
		/// Matches by reference against the stored controls and returns "none" when the control is
		/// not registered.
		/// </summary>
		private string GetType(object ctrl)
		{
			foreach (ControlStruct cstruct in controls)
				if (cstruct.ctrl == ctrl)
					return cstruct.type;
			return "none";
		}

		/// <summary>
		/// When nothing matches it returns a new ControlType around a fresh Control that is on no
		/// form, so callers never get null.
		/// </summary>
		public ControlType GetProp(Control ctrl)
		{
			foreach (ControlStruct cstruct in controls)
				if (cstruct.ctrl.Equals(ctrl))
					return cstruct.prop;
			return new ControlType(new Control());
		}

		/// <summary>
		/// Not found gives a new struct with type "empty" and null ctrl, prop and selection;
		/// callers must check type before using the other fields, as Leave and DoGroupAssociation
		/// do.
		/// </summary>
		public ControlStruct GetStruct(Control ctrl)
		{
			foreach (ControlStruct cstruct in controls)
				if (cstruct.ctrl.Equals(ctrl))
					return cstruct;
			return new ControlStruct{type = "empty"};
		}

		/// <summary>
		/// Matches on the control's Name and returns the first hit, so it relies on names being
		/// distinct; no match gives the same "empty" struct.
		/// </summary>
		public ControlStruct GetStruct(string name)
		{
			foreach (ControlStruct cstruct in controls)
				if (cstruct.ctrl.Name == name)
					return cstruct;
			return new ControlStruct{type = "empty"};
		}

		/// <summary>
		/// Sets all eight edge flags together; do_move is reset separately by its callers.
		/// </summary>
		public void SetResizingVarsTo(bool val)
		{
			do_resize_free_bottom_right = val;
			do_resize_free_bottom_left = val;
			do_resize_free_top_right = val;
			do_resize_free_top_left = val;
			do_resize_left = val;
			do_resize_right = val;
			do_resize_top = val;
			do_resize_bottom = val;
		}

		/// <summary>
		/// Handles keys for a focused control. Ctrl+V pastes even with nothing selected; the rest
		/// needs a selection: Ctrl+X copies and removes, Ctrl+C copies, Delete asks and removes,
		/// and any other key enters the nudge loop, where arrow keys move every selected control.
		/// The Control flag is updated last, so it applies only to the next KeyDown.
		/// </summary>
		public void KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.V && ctrl_key_pressed)
			{
				// The paste is wrapped as one undo step.
				traveler.SetBefore();
				clipboard_manager.PasteFromClipboard();
				traveler.SetAfter();
			}

			if (selectedControls.Count > 0)
			{
				if (e.KeyCode == Keys.X && ctrl_key_pressed)
				{
					// The outer SetBefore and SetAfter wrap the whole cut, while each
					// ClearSingleControl call inside records its own pair as well.
					traveler.SetBefore();
					clipboard_manager.AddToClipboard(selectedControls);
					foreach (ControlStruct cstruct3 in selectedControls)
					{
						ClearSingleControl(cstruct3.ctrl);
					}
					ClearAllSelections();
					selectedControls.Clear();
					traveler.SetAfter();
				}
				if (e.KeyCode == Keys.C && ctrl_key_pressed)
				{
					clipboard_manager.AddToClipboard(selectedControls);
				}

				if (e.KeyCode == Keys.Delete)
				{
					traveler.SetBefore();
					PreClearControls();
					traveler.SetAfter();
				}
				else
				{
					// Left and Right change X and Up and Down change Y, by one grid step when
					// snapping or by CONTROL_MOVE_JUMP otherwise; each control's selection box is
					// realigned right after it moves.
					traveler.SetBefore();
					foreach (ControlStruct cstruct in selectedControls)
					{
						ControlType ctype = cstruct.prop;
						int move_x = 0;
						int move_y = 0;
					
						if(snapToGrid)
						{
							if (ctype.Location.X % 2 != 0)
								move_x -= 1;
							if (ctype.Location.Y % 2 != 0)
								move_y -= 1;

							if (e.KeyCode == Keys.Left)
								move_x = -Settings.SNAP_TO_GRID;
							else if (e.KeyCode == Keys.Right)
								move_x = Settings.SNAP_TO_GRID;
							else if (e.KeyCode == Keys.Down)
								move_y = Settings.SNAP_TO_GRID;
							else if (e.KeyCode == Keys.Up)
								move_y = -Settings.SNAP_TO_GRID;
						}
						else
						{
							if (e.KeyCode == Keys.Left)
								move_x = -Settings.CONTROL_MOVE_JUMP;
							else if (e.KeyCode == Keys.Right)
								move_x = Settings.CONTROL_MOVE_JUMP;
							else if (e.KeyCode == Keys.Down)
								move_y = Settings.CONTROL_MOVE_JUMP;
							else if (e.KeyCode == Keys.Up)
								move_y = -Settings.CONTROL_MOVE_JUMP;
						}

						ctype.Location = new System.Drawing.Point(ctype.Location.X + move_x, ctype.Location.Y + move_y);
						SelectionAlign(cstruct);
					}
					traveler.SetAfter();
				}
			}

			//update
			if (e.KeyCode == Keys.ControlKey)
			{
				// Any other key, V, C and X included, clears the flag, so each Ctrl shortcut needs
				// a Control key event immediately before it.
				ctrl_key_pressed = true;
			}
			else ctrl_key_pressed = false;
		}

		private void KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.ControlKey)
				ctrl_key_pressed = false;
		}

		/// <summary>
		/// Hides the box of a control that loses focus while leaving the selection list as it is;
		/// unregistered senders are skipped by the "empty" check.
		/// </summary>
		private void Leave(object sender, EventArgs e)
		{
			ControlStruct cstruct = GetStruct((Control)sender);
			if (cstruct.type != "empty")
				cstruct.selection.Visible = false;
		}

		/// <summary>
		/// Hides all handle sets and restores the default cursor when the pointer leaves a control.
		/// </summary>
		private void MouseLeave(object sender, EventArgs e)
		{
			ControlType ctrl = GetProp((Control)sender);
			ClearAllSqr();
			ctrl.SetCursor(Cursors.Default);
		}

		private Point AreaOfInterest(Point currentLocation)
		{
			int areaOfEffect = 8;

			if(currentLocation.X >= 10 - areaOfEffect && currentLocation.X <= 10 + areaOfEffect)
			{
				return new Point(10, currentLocation.Y);
			}

			if(currentLocation.X >= guiform.Width - 10 - areaOfEffect && currentLocation.X <= guiform.Width - 10 + areaOfEffect)
			{
				return new Point(guiform.Width - 10);
			}

			return currentLocation;
		}

		/// <summary>
		/// Runs on every mouse move over a control: applies any active drag, then picks the cursor
		/// from the hovered zone and redraws handles. With no drag active every flag is false, so
		/// only the cursor and handle part takes effect.
		/// </summary>
		private void MouseMove(object sender, MouseEventArgs e)
		{
			ControlStruct cstruct = GetStruct((Control)sender);
			ControlType ctrl = cstruct.prop;
			Point curr_loc = GetPoint(ctrl, e);
			bool do_resize = true;
			bool continue_resize = true;
			Size size = new System.Drawing.Size(ctrl.Width, ctrl.Height);
			Point loc = ctrl.Location;

			if (do_move)
			{
				foreach(ControlStruct cstruct2 in selectedControls)
				{
					ControlType control = cstruct2.prop;
					Point pos = GetPoint(control, e);
					// GetPoint takes one off X and the +1 here gives it back, so each control
					// moves to its own Location plus e minus start_point. A control at (40, 20)
					// pressed at (5, 5) with the mouse now at (12, 9) goes to (47, 24); every
					// selected control moves by the sender's mouse offset.
					Point new_loc = new Point(pos.X - start_point.X + 1, pos.Y - start_point.Y);

					// Snapping is applied after the offset, so the control's top-left corner lands
					// on the grid.
					if (snapToGrid)
						new_loc = GetGridPoint(new_loc);

					// Combo boxes get CONTROL_COMBO_OFFSET_FIX added back, the same amount
					// GetPoint took off for them.
					if (cstruct2.type == "combobox")
						control.Location = new Point(new_loc.X + Settings.CONTROL_COMBO_OFFSET_FIX, new_loc.Y + Settings.CONTROL_COMBO_OFFSET_FIX);
					else
						control.Location = new_loc;

					guiform.Update();
					// Selection boxes stay hidden during the drag; MouseUp redraws them through
					// SelectionAlign.
					cstruct2.selection.Visible = false;
				}
				continue_resize = false;
			}
			else
			{
				// Right and bottom edges take the local mouse position as the new width or height.
				// Left and top edges move Location to the GetPoint position and grow by the
				// distance moved: width 100 at X 50 with e.X of -5 gives curr_loc.X 44, so width
				// becomes 106 and X becomes 44.
				if (do_resize_free_bottom_right)
					size = new Size(e.X, e.Y);
				else if (do_resize_bottom)
					size = new Size(size.Width, e.Y);
				else if (do_resize_free_bottom_left)
				{
					size = new Size(ctrl.Width + loc.X - curr_loc.X, e.Y);
					loc = new Point(curr_loc.X, loc.Y);
				}
				else if (do_resize_left)
				{
					size = new Size(ctrl.Width + loc.X - curr_loc.X, size.Height);
					loc = new Point(curr_loc.X, loc.Y);
				}
				else if (do_resize_free_top_left)
				{
					size = new Size(ctrl.Width + loc.X - curr_loc.X, ctrl.Height + loc.Y - curr_loc.Y);
					loc = new Point(curr_loc.X, curr_loc.Y);
				}
				else if (do_resize_top)
				{
					size = new Size(size.Width, ctrl.Height + loc.Y - curr_loc.Y);
					loc = new Point(loc.X, curr_loc.Y);
				}
				else if (do_resize_free_top_right)
				{
					size = new Size(e.X, ctrl.Height + loc.Y - curr_loc.Y);
					loc = new Point(loc.X, curr_loc.Y);
				}
				else if (do_resize_right)
				{
					size = new Size(e.X, size.Height);
				}
				else
				{
					do_resize = false;
					continue_resize = false;
				}
				if (continue_resize)
				{
					// The new geometry is applied only when both location and size exceed the
					// minimums in Settings; otherwise this event is dropped and the control keeps
					// its last accepted geometry.
					bool is_loc_bounded = loc.X > Settings.CONTROL_MIN_LOCATION.X && loc.Y > Settings.CONTROL_MIN_LOCATION.Y;
					bool is_size_bounded = size.Width > Settings.CONTROL_MIN_SIZE.Width && size.Height > Settings.CONTROL_MIN_SIZE.Height;
					if (is_loc_bounded)
					{
						if (is_size_bounded)
						{
							ctrl.Width = size.Width;
							ctrl.Height = size.Height;
							ctrl.Location = loc;
							guiform.Update();
						}
					}
				}
			}

			// do_resize also stays true during a move, so the sender's box hides then too; it is
			// false only when no drag is active.
			if (do_resize)
				cstruct.selection.Visible = false;

			int c_size_x = ctrl.Width;
			int c_size_y = ctrl.Height;

			// Zones are grouped in opposite pairs that share a cursor shape; a takes priority,
			// then b, c and d, and any other spot shows the move cursor.
			bool a = (isArea("bottom_right", new Point(e.X, e.Y), c_size_x, c_size_y) ||
						 	isArea("top_left", new Point(e.X, e.Y), c_size_x, c_size_y));
			bool b = (isArea("right", new Point(e.X, e.Y), c_size_x, c_size_y) ||
						 		isArea("left", new Point(e.X, e.Y), c_size_x, c_size_y));
			bool c = (isArea("top", new Point(e.X, e.Y), c_size_x, c_size_y) ||
						 	isArea("bottom", new Point(e.X, e.Y), c_size_x, c_size_y));
			bool d = (isArea("bottom_left", new Point(e.X, e.Y), c_size_x, c_size_y) ||
						 		isArea("top_right", new Point(e.X, e.Y), c_size_x, c_size_y));

			if (a)
				ctrl.SetCursor(Cursors.SizeNWSE);
			else if (b)
				ctrl.SetCursor(Cursors.SizeWE);
			else if (c)
				ctrl.SetCursor(Cursors.SizeNS);
			else if (d)
				ctrl.SetCursor(Cursors.SizeNESW);
			else
				ctrl.SetCursor(Cursors.SizeAll);

			// Handles are drawn around the sender except while moving.
			if(!do_move)
				DrawSqr(cstruct.ctrl);
		}

		/// <summary>
		/// Starts a click or drag. Without the Control flag, pressing an unselected control makes
		/// it the only selection, while pressing a selected one keeps the group so it drags
		/// together; with the flag, the press toggles membership. A left press then opens an undo
		/// step, records start_point, sets one mode flag from the zone hit and shows the control in
		/// the property grid.
		/// </summary>
		private void MouseDown(object sender, MouseEventArgs e)
		{
			ClearAllSqr();
			ControlStruct cstruct = GetStruct((Control)sender);
			ControlType ctrl = cstruct.prop;

			if ((ctrl_key_pressed == false))
			{
				if (!selectedControls.Contains(cstruct))
					DrawSelection(cstruct);
			}
			else
			{
				if (!selectedControls.Contains(cstruct))
				{
					selectedControls.Add(cstruct);
					SelectionAlign(cstruct);
				}
				else
				{
					selectedControls.Remove(cstruct);
					cstruct.selection.Visible = false;
				}
			}

			// A right press only marks the menu as open; the selection has already been settled
			// above, and the context menu acts on it.
			if (e.Button == MouseButtons.Right)
			{
				right_menu_open = true;
			}
			else
			{
				if (e.Button == MouseButtons.Left)
				{
					traveler.SetBefore();
					int w = ctrl.Width;
					int h = ctrl.Height;
					start_point = new Point(e.X, e.Y);
					// Zones are tried in this fixed order and the first hit wins; a press inside
					// none of them starts a move.
					if (isArea("bottom_right", start_point, w, h))
					{
						do_resize_free_bottom_right = true;
					}
					else if (isArea("bottom", start_point, w, h))
					{
						do_resize_bottom = true;
					}
					else if (isArea("bottom_left", start_point, w, h))
					{
						do_resize_free_bottom_left = true;
					}
					else if (isArea("right", start_point, w, h))
					{
						do_resize_right = true;
					}
					else if (isArea("left", start_point, w, h))
					{
						do_resize_left = true;
					}
					else if (isArea("top_right", start_point, w, h))
					{
						do_resize_free_top_right = true;
					}
					else if (isArea("top", start_point, w, h))
					{
						do_resize_top = true;
					}
					else if (isArea("top_left", start_point, w, h))
					{
						do_resize_free_top_left = true;
					}
					else
					{
						do_move = true;
					}
					propGrid.SelectedObject = cstruct.prop;
					if (SelectCtrl != null) SelectCtrl(cstruct);
				}
			}
		}

		/// <summary>
		/// Returns true only when ctrl1's box lies wholly within ctrl2's on both axes. A grouped
		/// ctrl1 keeps a group-relative Location, so its group's Location is added first: a child
		/// at (10, 10), 50 wide, in a group at (100, 100) spans 110 to 160 in X, inside a 200-wide
		/// ctrl2 at X 100.
		/// </summary>
		private bool isOverlapping(ControlType ctrl1, ControlType ctrl2)
		{
			bool found_x;
			bool found_y;

			if (ctrl1.isGrouped())
			{
				Control ctrl = ctrl1.GetGroup().ctrl;
				found_x = ((ctrl1.Location.X + ctrl.Location.X + ctrl1.CTRL_OFFSET_X) >= ctrl2.Location.X && 
								(ctrl1.Location.X + ctrl.Location.X + ctrl1.Width) <= (ctrl2.Location.X + ctrl2.Width));
				found_y = ((ctrl1.Location.Y + ctrl.Location.Y + ctrl1.CTRL_OFFSET_Y) >= ctrl2.Location.Y &&
								(ctrl1.Location.Y + ctrl.Location.Y + ctrl1.Height) <= (ctrl2.Location.Y + ctrl2.Height));
			}
			else
			{
				found_x = ((ctrl1.Location.X + ctrl1.CTRL_OFFSET_X) >= ctrl2.Location.X && (ctrl1.Location.X + ctrl1.Width) <= (ctrl2.Location.X + ctrl2.Width));
				found_y = ((ctrl1.Location.Y + ctrl1.CTRL_OFFSET_Y) >= ctrl2.Location.Y && (ctrl1.Location.Y + ctrl1.Height) <= (ctrl2.Location.Y + ctrl2.Height));
			}

			if (found_x)
				return found_y;
			return false;
		}

		/// <summary>
		/// Re-parents a control and its selection box into the group box. After a drag, the
		/// control's Location is made relative to the group, so a property Location of (150, 120)
		/// in a group at (100, 100) becomes (50, 20); on import the Location is already relative
		/// and is left alone. The property object is then pointed at the group.
		/// </summary>
		private void AddToGroup(ControlStruct groupstruct, ControlStruct sel_cstruct, bool FromImport)
		{
			groupstruct.ctrl.Controls.Add(sel_cstruct.ctrl);
			groupstruct.ctrl.Controls.Add(sel_cstruct.selection);

			if (FromImport == false)
				sel_cstruct.ctrl.Location = new Point(sel_cstruct.prop.Location.X - groupstruct.prop.Location.X, sel_cstruct.prop.Location.Y - groupstruct.prop.Location.Y);

			guiform.Controls.Remove(sel_cstruct.ctrl);
			guiform.Controls.Remove(sel_cstruct.selection);
			sel_cstruct.prop.SetGroup(groupstruct);
		}

		private void RemoveFromGroup(ControlStruct groupstruct, ControlStruct sel_cstruct)
		{
			guiform.Controls.Add(sel_cstruct.ctrl);
			guiform.Controls.Add(sel_cstruct.selection);
			// Reverses AddToGroup, turning the location back into form coordinates: the group's own
			// position plus the control's, which has the offset taken off once.
			sel_cstruct.ctrl.Location = new Point(sel_cstruct.prop.Location.X + groupstruct.ctrl.Location.X + sel_cstruct.prop.CTRL_OFFSET_X,
															sel_cstruct.prop.Location.Y + groupstruct.ctrl.Location.Y + sel_cstruct.prop.CTRL_OFFSET_Y);
			groupstruct.ctrl.Controls.Remove(sel_cstruct.ctrl);
			groupstruct.ctrl.Controls.Remove(sel_cstruct.selection);
			sel_cstruct.prop.SetGrouped(false);
		}

		/// <summary>
		/// Rebuilds group membership after controls are loaded: each non-group control marked as
		/// grouped is attached to the group box whose control Name matches its stored group name,
		/// keeping its imported Location. One naming a group that is not found stays where it is.
		/// </summary>
		public void DoGroupAssociation()
		{
			foreach(ControlStruct cstruct in controls)
			{
				if(cstruct.type != "groupbox" && cstruct.prop.isGrouped())
				{
					ControlStruct new_groupstruct = this.GetStruct(cstruct.prop.GetGroupName());
					if (new_groupstruct.type != "empty")
					{
						AddToGroup(new_groupstruct, cstruct, true);
						cstruct.prop.SetGroup(new_groupstruct);
					}
				}
			}
		}

		/// <summary>
		/// Ends a click or drag. Every selected control gets its box redrawn and is checked against
		/// each group box: one in no group that now lies inside a group joins it, and one lying
		/// outside its own group leaves it. The pending undo step is closed, and all drag flags are
		/// cleared.
		/// </summary>
		private void MouseUp(object sender, MouseEventArgs e)
		{   
			ControlStruct cstruct = GetStruct((Control)sender);

			// Only a plain left click on an unselected control replaces the selection here; after
			// a right press, or with the Control flag set, the selection from MouseDown stands.
			if((right_menu_open == false) && !selectedControls.Contains(cstruct) && (ctrl_key_pressed == false))
					DrawSelection(cstruct);
	
			ArrayList group_controls = GetGroupControls();

			foreach(ControlStruct cstruct2 in selectedControls)
			{
				SelectionAlign(cstruct2);
				foreach(ControlStruct group in group_controls)
				{
					// A group box is never tested against itself, so a selected group cannot be
					// placed inside itself.
					if(group.Equals(cstruct2) == false)
					{
						//if group contains control, add to group
						if(isOverlapping(cstruct2.prop, group.prop))
						{
							if(cstruct2.prop.isGrouped() == false)
								AddToGroup(group, cstruct2, false);
						}
						else
						{
							//if the group contains the control, but this group is not the containing group, remove from group
							if(cstruct2.prop.isGrouped() == true && group.Equals(cstruct2.prop.GetGroup()))
							{
								RemoveFromGroup(group, cstruct2);
							}
						}
					}
				}
			}
			// SetAfter runs only when WaitForAfter reports a pending step.
			if(traveler.WaitForAfter())
				traveler.SetAfter();
			SetResizingVarsTo(false);
			do_move = false;
			propGrid.SelectedObject = cstruct.prop;
		}

		/// <summary>
		/// Hooked to both Resize and Move, so the property object refreshes after any change of
		/// size or position.
		/// </summary>
		private void Resize(object sender, EventArgs e)
		{
			ControlType ctrlprop = GetProp((Control)sender);
			ctrlprop.Refresh();
		}

		/// <summary>
		/// Deletes from the context menu and marks the menu closed, so the next MouseUp may change
		/// the selection again.
		/// </summary>
		private void menuDelete_Click(object sender, System.EventArgs e)
		{
			PreClearControls();
			right_menu_open = false;
		}

		/// <summary>
		/// Shows the first selected control's properties; after a right press on an unselected
		/// control that is the clicked one.
		/// </summary>
		private void menuProperties_Click(object sender, System.EventArgs e)
		{
			if (selectedControls.Count > 0)
			{
				ControlStruct cstruct = (ControlStruct)selectedControls[0];
				propGrid.SelectedObject = cstruct.prop;
			}
			right_menu_open = false;
		}

		/// <summary>
		/// Finishes a control built by a Make method: the host places it on the form, then its
		/// struct is taken out of controls, given a hidden selection box on the form and appended
		/// again, so it ends last in the list. Everything from SetBefore onward is one undo entry,
		/// and AddCtrl hears of it when assigned.
		/// </summary>
		private void MyAddControlToGUI(guiForm guiform, Control ctrl)
		{
			this.AddControlToGUI(guiform, ctrl);
			ControlStruct cstruct = GetStruct(ctrl);
			controls.Remove(cstruct);
			traveler.SetBefore();
			cstruct.selection = new BoxSelection();
			cstruct.selection.Visible = false;
			cstruct.selection.TabIndex = 0;
			guiform.Controls.Add(cstruct.selection);
			controls.Add(cstruct);
			if (AddCtrl != null)
				this.AddCtrl(cstruct);
			traveler.SetAfter();
		}

		/// <summary>
		/// Builds controls by kind name, ignoring case. With isSelection false the control is built
		/// at once at the default location and registered; with it true nothing is built yet and
		/// the matching draw method goes to guiform.MakeCallback, which later receives the drawn
		/// rectangle. "selection" installs the multi-select rectangle instead. Unknown kinds change
		/// nothing.
		/// </summary>
		public Control MakeControl(string controlType, bool isSelection)
		{
			// A placeholder whose text is compared at the end: only when a case replaced ctrl with
			// a real control is it registered, so callback installs and unknown kinds return the
			// placeholder unregistered.
			string fake_text_holder = "12344321!DasR#R@#SCACOLASS)#QQD CSACAS>:DA:S";
			Control ctrl = new Control(fake_text_holder);

			switch(controlType.ToLower())
			{
				case "selection":
					if (isSelection)
						guiform.MakeCallback = this.DrawMultiSelection;
					break;
				case "button":
					if(!isSelection)
						ctrl = MakeButton(guiform);
					else
						guiform.MakeCallback = this.MakeButton;
					break;
				case "label":
					if (!isSelection)
						ctrl = MakeLabel(guiform);
					else
						guiform.MakeCallback = this.MakeLabel;
					break;
				case "textbox":
					if (!isSelection)
						ctrl = MakeTextBox(guiform);
					else
						guiform.MakeCallback = this.MakeTextBox;
					break;
				case "checkbox":
					if (!isSelection)
						ctrl = MakeCheckBox(guiform);
					else
						guiform.MakeCallback = this.MakeCheckBox;
					break;
				case "radiobutton":
					if (!isSelection)
						ctrl = MakeRadioButton(guiform);
					else
						guiform.MakeCallback = this.MakeRadioButton;
					break;
				case "listbox":
					if (!isSelection)
						ctrl = this.MakeListBox(guiform);
					else
						guiform.MakeCallback = this.MakeListBox;
					break;
				case "combobox":
					if (!isSelection)
						ctrl = MakeComboBox(guiform);
					else
						guiform.MakeCallback = this.MakeComboBox;
					break;
				case "progressbar":
					if (!isSelection)
						ctrl = MakeProgressBar(guiform);
					else
						guiform.MakeCallback = this.MakeProgressBar;
					break;
				case "picturebox":
					if (!isSelection)
						ctrl = MakePictureBox(guiform);
					else
						guiform.MakeCallback = this.MakePictureBox;
					break;
				case "trackbar":
					if (!isSelection)
						ctrl = MakeTrackBar(guiform);
					else
						guiform.MakeCallback = this.MakeTrackBar;
					break;
				case "calendar":
					if (!isSelection)
						ctrl = MakeMonthCalendar(guiform);
					else
						guiform.MakeCallback = this.MakeMonthCalendar;
					break;
				case "treeview":
					if (!isSelection)
						ctrl = MakeTreeView(guiform);
					else
						guiform.MakeCallback = this.MakeTreeView;
					break;
				case "listview":
					if (!isSelection)
						ctrl = MakeListView(guiform);
					else
						guiform.MakeCallback = this.MakeListView;
					break;
				case "groupbox":
					if (!isSelection)
						ctrl = MakeGroupBox(guiform);
					else
						guiform.MakeCallback = this.MakeGroupBox;
					break;
				// Dialog kinds use spaced names here, the same strings their structs store as
				// type.
				case "open dialog":
					if (!isSelection)
						ctrl = MakeDialogOpen(guiform);
					else
						guiform.MakeCallback = this.MakeDialogOpen;
					break;
				case "save dialog":
					if (!isSelection)
						ctrl = MakeDialogSave(guiform);
					else
						guiform.MakeCallback = this.MakeDialogSave;
					break;
				case "color dialog":
					if (!isSelection)
						ctrl = MakeDialogColor(guiform);
					else
						guiform.MakeCallback = this.MakeDialogColor;
					break;
				case "folder browser dialog":
					if (!isSelection)
						ctrl = MakeDialogFolderBrowser(guiform);
					else
						guiform.MakeCallback = this.MakeDialogFolderBrowser;
					break;
				case "font dialog":
					if (!isSelection)
						ctrl = MakeDialogFont(guiform);
					else
						guiform.MakeCallback = this.MakeDialogFont;
					break;
				default:
					break;
			}
			if (ctrl.Text != fake_text_holder)
				this.MyAddControlToGUI(guiform, ctrl);
			return ctrl;
		}

		/// <summary>
		/// Builds a control immediately and then moves it to pos, overriding the default location.
		/// </summary>
		public Control MakeControl(string controlType, Point pos)
		{
			Control ctrl = MakeControl(controlType, false);
			ctrl.Location = pos;
			return ctrl;
		}

		/// <summary>
		/// Wires every designer handler onto a new control; Move shares the Resize handler. The
		/// MarkMousePosition handler wraps the delegate held in that field right now, so assigning
		/// the field later does not reach controls already built.
		/// </summary>
		private void AddEvents(Control ctrl)
		{
			ctrl.MouseMove += new MouseEventHandler(this.MouseMove);
			ctrl.MouseMove += new MouseEventHandler(this.MarkMousePosition);
			ctrl.MouseDown += new MouseEventHandler(this.MouseDown);
			ctrl.MouseUp += new MouseEventHandler(this.MouseUp);
			ctrl.MouseLeave += new EventHandler(this.MouseLeave);
			ctrl.Resize += new EventHandler(this.Resize);
			ctrl.Move += new EventHandler(this.Resize);
			ctrl.Leave += new EventHandler(this.Leave);
			ctrl.KeyDown += new KeyEventHandler(this.KeyDown);
			ctrl.KeyUp += new KeyEventHandler(this.KeyUp);
			ctrl.ForeColor = Color.Black;
		}

		/// <summary>
		/// Fits a new control to the drawn rectangle whichever way the drag went: each case takes
		/// the smaller X and Y as the corner and the differences as the size. Dragging from (100,
		/// 80) to (40, 20) gives location (40, 20) and size 60 by 60. If either axis is equal no
		/// case applies and the default geometry stays. The offsets are subtracted so the visible
		/// control lands on the rectangle.
		/// </summary>
		private Control SelectMake(Control ctrl, Point start_point, Point end_point)
		{

			ControlType ctype = GetProp(ctrl);
			Point local_loc = ctype.Location;
			Size local_size = new Size(ctype.Width, ctype.Height);

			if (end_point.X < start_point.X && start_point.Y > end_point.Y)
			{
				local_loc = end_point;
				local_size = new Size(start_point.X - end_point.X, start_point.Y - end_point.Y);
			}
			else if (end_point.Y < start_point.Y && end_point.X > start_point.X)
			{
				local_loc = new Point( start_point.X, end_point.Y);
				local_size = new Size(end_point.X - start_point.X, start_point.Y - end_point.Y);
			}
			else if (end_point.X > start_point.X && end_point.Y > start_point.Y)
			{
				local_loc = start_point;
				local_size = new Size(end_point.X - start_point.X, end_point.Y - start_point.Y);
			}
			else if (end_point.X < start_point.X && end_point.Y > start_point.Y)
			{
				local_loc = new Point( end_point.X, start_point.Y);
				local_size = new Size(start_point.X - end_point.X, end_point.Y - start_point.Y);
			}

			ctype.Width = local_size.Width;
			ctype.Height = local_size.Height;
			ctype.Location = new Point(local_loc.X - ctype.CTRL_OFFSET_X, local_loc.Y - ctype.CTRL_OFFSET_Y);
			return ctrl;
		}
		
		/// <summary>
		/// Draw form: build, fit, then register, in that order, because SelectMake finds the
		/// control through the struct the builder has just added to controls.
		/// </summary>
		private void MakeButton(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_Button button = MakeButton(frm);
			SelectMake(button, start_point, end_point);
			MyAddControlToGUI(frm, button);
		}

		/// <summary>
		/// Builds a button at the default location with the shared context menu, a counted name
		/// such as button1, all designer handlers and a ButtonType wrapper, appends its struct to
		/// controls and calls MarkChange. Nothing here places it on the form; MyAddControlToGUI
		/// does that.
		/// </summary>
		private GUIE_Button MakeButton(guiForm frm)
		{
			GUIE_Button button = new GUIE_Button();
			button.Text = @"button";
			button.TabIndex = 100;
			button.ContextMenuStrip = this.rightMenuControl;
			control_counter["button"] = (int)control_counter["button"] + 1;
			button.Name = "button" + ((int)control_counter["button"]).ToString();
			button.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(button);

			ButtonType btype = new ButtonType(button);
			ControlStruct btn_struct = new ControlStruct();
			btn_struct.ctrl = button;
			btn_struct.prop = btype;
			btn_struct.type = "button";
			controls.Add(btn_struct);
			MarkChange();
			return button;
		}

		/// <summary>
		/// Each draw overload below follows the same build, fit, register order as the button one.
		/// </summary>
		private void MakeLabel(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_Label label = MakeLabel(frm);
			SelectMake(label, start_point, end_point);
			MyAddControlToGUI(frm, label);
		}

		/// <summary>
		/// Same pattern as MakeButton, with the "label" counter and a LabelType wrapper.
		/// </summary>
		private GUIE_Label MakeLabel(guiForm frm)
		{
			GUIE_Label label = new GUIE_Label();
			label.Text = @"label";
			label.TabIndex = 100;
			label.ContextMenuStrip = this.rightMenuControl;
			control_counter["label"] = (int)control_counter["label"] + 1;
			label.Name = "label" + ((int)control_counter["label"]).ToString();
			label.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(label);

			LabelType ltype = new LabelType(label);
			ControlStruct lbl_struct = new ControlStruct();
			lbl_struct.ctrl = label;
			lbl_struct.prop = ltype;
			lbl_struct.type = "label";
			controls.Add(lbl_struct);
			MarkChange();
			return label;
		}

		private void MakeTextBox(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_TextBox textbox = MakeTextBox(frm);
			SelectMake(textbox, start_point, end_point);
			MyAddControlToGUI(frm, textbox);
		}

		/// <summary>
		/// Same pattern as MakeButton, with the "textbox" counter and a TextBoxType wrapper.
		/// </summary>
		private GUIE_TextBox MakeTextBox(guiForm frm)
		{
			GUIE_TextBox textbox = new GUIE_TextBox();
			textbox.Text = @"textbox";
			textbox.TabIndex = 100;
			textbox.ContextMenuStrip = this.rightMenuControl;
			control_counter["textbox"] = (int)control_counter["textbox"] + 1;
			textbox.Name = "textbox" + ((int)control_counter["textbox"]).ToString();
			textbox.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(textbox);

			TextBoxType ttype = new TextBoxType(textbox);
			ControlStruct tbx_struct = new ControlStruct();
			tbx_struct.ctrl = textbox;
			tbx_struct.prop = ttype;
			tbx_struct.type = "textbox";
			controls.Add(tbx_struct);
			MarkChange();
			return textbox;
		}

		private void MakeCheckBox(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_CheckBox checkbox = MakeCheckBox(frm);
			SelectMake(checkbox, start_point, end_point);
			MyAddControlToGUI(frm, checkbox);
		}

		/// <summary>
		/// Same pattern as MakeButton, with the "checkbox" counter and a CheckBoxType wrapper.
		/// </summary>
		private GUIE_CheckBox MakeCheckBox(guiForm frm)
		{
			GUIE_CheckBox checkbox = new GUIE_CheckBox();
			checkbox.Text = @"checkbox";
			checkbox.TabIndex = 100;
			checkbox.ContextMenuStrip = this.rightMenuControl;
			control_counter["checkbox"] = (int)control_counter["checkbox"] + 1;
			checkbox.Name = "checkbox" + ((int)control_counter["checkbox"]).ToString();
			checkbox.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(checkbox);

			CheckBoxType ctype = new CheckBoxType(checkbox);
			ControlStruct chk_struct = new ControlStruct();
			chk_struct.ctrl = checkbox;
			chk_struct.prop = ctype;
			chk_struct.type = "checkbox";
			controls.Add(chk_struct);
			MarkChange();
			return checkbox;
		}

		private void MakeRadioButton(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_RadioButton radiobutton = MakeRadioButton(frm);
			SelectMake(radiobutton, start_point, end_point);
			MyAddControlToGUI(frm, radiobutton);
		}

		/// <summary>
		/// Same pattern as MakeButton, with the "radiobutton" counter and a RadioButtonType
		/// wrapper.
		/// </summary>
		private GUIE_RadioButton MakeRadioButton(guiForm frm)
		{
			GUIE_RadioButton radiobutton = new GUIE_RadioButton();
			radiobutton.Text = @"radiobutton";
			radiobutton.TabIndex = 100;
			radiobutton.ContextMenuStrip = this.rightMenuControl;
			control_counter["radiobutton"] = (int)control_counter["radiobutton"] + 1;
			radiobutton.Name = "radiobutton" + ((int)control_counter["radiobutton"]).ToString();
			radiobutton.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(radiobutton);

			RadioButtonType rbtype = new RadioButtonType(radiobutton);
			ControlStruct rbtn_struct = new ControlStruct();
			rbtn_struct.ctrl = radiobutton;
			rbtn_struct.prop = rbtype;
			rbtn_struct.type = "radiobutton";
			controls.Add(rbtn_struct);
			MarkChange();
			return radiobutton;
		}

		private void MakeListBox(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_ListBox listbox = MakeListBox(frm);
			SelectMake(listbox, start_point, end_point);
			MyAddControlToGUI(frm, listbox);
		}

		private GUIE_ListBox MakeListBox(guiForm frm)
		{
			GUIE_ListBox listbox = new GUIE_ListBox();
			listbox.Text = @"listbox";
			listbox.TabIndex = 100;
			listbox.ContextMenuStrip = this.rightMenuControl;
			// IntegralHeight is turned off so the list box keeps exactly the height drawn or
			// resized, instead of snapping to whole rows.
			listbox.IntegralHeight = false;
			control_counter["listbox"] = (int)control_counter["listbox"] + 1;
			listbox.Name = "listbox" + ((int)control_counter["listbox"]).ToString();
			listbox.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(listbox);

			ListBoxType lstype = new ListBoxType(listbox);
			ControlStruct lst_struct = new ControlStruct();
			lst_struct.ctrl = listbox;
			lst_struct.prop = lstype;
			lst_struct.type = "listbox";
			controls.Add(lst_struct);
			MarkChange();
			return listbox;
		}

		private void MakeComboBox(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_ComboBox combobox = this.MakeComboBox(frm);
			SelectMake(combobox, start_point, end_point);
			MyAddControlToGUI(frm, combobox);
		}

		private GUIE_ComboBox MakeComboBox(guiForm frm)
		{
			GUIE_ComboBox combobox = new GUIE_ComboBox();
			combobox.Text = @"combobox";
			combobox.TabIndex = 100;
			combobox.ContextMenuStrip = this.rightMenuControl;
			// As with the list box, the drop-down list keeps its set height rather than snapping
			// to whole items.
			combobox.IntegralHeight = false;
			control_counter["combobox"] = (int)control_counter["combobox"] + 1;
			combobox.Name = "combobox" + ((int)control_counter["combobox"]).ToString();
			combobox.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(combobox);

			ComboBoxType cbtype = new ComboBoxType(combobox);
			ControlStruct cb_struct = new ControlStruct();
			cb_struct.ctrl = combobox;
			cb_struct.prop = cbtype;
			cb_struct.type = "combobox";
			controls.Add(cb_struct);
			MarkChange();
			return combobox;
		}

		private void MakeListView(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_ListView listview = this.MakeListView(frm);
			SelectMake(listview, start_point, end_point);
			MyAddControlToGUI(frm, listview);
		}

		/// <summary>
		/// No Text is set for list and tree views, unlike the other kinds.
		/// </summary>
		private GUIE_ListView MakeListView(guiForm frm)
		{
			GUIE_ListView listview = new GUIE_ListView();
			listview.TabIndex = 100;
			listview.ContextMenuStrip = this.rightMenuControl;
			control_counter["listview"] = (int)control_counter["listview"] + 1;
			listview.Name = "listview" + ((int)control_counter["listview"]).ToString();
			listview.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(listview);

			ListViewType lvtype = new ListViewType(listview);
			ControlStruct lv_struct = new ControlStruct();
			lv_struct.ctrl = listview;
			lv_struct.prop = lvtype;
			lv_struct.type = "listview";
			controls.Add(lv_struct);
			MarkChange();
			return listview;
		}

		private void MakeTreeView(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_TreeView treeview = MakeTreeView(frm);
			SelectMake(treeview, start_point, end_point);
			MyAddControlToGUI(frm, treeview);
		}

		private GUIE_TreeView MakeTreeView(guiForm frm)
		{
			GUIE_TreeView treeview = new GUIE_TreeView();
			treeview.TabIndex = 100;
			treeview.ContextMenuStrip = this.rightMenuControl;
			control_counter["treeview"] = (int)control_counter["treeview"] + 1;
			treeview.Name = "treeview" + ((int)control_counter["treeview"]).ToString();
			treeview.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(treeview);

			TreeViewType tvtype = new TreeViewType(treeview);
			ControlStruct tv_struct = new ControlStruct();
			tv_struct.ctrl = treeview;
			tv_struct.prop = tvtype;
			tv_struct.type = "treeview";
			controls.Add(tv_struct);
			MarkChange();
			return treeview;
		}

		private void MakeProgressBar(guiForm frm, Point start_point, Point end_point)
		{
			ProgressBar pgbar = MakeProgressBar(frm);
			SelectMake(pgbar, start_point, end_point);
			MyAddControlToGUI(frm, pgbar);
		}

		/// <summary>
		/// Progress and track bars use the plain WinForms controls rather than GUIE_ types, with
		/// the same registration steps.
		/// </summary>
		private ProgressBar MakeProgressBar(guiForm frm)
		{
			ProgressBar pgbar = new ProgressBar();
			pgbar.Text = @"progressbar";
			pgbar.TabIndex = 100;
			pgbar.ContextMenuStrip = this.rightMenuControl;
			control_counter["progressbar"] = (int)control_counter["progressbar"] + 1;
			pgbar.Name = "progressbar" + ((int)control_counter["progressbar"]).ToString();
			pgbar.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(pgbar);

			ProgressBarType pgtype = new ProgressBarType(pgbar);
			ControlStruct pg_struct = new ControlStruct();
			pg_struct.ctrl = pgbar;
			pg_struct.prop = pgtype;
			pg_struct.type = "progressbar";
			controls.Add(pg_struct);
			MarkChange();
			return pgbar;
		}

		private void MakePictureBox(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_PictureBox picbox = MakePictureBox(frm);
			SelectMake(picbox, start_point, end_point);
			MyAddControlToGUI(frm, picbox);
		}

		private GUIE_PictureBox MakePictureBox(guiForm frm)
		{
			GUIE_PictureBox picbox = new GUIE_PictureBox();
			picbox.Text = @"picturebox";
			picbox.TabIndex = 100;
			picbox.ContextMenuStrip = this.rightMenuControl;
			control_counter["picturebox"] = (int)control_counter["picturebox"] + 1;
			picbox.Name = "picturebox" + ((int)control_counter["picturebox"]).ToString();
			picbox.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(picbox);

			PictureBoxType pbtype = new PictureBoxType(picbox);
			ControlStruct pic_struct = new ControlStruct();
			pic_struct.ctrl = picbox;
			pic_struct.prop = pbtype;
			pic_struct.type = "picturebox";
			controls.Add(pic_struct);
			MarkChange();
			return picbox;
		}

		private void MakeTrackBar(guiForm frm, Point start_point, Point end_point)
		{
			TrackBar trkbar = MakeTrackBar(frm);
			SelectMake(trkbar, start_point, end_point);
			MyAddControlToGUI(frm, trkbar);
		}

		private TrackBar MakeTrackBar(guiForm frm)
		{
			TrackBar trkbar = new TrackBar();
			trkbar.Text = @"trackbar";
			trkbar.TabIndex = 100;
			trkbar.ContextMenuStrip = this.rightMenuControl;
			control_counter["trackbar"] = (int)control_counter["trackbar"] + 1;
			trkbar.Name = "trackbar" + ((int)control_counter["trackbar"]).ToString();
			trkbar.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(trkbar);

			TrackBarType trtype = new TrackBarType(trkbar);
			ControlStruct tr_struct = new ControlStruct();
			tr_struct.ctrl = trkbar;
			tr_struct.prop = trtype;
			tr_struct.type = "trackbar";
			controls.Add(tr_struct);
			MarkChange();
			return trkbar;
		}

		private void MakeMonthCalendar(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_MonthCalendar calendar = MakeMonthCalendar(frm);
			SelectMake(calendar, start_point, end_point);
			MyAddControlToGUI(frm, calendar);
		}

		/// <summary>
		/// The kind key "calendar" matches both the counter and the case name in MakeControl.
		/// </summary>
		private GUIE_MonthCalendar MakeMonthCalendar(guiForm frm)
		{
			GUIE_MonthCalendar calendar = new GUIE_MonthCalendar();
			calendar.Text = @"calendar";
			calendar.TabIndex = 100;
			calendar.ContextMenuStrip = this.rightMenuControl;
			control_counter["calendar"] = (int)control_counter["calendar"] + 1;
			calendar.Name = "calendar" + ((int)control_counter["calendar"]).ToString();
			calendar.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(calendar);

			MonthCalendarType mctype = new MonthCalendarType(calendar);
			ControlStruct mc_struct = new ControlStruct();
			mc_struct.ctrl = calendar;
			mc_struct.prop = mctype;
			mc_struct.type = "calendar";
			controls.Add(mc_struct);
			MarkChange();
			return calendar;
		}

		private void MakeGroupBox(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_GroupBox group = MakeGroupBox(frm);
			SelectMake(group, start_point, end_point);
			MyAddControlToGUI(frm, group);
		}

		/// <summary>
		/// Besides the usual registration, a group box gets its own eight handle boxes, copying
		/// image and size from the form's set, hidden and added as its children; DrawSqr uses them
		/// for controls inside this group so their handles draw in the group's coordinates.
		/// </summary>
		private GUIE_GroupBox MakeGroupBox(guiForm frm)
		{
			GUIE_GroupBox group = new GUIE_GroupBox();
			group.Text = @"groupbox";
			group.TabIndex = 100;
			group.ContextMenuStrip = this.rightMenuControl;
			control_counter["groupbox"] = (int)control_counter["groupbox"] + 1;
			group.Name = "groupbox" + ((int)control_counter["groupbox"]).ToString();
			group.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(group);

			GroupBoxType gtype = new GroupBoxType(group);
			ControlStruct gc_struct = new ControlStruct();
			gc_struct.ctrl = group;
			gc_struct.prop = gtype;
			gc_struct.type = "groupbox";

			PictureBox[] groupSqr = new PictureBox[8];
			int count = 0;
			foreach (PictureBox pb in pbSqr)
			{
				PictureBox newPB = new PictureBox();
				newPB.Image = pb.Image;
				newPB.Size = pb.Size;
				newPB.Visible = false;
				groupSqr[count] = newPB;
				count++;
				gc_struct.ctrl.Controls.Add(newPB);
			}

			gtype.SetSqr(groupSqr);
			controls.Add(gc_struct);
			MarkChange();
			return group;
		}

		private void MakeDialogOpen(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_DialogOpen od = MakeDialogOpen(frm);
			SelectMake(od, start_point, end_point);
			MyAddControlToGUI(frm, od);
		}

		/// <summary>
		/// Dialog kinds count under keys like "dialogopen" but store spaced type strings like "open
		/// dialog", matching the MakeControl case names rather than the counter keys.
		/// </summary>
		private GUIE_DialogOpen MakeDialogOpen(guiForm frm)
		{
			GUIE_DialogOpen od_ctrl = new GUIE_DialogOpen();
			od_ctrl.Text = @"dialogopen";
			od_ctrl.TabIndex = 100;
			od_ctrl.ContextMenuStrip = this.rightMenuControl;
			control_counter["dialogopen"] = (int)control_counter["dialogopen"] + 1;
			od_ctrl.Name = "dialogopen" + ((int)control_counter["dialogopen"]).ToString();
			od_ctrl.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(od_ctrl);

			DialogOpenType odtype = new DialogOpenType(od_ctrl);
			ControlStruct od_struct = new ControlStruct();
			od_struct.ctrl = od_ctrl;
			od_struct.prop = odtype;
			od_struct.type = "open dialog";
			controls.Add(od_struct);
			MarkChange();
			return od_ctrl;
		}

		private void MakeDialogSave(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_DialogSave ds = MakeDialogSave(frm);
			SelectMake(ds, start_point, end_point);
			MyAddControlToGUI(frm, ds);
		}

		/// <summary>
		/// Same as the open dialog builder, with the "dialogsave" counter and the "save dialog"
		/// type.
		/// </summary>
		private GUIE_DialogSave MakeDialogSave(guiForm frm)
		{
			GUIE_DialogSave ds_ctrl = new GUIE_DialogSave();
			ds_ctrl.Text = @"dialogsave";
			ds_ctrl.TabIndex = 100;
			ds_ctrl.ContextMenuStrip = this.rightMenuControl;
			control_counter["dialogsave"] = (int)control_counter["dialogsave"] + 1;
			ds_ctrl.Name = "dialogsave" + ((int)control_counter["dialogsave"]).ToString();
			ds_ctrl.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(ds_ctrl);

			DialogSaveType dstype = new DialogSaveType(ds_ctrl);
			ControlStruct ds_struct = new ControlStruct();
			ds_struct.ctrl = ds_ctrl;
			ds_struct.prop = dstype;
			ds_struct.type = "save dialog";
			controls.Add(ds_struct);
			MarkChange();
			return ds_ctrl;
		}

		private void MakeDialogColor(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_DialogColor od = MakeDialogColor(frm);
			SelectMake(od, start_point, end_point);
			MyAddControlToGUI(frm, od);
		}

		/// <summary>
		/// Same as the open dialog builder, with the "dialogcolor" counter and the "color dialog"
		/// type.
		/// </summary>
		private GUIE_DialogColor MakeDialogColor(guiForm frm)
		{
			GUIE_DialogColor dc_ctrl = new GUIE_DialogColor();
			dc_ctrl.Text = @"dialogcolor";
			dc_ctrl.TabIndex = 100;
			dc_ctrl.ContextMenuStrip = this.rightMenuControl;
			control_counter["dialogcolor"] = (int)control_counter["dialogcolor"] + 1;
			dc_ctrl.Name = "dialogcolor" + ((int)control_counter["dialogcolor"]).ToString();
			dc_ctrl.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(dc_ctrl);

			DialogColorType dctype = new DialogColorType(dc_ctrl);
			ControlStruct dc_struct = new ControlStruct();
			dc_struct.ctrl = dc_ctrl;
			dc_struct.prop = dctype;
			dc_struct.type = "color dialog";
			controls.Add(dc_struct);
			MarkChange();
			return dc_ctrl;
		}

		private void MakeDialogFolderBrowser(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_DialogFolderBrowser od = MakeDialogFolderBrowser(frm);
			SelectMake(od, start_point, end_point);
			MyAddControlToGUI(frm, od);
		}

		/// <summary>
		/// Same as the open dialog builder, with the "dialogfolderbrowser" counter and the "folder
		/// browser dialog" type.
		/// </summary>
		private GUIE_DialogFolderBrowser MakeDialogFolderBrowser(guiForm frm)
		{
			GUIE_DialogFolderBrowser fb_ctrl = new GUIE_DialogFolderBrowser();
			fb_ctrl.Text = @"dialogfolderbrowser";
			fb_ctrl.TabIndex = 100;
			fb_ctrl.ContextMenuStrip = this.rightMenuControl;
			control_counter["dialogfolderbrowser"] = (int)control_counter["dialogfolderbrowser"] + 1;
			fb_ctrl.Name = "dialogfolderbrowser" + ((int)control_counter["dialogfolderbrowser"]).ToString();
			fb_ctrl.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(fb_ctrl);

			DialogFolderBrowserType fbtype = new DialogFolderBrowserType(fb_ctrl);
			ControlStruct fb_struct = new ControlStruct();
			fb_struct.ctrl = fb_ctrl;
			fb_struct.prop = fbtype;
			fb_struct.type = "folder browser dialog";
			controls.Add(fb_struct);
			MarkChange();
			return fb_ctrl;
		}

		private void MakeDialogFont(guiForm frm, Point start_point, Point end_point)
		{
			GUIE_DialogFont font = MakeDialogFont(frm);
			SelectMake(font, start_point, end_point);
			MyAddControlToGUI(frm, font);
		}

		/// <summary>
		/// Same as the open dialog builder, with the "dialogfont" counter and the "font dialog"
		/// type.
		/// </summary>
		private GUIE_DialogFont MakeDialogFont(guiForm frm)
		{
			GUIE_DialogFont df_ctrl = new GUIE_DialogFont();
			df_ctrl.Text = @"dialogfont";
			df_ctrl.TabIndex = 100;
			df_ctrl.ContextMenuStrip = this.rightMenuControl;
			control_counter["dialogfont"] = (int)control_counter["dialogfont"] + 1;
			df_ctrl.Name = "dialogfont" + ((int)control_counter["dialogfont"]).ToString();
			df_ctrl.Location = Settings.CONTROL_DEFAULT_LOC;
			AddEvents(df_ctrl);

			DialogFontType dftype = new DialogFontType(df_ctrl);
			ControlStruct df_struct = new ControlStruct();
			df_struct.ctrl = df_ctrl;
			df_struct.prop = dftype;
			df_struct.type = "font dialog";
			controls.Add(df_struct);
			MarkChange();
			return df_ctrl;
		}
	}
}
