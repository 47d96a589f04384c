/*
 * Ten Windows Forms controls, subclassed only to override IsInputKey. They add no state or
 * members, and they change nothing else about their base controls. All ten carry the same body, so
 * a change to the key rule has to be made in each class.
 */
using System;
using System.Windows.Forms;

namespace guie {
	// The controls drawn on the design surface. Each reports the arrow keys as input keys so they
	// reach the control, and ControlManager's keyboard moves, instead of moving focus.
	public class GUIE_Button : Button {
		/// <summary>
		/// Returning true makes the control receive KeyDown for that key instead of having the key
		/// treated as dialog navigation.
		/// </summary>
		protected override bool IsInputKey(Keys key)
		{
			// The key value includes modifiers, so Shift+Left or Ctrl+Up matches no case here and
			// the base class decides.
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
	}

	/// <summary>
	/// Same arrow-key rule as GUIE_Button.
	/// </summary>
	public class GUIE_Label : Label {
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
	}

	/// <summary>
	/// Same rule; in this editable control the arrows still reach its own text handling as well.
	/// </summary>
	public class GUIE_TextBox : TextBox {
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
	}

	public class GUIE_CheckBox : CheckBox {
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
	}

	public class GUIE_RadioButton : RadioButton {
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
	}

	/// <summary>
	/// Same arrow-key rule as GUIE_Button.
	/// </summary>
	public class GUIE_ListBox : ListBox {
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
	}

	public class GUIE_ComboBox : ComboBox {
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
	}

	public class GUIE_TreeView : TreeView {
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
	}

	public class GUIE_PictureBox : PictureBox {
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
	}

	public class GUIE_MonthCalendar : MonthCalendar {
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
	}

	/// <summary>
	/// Same rule, for the container control.
	/// </summary>
	public class GUIE_GroupBox : GroupBox {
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
	}
}
