/*
 * Turns Windows Forms property values, given as strings, into wxPython source text: style flags,
 * bitmap and slider constants, cursor names, tuples and lists, and whole indented lines for tree
 * items and dates. Each override of ConvBase is a stateless string mapping, and any value it does
 * not list falls to a fixed default. Matching is exact and case-sensitive except in GetBitmapType,
 * which lowercases. DateTime2String leans on rmvLeadZero and on DatePart and AddIndentation from
 * the base class, and Cursor2String strips its wrapper before handing off to Cursor2wx.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace guie
{
	internal class ConvWxPython : ConvBase
	{
		/// <summary>
		/// Only the exact string "True" adds the flag; "true", "False" or anything else gives "0",
		/// which adds no bits when OR'ed with other style flags.
		/// </summary>
		public override string GetMaximizeBox(string maximize)
		{
			switch (maximize)
			{
				case "True":
					return "wx.MAXIMIZE_BOX";
				default:
					return "0";
			}
		}

		public override string GetMinimizeBox(string minimize)
		{
			switch (minimize)
			{
				case "True":
					return "wx.MINIMIZE_BOX";
				default:
					return "0";
			}
		}

		/// <summary>
		/// Both Fixed styles give wx.SIMPLE_BORDER; the two sizable styles and every other value,
		/// None included, give wx.RESIZE_BORDER.
		/// </summary>
		public override string GetBorderStyle(string border)
		{
			switch (border)
			{
				case "Sizable":
					return "wx.RESIZE_BORDER";
				case "FixedSingle":
					return "wx.SIMPLE_BORDER";
				case "Fixed3D":
					return "wx.SIMPLE_BORDER";
				case "SizableToolWindow":
					return "wx.RESIZE_BORDER";
				default:
					return "wx.RESIZE_BORDER";
			}
		}

		public override string GetStayOnTop(string stay)
		{
			switch (stay)
			{
				case "True":
					return "wx.STAY_ON_TOP";
				default:
					return "0";
			}
		}

		public override string GetShowInTaskbar(string show)
		{
			switch (show)
			{
				// Showing in the taskbar adds no flag; hiding needs wx.FRAME_NO_TASKBAR.
				case "True":
					return "0";
				default:
					return "wx.FRAME_NO_TASKBAR";
			}
		}

		/// <summary>
		/// Walks the tree depth first and writes one AppendItem line per node under its parent's
		/// variable. Each level appends the child's index to the name: with name "tree" and count
		/// "", the first two children are tree0 and tree1, and tree1's first child is tree10. An
		/// empty collection returns "".
		/// </summary>
		public override string ConvTreeNodes(TreeNodeCollection tnodes, string father, string name, string count)
		{
			string res = "";
			int i = 0;
			foreach (TreeNode childNode in tnodes)
			{
				string variable_name = name + count + i.ToString();
				res += AddIndentation(2) + variable_name + " = " + name + ".AppendItem(" + father + ", \"" + childNode.Text + "\")" + Environment.NewLine;
				res += ConvTreeNodes(childNode.Nodes, variable_name, name, count + i.ToString());
				i++;
			}
			return res;
		}

		public override string GetBitmapType(string ext)
		{
			// The extension is lowercased and compared without a dot, so "PNG" matches, but
			// ".png", "jpeg" and "tiff" fall to wx.BITMAP_TYPE_ANY.
			switch (ext.ToLower())
			{
				case "gif":
					return "wx.BITMAP_TYPE_GIF";
				case "jpg":
					return "wx.BITMAP_TYPE_JPEG";
				case "bmp":
					return "wx.BITMAP_TYPE_BMP";
				case "cur":
					return "wx.BITMAP_TYPE_CUR";
				case "ico":
					return "wx.BITMAP_TYPE_ICO";
				case "iff":
					return "wx.BITMAP_TYPE_IFF";
				case "pcx":
					return "wx.BITMAP_TYPE_PCX";
				case "png":
					return "wx.BITMAP_TYPE_PNG";
				case "pnm":
					return "wx.BITMAP_TYPE_PNM";
				case "tif":
					return "wx.BITMAP_TYPE_TIF";
				case "xbm":
					return "wx.BITMAP_TYPE_XBM";
				case "xpm":
					return "wx.BITMAP_TYPE_XPM";
				default:
					return "wx.BITMAP_TYPE_ANY";
			}
		}

		/// <summary>
		/// Needs a non-empty string: "07" gives "7", and "12" comes back unchanged.
		/// </summary>
		public override string rmvLeadZero(string s)
		{
			if (s[0] == '0')
				return s[1].ToString();
			return s;
		}

		public override string DateTime2String(string dt, string name)
		{
			// Read as its siblings do: the date before the first space, split on the culture's
			// date separator or else on '.', in the order the current culture writes the parts.
			string[] ss = dt.Split(' ');
			// Example, for a culture that writes day, month, year: "25.12.2023 10:00" yields day
			// "25", month "12" (written as 11) and year "2023".
			char[] separators = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator.ToCharArray();
			string[] date = ss[0].Split(separators[0]);
			if (date.Length == 1)
			{
				date = ss[0].Split('.');
				// When neither separator occurs, no line is written.
				if (date.Length == 1)
					return "";
			}
			// wx months are zero-based.
			return AddIndentation(2) + "dt_" + name + " = wx.DateTimeFromDMY(" + rmvLeadZero(date[DatePart('d')]) + ", "
				+ (Convert.ToInt32(rmvLeadZero(date[DatePart('M')])) - 1).ToString() + ", " + rmvLeadZero(date[DatePart('y')]) + ")" + Environment.NewLine;
		}

		public override string Day2String(string day)
		{
			switch (day)
			{
				case "Monday":
					return "wx.calendar.CAL_MONDAY_FIRST";
				default:
					return "wx.calendar.CAL_SUNDAY_FIRST";
			}
		}

		public override string Orientation2String(string ori)
		{
			switch (ori)
			{
				case "Vertical":
					return "wx.SL_VERTICAL";
				default:
					return "wx.SL_HORIZONTAL";
			}
		}

		public override string TickStyle2String(string tick)
		{
			switch (tick)
			{
				case "Both":
					return "wx.SL_AUTOTICKS | wx.SL_BOTH";
				case "BottomRight":
					return "wx.SL_AUTOTICKS | wx.SL_BOTTOM | wx.SL_RIGHT";
				case "TopLeft":
					return "wx.SL_AUTOTICKS | wx.SL_TOP | wx.SL_LEFT";
				default:
					return "0";
			}
		}

		public override string Point2String(string p)
		{
			// "{X=10,Y=20}" becomes "(10,20)".
			p = p.Replace("{X=", "(");
			p = p.Replace("Y=", "");
			p = p.Replace("}", ")");
			return p;
		}

		public override string Size2String(string s)
		{
			// "{Width=300, Height=200}" becomes "(300, 200)".
			s = s.Replace("{Width=", "(");
			s = s.Replace("Height=", "");
			s = s.Replace("}", ")");
			return s;
		}

		public override string List2String(string s)
		{
			// "[StringArray: a,b,]" becomes "['a','b']".
			s = s.Replace("[StringArray: ", "");
			// ",]" is removed before "]" so the trailing comma goes with the bracket and Split
			// produces no empty last item.
			s = s.Replace(",]", "");
			s = s.Replace("]", "");
			string ss = "[";
			foreach (string item in s.Split(','))
				ss += "'" + item + "',";
			ss += "]";
			// The loop leaves a comma after the last item, as in "['a','b',]"; this replace
			// removes it.
			return ss.Replace(",]", "]");
		}

		/// <summary>
		/// The bare wx cursor name that ExportWxPython.AddCursor appends to "wx.CURSOR_".
		/// </summary>
		public override string Cursor2wx(string cursor)
		{
			// The table is rebuilt on every call. Keys are case-sensitive and looked up after
			// Trim, so an unlisted name such as "Hand" gives "DEFAULT".
			Hashtable myHash = new Hashtable();
			cursor = cursor.Trim();
			myHash["AppStarting"] = "ARROWWAIT";
			myHash["Arrow"] = "ARROW";
			myHash["Default"] = "DEFAULT";
			myHash["IBeam"] = "IBEAM";
			myHash["No"] = "NO_ENTRY";
			myHash["SizeAll"] = "SIZING";
			myHash["SizeNESW"] = "SIZENESW";
			myHash["SizeNS"] = "SIZENS";
			myHash["SizeNWSE"] = "SIZENWSE";
			myHash["SizeWE"] = "SIZEWE";
			myHash["WaitCursor"] = "WAIT";
			myHash["Help"] = "QUESTION_ARROW";
			myHash["Cross"] = "CROSS";

			if (myHash.ContainsKey(cursor))
				return (string)myHash[cursor];
			return "DEFAULT";
		}

		public override string Cursor2String(string cursor)
		{
			// "[Cursor: IBeam]" becomes " IBeam" here; Cursor2wx trims the leading space and
			// returns "IBEAM".
			cursor = cursor.Replace("[Cursor:", "");
			cursor = cursor.Replace("]", "");
			return Cursor2wx(cursor);
		}
	}
}
