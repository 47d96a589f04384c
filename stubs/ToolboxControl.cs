// Stand-in for the ToolboxControl library, a toolbox control that no package registry serves.
// ToolBox lists item captions, tells its owner which item was chosen, and starts a drag that
// carries a ToolBoxEventArgs for the dragged item, which WindowManager's drop handlers read.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ToolboxControl
{
	public class ToolBoxEventArgs : EventArgs
	{
		private string caption;

		public ToolBoxEventArgs(string caption)
		{
			this.caption = caption;
		}

		public string ItemCaption
		{
			get { return caption; }
		}
	}

	public class ToolBox : ListBox
	{
		public event EventHandler<ToolBoxEventArgs> ItemSelected;

		private int dragIndex = -1;
		private Point dragStart;

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (SelectedIndex >= 0 && ItemSelected != null)
				ItemSelected(this, new ToolBoxEventArgs((string)SelectedItem));
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			dragIndex = e.Button == MouseButtons.Left ? IndexFromPoint(e.Location) : -1;
			dragStart = e.Location;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (e.Button != MouseButtons.Left || dragIndex < 0)
				return;
			Size drag = SystemInformation.DragSize;
			if (Math.Abs(e.X - dragStart.X) < drag.Width && Math.Abs(e.Y - dragStart.Y) < drag.Height)
				return;
			int index = dragIndex;
			dragIndex = -1;
			DoDragDrop(new ToolBoxEventArgs((string)Items[index]), DragDropEffects.Copy);
			// The list may have followed the pointer during the drag; the dragged item stays chosen.
			SelectedIndex = index;
		}
	}
}
