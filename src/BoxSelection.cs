using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace guie {
	/// <summary>
	/// The frame that marks a selected control. ControlManager places it behind the control and
	/// CONTROL_SELECTION_SIZE larger, so only its hatched margin shows around the control.
	/// </summary>
	public class BoxSelection : Control {
		
		public BoxSelection() {
			this.SetStyle(ControlStyles.ResizeRedraw, true);
		}
		
		protected override void OnPaint(PaintEventArgs e) {
			using (HatchBrush brush = new HatchBrush(HatchStyle.Percent50, Color.Black, Color.White)) {
				e.Graphics.FillRectangle(brush, this.ClientRectangle);
			}
		}
	}
}
