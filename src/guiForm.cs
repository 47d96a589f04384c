using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace guie {
	/// <summary>
	/// The design surface: a control drawn as a window, with a border and a caption bar, so that
	/// the area where control locations are measured starts at (CTRL_OFFSET_X, CTRL_OFFSET_Y).
	/// A left-button drag on it shows the dragged rectangle and then hands both corners, in
	/// client coordinates, to MakeCallback.
	/// </summary>
	public class guiForm : Control {
		
		public delegate void DMakeCallback(guiForm guiform, Point start, Point end);
		public DMakeCallback MakeCallback;
		
		public bool _ShowInTaskbar = true;
		public FormBorderStyle _Border = FormBorderStyle.Sizable;
		public bool _StayOnTop = false;
		public Image _Icon = null;
		public bool MinimizeBox = true;
		public bool MaximizeBox = true;
		
		private string caption = "";
		private bool dragging = false;
		private Point drag_start;
		private Point drag_end;
		
		public guiForm() {
			this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
		}
		
		public string Caption {
			get {
				return caption;
			} set {
				caption = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// True when (x, y) lies within 20 pixels of (cur_x, cur_y) on both axes.
		/// </summary>
		public bool guiform_checkzone(int x, int y, int cur_x, int cur_y) {
			return Math.Abs(x - cur_x) < 20 && Math.Abs(y - cur_y) < 20;
		}
		
		protected override bool IsInputKey(Keys key) {
			switch (key) {
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					return true;
				default:
					return base.IsInputKey(key);
			}
		}
		
		protected override void OnMouseDown(MouseEventArgs e) {
			// A press in the resize zone that WindowManager handles starts no rectangle.
			if (e.Button == MouseButtons.Left && !guiform_checkzone(e.X, e.Y, Width + 8, Height + 15)) {
				dragging = true;
				drag_start = e.Location;
				drag_end = e.Location;
			}
			base.OnMouseDown(e);
		}
		
		protected override void OnMouseMove(MouseEventArgs e) {
			if (dragging) {
				drag_end = e.Location;
				Invalidate();
			}
			base.OnMouseMove(e);
		}
		
		protected override void OnMouseUp(MouseEventArgs e) {
			if (dragging) {
				dragging = false;
				Invalidate();
				if (MakeCallback != null)
					MakeCallback(this, drag_start, e.Location);
			}
			base.OnMouseUp(e);
		}
		
		protected override void OnPaint(PaintEventArgs e) {
			Graphics g = e.Graphics;
			int ox = Settings.CTRL_OFFSET_X;
			int oy = Settings.CTRL_OFFSET_Y;
			g.Clear(BackColor);
			Rectangle bar = new Rectangle(ox - 1, ox - 1, Width - 2 * ox + 2, oy - ox);
			g.FillRectangle(SystemBrushes.ActiveCaption, bar);
			TextRenderer.DrawText(g, caption, SystemFonts.CaptionFont, bar, SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Raised);
			if (dragging) {
				using (Pen pen = new Pen(Color.Black)) {
					pen.DashStyle = DashStyle.Dot;
					g.DrawRectangle(pen, Math.Min(drag_start.X, drag_end.X), Math.Min(drag_start.Y, drag_end.Y),
						Math.Abs(drag_end.X - drag_start.X), Math.Abs(drag_end.Y - drag_start.Y));
				}
			}
		}
	}
}
