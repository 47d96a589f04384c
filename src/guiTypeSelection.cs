/*
 * Offers one radio button per GuiTypeEnum value, stacked in a column, and lets a caller set or
 * read the chosen value. Each button's Tag holds its enum value, so reading a choice never parses
 * the label text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace guie
{
	/// <summary>
	/// One choice per target toolkit.
	/// </summary>
	public class guiTypeSelection : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.RadioButton[] choices;

		public guiTypeSelection()
		{
			Array types = Enum.GetValues(typeof(GuiTypeEnum));
			choices = new System.Windows.Forms.RadioButton[types.Length];
			for (int i = 0; i < types.Length; i++)
			{
				choices[i] = new System.Windows.Forms.RadioButton();
				// Buttons are 20 high and 23 apart, so the third one (i = 2) sits at y = 50.
				choices[i].Location = new System.Drawing.Point(4, 4 + 23 * i);
				choices[i].Size = new System.Drawing.Size(112, 20);
				choices[i].Text = types.GetValue(i).ToString();
				choices[i].Tag = types.GetValue(i);
				this.Controls.Add(choices[i]);
			}
			// Starts with the first enum value checked, so GetSelection has an answer before
			// SetSelection is ever called.
			choices[0].Checked = true;
		}

		public void SetSelection(GuiTypeEnum type)
		{
			foreach (System.Windows.Forms.RadioButton choice in choices)
				choice.Checked = (GuiTypeEnum)choice.Tag == type;
		}

		public GuiTypeEnum GetSelection()
		{
			foreach (System.Windows.Forms.RadioButton choice in choices)
				if (choice.Checked)
					return (GuiTypeEnum)choice.Tag;
			// Reached only when no button is checked; the saved setting is returned instead.
			return Settings.SELECTED_GUI_TYPE;
		}
	}
}
