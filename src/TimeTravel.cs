using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace guie
{
	/// <summary>
	/// The undo history of one design. SetBefore and SetAfter record the design's state around a
	/// change and keep the pair as one step; Undo puts back what a step changed, Redo applies it
	/// again.
	/// </summary>
	public class TimeTravel
	{
		public delegate void DAddUndo(int count);
		public delegate void DAddRedo(int count);
		public DAddUndo AddUndo;
		public DAddRedo AddRedo;

		/// <summary>
		/// One control as a state saw it: its parent, its group and its writable properties.
		/// </summary>
		private class ControlState
		{
			public ControlStruct cstruct;
			public Control parent;
			public bool grouped;
			public ControlStruct group;
			public string groupname;
			public Point location;
			public Hashtable props = new Hashtable();
		}

		/// <summary>
		/// The whole design: its controls in list order and the form's properties.
		/// </summary>
		private class DesignState
		{
			public ArrayList controls = new ArrayList();
			public Hashtable formprops = new Hashtable();
		}

		private class Step
		{
			public DesignState before;
			public DesignState after;
		}

		private ArrayList controls;
		private guiFormType props;
		private guiForm guiform;
		private ArrayList undo = new ArrayList();
		private ArrayList redo = new ArrayList();
		private DesignState before;
		// How many SetBefore calls wait for their SetAfter; a pair inside an open pair folds into it.
		private int depth = 0;

		public TimeTravel(ArrayList controls, guiFormType props, guiForm guiform)
		{
			this.controls = controls;
			this.props = props;
			this.guiform = guiform;
		}

		public bool WaitForAfter()
		{
			return depth > 0;
		}

		public void SetBefore()
		{
			if (depth == 0)
				before = Record();
			depth++;
		}

		public void SetAfter()
		{
			if (depth == 0)
				return;
			depth--;
			if (depth > 0)
				return;
			Step step = new Step();
			step.before = before;
			step.after = Record();
			if (SameState(step.before, step.after))
				return;
			undo.Add(step);
			redo.Clear();
			Notify();
		}

		public void Undo()
		{
			Travel(undo, redo, true);
		}

		public void Redo()
		{
			Travel(redo, undo, false);
		}

		/// <summary>
		/// Moves the newest step of one history to the other, putting the design into that
		/// step's before-state when going back, else into its after-state.
		/// </summary>
		private void Travel(ArrayList from, ArrayList to, bool back)
		{
			if (from.Count == 0)
				return;
			Step step = (Step)from[from.Count - 1];
			from.RemoveAt(from.Count - 1);
			if (back)
				Apply(step.after, step.before);
			else
				Apply(step.before, step.after);
			to.Add(step);
			Notify();
		}

		private void Notify()
		{
			if (AddUndo != null)
				AddUndo(undo.Count);
			if (AddRedo != null)
				AddRedo(redo.Count);
		}

		private static PropertyInfo[] WritableProperties(object o)
		{
			ArrayList res = new ArrayList();
			foreach (PropertyInfo pi in o.GetType().GetProperties())
				if (pi.CanRead && pi.CanWrite && pi.GetIndexParameters().Length == 0)
					res.Add(pi);
			return (PropertyInfo[])res.ToArray(typeof(PropertyInfo));
		}

		/// <summary>
		/// A copy of a property value that later edits of the control do not change.
		/// </summary>
		private static object Copy(object val)
		{
			if (val is TreeNodeCollection)
			{
				ArrayList nodes = new ArrayList();
				foreach (TreeNode node in (TreeNodeCollection)val)
					nodes.Add(node.Clone());
				return nodes.ToArray(typeof(TreeNode));
			}
			if (val is ListView.ListViewItemCollection)
			{
				ArrayList items = new ArrayList();
				foreach (ListViewItem item in (ListView.ListViewItemCollection)val)
					items.Add(item.Clone());
				return items.ToArray(typeof(ListViewItem));
			}
			if (val is Array)
				return ((Array)val).Clone();
			return val;
		}

		/// <summary>
		/// Turns a recorded value back into what the property's setter takes.
		/// </summary>
		private static object Restore(object val)
		{
			if (val is TreeNode[])
			{
				TreeView tree = new TreeView();
				foreach (TreeNode node in (TreeNode[])val)
					tree.Nodes.Add((TreeNode)node.Clone());
				return tree.Nodes;
			}
			if (val is ListViewItem[])
			{
				ListView lv = new ListView();
				foreach (ListViewItem item in (ListViewItem[])val)
					lv.Items.Add((ListViewItem)item.Clone());
				return lv.Items;
			}
			if (val is Array)
				return ((Array)val).Clone();
			return val;
		}

		private static bool SameValue(object a, object b)
		{
			if (a == null || b == null)
				return a == b;
			if (a is TreeNode[] && b is TreeNode[])
			{
				TreeNode[] na = (TreeNode[])a;
				TreeNode[] nb = (TreeNode[])b;
				if (na.Length != nb.Length)
					return false;
				for (int i = 0; i < na.Length; i++)
					if (na[i].Text != nb[i].Text || !SameValue(Copy(na[i].Nodes), Copy(nb[i].Nodes)))
						return false;
				return true;
			}
			if (a is ListViewItem[] && b is ListViewItem[])
			{
				ListViewItem[] ia = (ListViewItem[])a;
				ListViewItem[] ib = (ListViewItem[])b;
				if (ia.Length != ib.Length)
					return false;
				for (int i = 0; i < ia.Length; i++)
				{
					if (ia[i].SubItems.Count != ib[i].SubItems.Count)
						return false;
					for (int j = 0; j < ia[i].SubItems.Count; j++)
						if (ia[i].SubItems[j].Text != ib[i].SubItems[j].Text)
							return false;
				}
				return true;
			}
			if (a is Array && b is Array)
			{
				Array aa = (Array)a;
				Array ab = (Array)b;
				if (aa.Length != ab.Length)
					return false;
				for (int i = 0; i < aa.Length; i++)
					if (!Equals(aa.GetValue(i), ab.GetValue(i)))
						return false;
				return true;
			}
			return a.Equals(b);
		}

		private static bool SameProps(Hashtable a, Hashtable b)
		{
			foreach (string key in a.Keys)
				if (!SameValue(a[key], b[key]))
					return false;
			return true;
		}

		private static Hashtable RecordProps(object o)
		{
			Hashtable res = new Hashtable();
			foreach (PropertyInfo pi in WritableProperties(o))
			{
				try
				{
					res[pi.Name] = Copy(pi.GetValue(o, null));
				}
				catch (Exception)
				{
				}
			}
			return res;
		}

		private DesignState Record()
		{
			DesignState state = new DesignState();
			foreach (ControlStruct cstruct in controls)
			{
				ControlState cs = new ControlState();
				cs.cstruct = cstruct;
				cs.parent = cstruct.ctrl.Parent;
				cs.grouped = cstruct.prop.isGrouped();
				cs.group = cstruct.prop.GetGroup();
				cs.groupname = cstruct.prop.GetGroupName();
				cs.location = cstruct.ctrl.Location;
				cs.props = RecordProps(cstruct.prop);
				state.controls.Add(cs);
			}
			state.formprops = RecordProps(props);
			return state;
		}

		private static ControlState Find(DesignState state, ControlStruct cstruct)
		{
			foreach (ControlState cs in state.controls)
				if (cs.cstruct == cstruct)
					return cs;
			return null;
		}

		private static bool SameControl(ControlState a, ControlState b)
		{
			return a.parent == b.parent && a.grouped == b.grouped && a.group == b.group &&
				a.groupname == b.groupname && a.location == b.location && SameProps(a.props, b.props);
		}

		private static bool SameState(DesignState a, DesignState b)
		{
			if (a.controls.Count != b.controls.Count || !SameProps(a.formprops, b.formprops))
				return false;
			for (int i = 0; i < a.controls.Count; i++)
			{
				ControlState ca = (ControlState)a.controls[i];
				ControlState cb = (ControlState)b.controls[i];
				if (ca.cstruct != cb.cstruct || !SameControl(ca, cb))
					return false;
			}
			return true;
		}

		private static void SetProps(object o, Hashtable from, Hashtable to)
		{
			foreach (PropertyInfo pi in WritableProperties(o))
			{
				if (!to.ContainsKey(pi.Name) || SameValue(from[pi.Name], to[pi.Name]))
					continue;
				try
				{
					pi.SetValue(o, Restore(to[pi.Name]), null);
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Puts the design from state "from" into state "to", touching only what differs between
		/// the two: controls only one of them holds are added or removed, and the others get back
		/// their parent, group and the properties that changed.
		/// </summary>
		private void Apply(DesignState from, DesignState to)
		{
			foreach (ControlState cs in from.controls)
			{
				if (Find(to, cs.cstruct) != null)
					continue;
				cs.cstruct.selection.Visible = false;
				if (cs.cstruct.ctrl.Parent != null)
				{
					cs.cstruct.ctrl.Parent.Controls.Remove(cs.cstruct.selection);
					cs.cstruct.ctrl.Parent.Controls.Remove(cs.cstruct.ctrl);
				}
				controls.Remove(cs.cstruct);
			}
			int index = 0;
			foreach (ControlState cs in to.controls)
			{
				ControlStruct cstruct = cs.cstruct;
				ControlState old = Find(from, cstruct);
				if (old == null || old.parent != cs.parent)
				{
					if (cstruct.ctrl.Parent != null)
					{
						cstruct.ctrl.Parent.Controls.Remove(cstruct.selection);
						cstruct.ctrl.Parent.Controls.Remove(cstruct.ctrl);
					}
					Control parent = cs.parent != null ? cs.parent : guiform;
					parent.Controls.Add(cstruct.ctrl);
					parent.Controls.Add(cstruct.selection);
				}
				cstruct.selection.Visible = false;
				cstruct.prop.SetGroupName(cs.groupname);
				if (cs.grouped)
					cstruct.prop.SetGroup(cs.group);
				else
					cstruct.prop.SetGrouped(false);
				if (old != null)
					SetProps(cstruct.prop, old.props, cs.props);
				cstruct.ctrl.Location = cs.location;
				if (!controls.Contains(cstruct))
					controls.Insert(Math.Min(index, controls.Count), cstruct);
				index++;
			}
			SetProps(props, from.formprops, to.formprops);
			guiform.Invalidate();
		}
	}
}
