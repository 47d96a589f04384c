/*
 * A resizable window that fills itself with one monospaced, read-only, multi-line text box.
 * ShowCode replaces its whole text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace guie
{
	/// <summary>
	/// Shows generated code, read-only.
	/// </summary>
	public class frmCode : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtCode;

		public frmCode()
		{
			this.txtCode = new System.Windows.Forms.TextBox();
			this.txtCode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtCode.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
			this.txtCode.Multiline = true;
			this.txtCode.ReadOnly = true;
			this.txtCode.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			// With word wrap off and both scroll bars, each generated line stays on one row and
			// its indentation stays readable.
			this.txtCode.WordWrap = false;

			this.ClientSize = new System.Drawing.Size(600, 450);
			this.Controls.Add(this.txtCode);
			this.Text = "Code";
		}

		/// <summary>
		/// Replaces the whole text and keeps nothing from earlier calls.
		/// </summary>
		public void ShowCode(string code)
		{
			txtCode.Text = code;
		}
	}
}
