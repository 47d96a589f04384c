/*
 * Draws a list view as a multiline text box without a caret. The items it stands for are kept in a
 * separate ListView in tmplv, and the column titles in a fixed 128-slot array.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;

namespace guie {
	public class GUIE_ListView : TextBox {
		
		ArrayList items = new ArrayList();
		
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "DestroyCaret")]
			static extern int DestroyCaret();
		
		public ListView tmplv = new ListView();
		public string[] Columns = new string[128];
		public bool Grid = true;
		
		public GUIE_ListView() {
			tmplv = new ListView();
			this.Multiline = true;
			this.Size = new Size(100,100);
			this.GotFocus += new EventHandler(GUIE_ListView_GotFocus);
		}
		
		protected override bool IsInputKey(Keys key)
		{
			switch(key)
			{
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					return true;
				default:
					return base.IsInputKey(key);
			}
			
		} 
		
		void GUIE_ListView_GotFocus(object sender, EventArgs e)
		{
			// Removes the blinking caret the text box would show on gaining focus.
			DestroyCaret();
		}
	}
}
