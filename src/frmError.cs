/*
 * A fixed-size modal dialog that shows an exception's full ToString text, with its type, message
 * and stack trace, in a scrollable box under a bold headline. The static Show builds the dialog,
 * swaps the default "Error!" headline for the caller's text and blocks until OK or Enter closes
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace guie
{
	/// <summary>
	/// Reports an exception: a headline above the exception's text.
	/// </summary>
	public class frmError : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblText;
		private System.Windows.Forms.TextBox txtError;
		private System.Windows.Forms.Button btnOK;

		public frmError(Exception e)
		{
			this.lblText = new System.Windows.Forms.Label();
			this.txtError = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();

			// The bold font is derived from the form's own font, so the headline matches the
			// dialog's text size.
			this.lblText.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
			this.lblText.Location = new System.Drawing.Point(12, 12);
			this.lblText.Size = new System.Drawing.Size(376, 20);
			this.lblText.Text = "Error!";

			this.txtError.Location = new System.Drawing.Point(12, 38);
			this.txtError.Multiline = true;
			this.txtError.ReadOnly = true;
			this.txtError.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtError.Size = new System.Drawing.Size(376, 150);
			// e must not be null, because ToString is called on it.
			this.txtError.Text = e.ToString();

			// A DialogResult on the button closes the modal dialog with no Click handler, and
			// AcceptButton lets Enter do the same.
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(313, 198);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";

			this.AcceptButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(400, 233);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.txtError);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Error";
		}

		public void SetText(string text)
		{
			lblText.Text = text;
		}

		public static void Show(Exception e, string text)
		{
			frmError frmerror = new frmError(e);
			frmerror.SetText(text);
			// ShowDialog blocks the caller until the dialog is closed.
			frmerror.ShowDialog();
		}
	}
}
