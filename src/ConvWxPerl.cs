/*
 * Turns Windows Forms designer property values, given as strings, into wxPerl code text: style and
 * flag names, bitmap and cursor constants, array literals, and statements that build tree items
 * and a date. Most methods are string switches or a lookup table that fall back to a default flag
 * or "0" on unmatched input. ConvTreeNodes and DateTime2String write lines indented with
 * AddIndentation, and DateTime2String uses rmvLeadZero and DatePart to pick its fields.
 * Cursor2String removes the cursor wrapper text and hands the name to Cursor2wx.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Windows.Forms;

namespace guie
{
	internal class ConvWxPerl : ConvBase
	{
		/// <summary>
		/// Only the exact string "True" gives the flag; any other text, including "true", gives
		/// "0".
		/// </summary>
		public override string GetMaximizeBox(string maximize)
		{
			switch(maximize)
			{
			case "True":
				return "wxMAXIMIZE_BOX";
			default:
				return "0";
			}
		}
		
		public override string GetMinimizeBox(string minimize)
		{
			switch(minimize)
			{
			case "True":
				return "wxMINIMIZE_BOX";
			default:
				return "0";
			}
		}
		
		public override string GetBorderStyle(string border)
		{
			switch(border)
			{
				case "Sizable":
				return "wxRESIZE_BORDER";
				case "FixedSingle":
				return "wxSIMPLE_BORDER";
				case "Fixed3D":
				return "wxSIMPLE_BORDER";
				case "SizableToolWindow":
				return "wxRESIZE_BORDER";
				default:
				return "wxRESIZE_BORDER";
			}
		}
		
		public override string GetStayOnTop(string stay)
		{
			switch(stay)
			{
				case "True":
				return "wxSTAY_ON_TOP";
				default:
				return "0";
			}
		}
		
		/// <summary>
		/// The mapping is inverted: "True" gives "0" and every other value gives
		/// wxFRAME_NO_TASKBAR.
		/// </summary>
		public override string GetShowInTaskbar(string show)
		{
			switch(show)
			{
				case "True":
				return "0";
				default:
				return "wxFRAME_NO_TASKBAR";
			}
		}
		
		/// <summary>
		/// Recurses depth-first, building each key as name+count+index and passing count+index down
		/// as the child's count. With name "tree" and count "", the second top-level node is
		/// "tree1", and its first child is "tree10", appended under "tree1".
		/// </summary>
		public override string ConvTreeNodes(System.Windows.Forms.TreeNodeCollection tnodes, string father, string name, string count)
		{
			string code = "";
			int itr = 0;
			foreach(TreeNode n in tnodes)
			{
				string mynode = name+count+itr;
				code += AddIndentation(2)+"$this->{"+ mynode +"} = $this->{"+ name +"}->AppendItem($this->{"+father+"}, \""+n.Text+"\");"+Environment.NewLine;
				code += ConvTreeNodes(n.Nodes,mynode,name,count+itr);		
				itr++;
			}
			
			return code;
		}
		
		public override string GetBitmapType(string ext)
		{
			// The extension is lower-cased before matching, so "PNG" matches, while forms such as
			// "jpeg" or "tiff" fall through to wxBITMAP_TYPE_ANY.
			switch(ext.ToLower())
			{
				case "gif":
				return "wxBITMAP_TYPE_GIF";
				
				case "jpg":
				return "wxBITMAP_TYPE_JPEG";

				case "bmp":
				return "wxBITMAP_TYPE_BMP";
				
				case "cur":
				return "wxBITMAP_TYPE_CUR";
				
				case "ico":
				return "wxBITMAP_TYPE_ICO";
				
				case "iff":
				return "wxBITMAP_TYPE_IFF";
				
				case "pcx":
				return "wxBITMAP_TYPE_PCX";
				
				case "png":
				return "wxBITMAP_TYPE_PNG";
				
				case "pnm":
				return "wxBITMAP_TYPE_PNM";
				
				case "tif":
				return "wxBITMAP_TYPE_TIF";
				
				case "xbm":
				return "wxBITMAP_TYPE_XBM";
				
				case "xpm":
				return "wxBITMAP_TYPE_XPM";
				
				default:
				return "wxBITMAP_TYPE_ANY";
			}
		}
		
		/// <summary>
		/// A leading '0' makes this return only the second character, so "05" becomes "5". Any
		/// other string, such as "12", is returned unchanged.
		/// </summary>
		public override string rmvLeadZero(string s)
		{
			if (s[0] == '0') { return s[1].ToString(); }
			return s;
		}
		
		public override string DateTime2String(string dt, string name)
		{
			// The text before the first space is taken as the date. It is split on the culture's
			// date separator, then on '.', and "" is returned if neither split yields more than
			// one field.
			string[] a = dt.Split(' ');
			char[] s = DateTimeFormatInfo.CurrentInfo.DateSeparator.ToCharArray();
			string[] d = a[0].Split(s[0]);
			
			if (d.Length == 1)
			{
				d = a[0].Split('.');
				if (d.Length == 1) return "";
			}
            string code = AddIndentation(2)+"dt_"+name+" = DateTime_Now()"+Environment.NewLine;
            // Fields are read in the order the current culture writes them.
            code += AddIndentation(2)+"dt_"+name+".set_year("+rmvLeadZero(d[DatePart('y')])+")"+Environment.NewLine;
            // The month is written zero-based: "03" becomes 2.
            code += AddIndentation(2)+"dt_"+name+".set_month("+(Convert.ToInt32(rmvLeadZero(d[DatePart('M')])) - 1).ToString()+")"+Environment.NewLine;
            code += AddIndentation(2)+"dt_"+name+".set_day("+rmvLeadZero(d[DatePart('d')])+")"+Environment.NewLine;
			
			return code;
		}
		
		public override string Day2String(string day)
		{
			switch (day){
				case "Default":
				return "wxCAL_SUNDAY_FIRST";
				
				case "Sunday":
				return "wxCAL_SUNDAY_FIRST";

				case "Monday":
				return "wxCAL_MONDAY_FIRST";				
				default:
				return "wxCAL_SUNDAY_FIRST";
			}
		}
		
		public override string Orientation2String(string ori)
		{
			switch (ori){
				case "Horizontal":
				return "wxSL_HORIZONTAL";
				
				case "Vertical":
				return "wxSL_VERTICAL";

				default:
				return "wxSL_HORIZONTAL";
			}
		}
		
		public override string TickStyle2String(string tick)
		{
			switch (tick){
				case "Both":
				// "None" and any unmatched value both give "0", so no tick flags are set.
				return "wxSL_AUTOTICKS | wxSL_BOTH";
				
				case "BottomRight":
				return "wxSL_AUTOTICKS | wxSL_BOTTOM | wxSL_RIGHT";

				case "None":
				return "0";

				case "TopLeft":
				return "wxSL_AUTOTICKS | wxSL_TOP | wxSL_LEFT";
				
				default:
				return "0";
			}
		}
		
		/// <summary>
		/// "{X=10,Y=20}" becomes "[10,20]" by plain text replacement; other text passes through.
		/// </summary>
		public override string Point2String(string p)
		{
			p = p.Replace("{X=", "[");
			p = p.Replace("Y=", "");
			p = p.Replace("}", "]");
			return p;
		}
		
		/// <summary>
		/// "{Width=300, Height=200}" becomes "[300, 200]".
		/// </summary>
		public override string Size2String(string s)
		{
			s = s.Replace("{Width=", "[");
			s = s.Replace("Height=", "");
			s = s.Replace("}", "]");
			return s;
		}
		
		/// <summary>
		/// Trace: "[StringArray: a,b,]" becomes "a,b" after the replacements, then "['a','b',]",
		/// and the final replace gives "['a','b']".
		/// </summary>
		public override string List2String(string s)
		{
			s = s.Replace("[StringArray: ", "");
			s = s.Replace(",]", "");
			s = s.Replace("]", "");
			string[] a = s.Split(',');
			string tmp = "[";
			foreach(string i in a)
			{
				tmp+="\'"+i+"\',";
			}
			tmp += "]";
			return tmp.Replace(",]", "]");
		}
		
		public override string Cursor2wx(string cursor)
		{
		    cursor = cursor.Trim();
			// The table is rebuilt on every call; any name not in it, including after trimming,
			// gives "wxDEFAULT".
			System.Collections.Hashtable h = new System.Collections.Hashtable();

			h["AppStarting"] = "wxARROWWAIT";
			h["Arrow"] = "wxARROW";
			h["Default"] = "wxDEFAULT";
			h["IBeam"] = "wxIBEAM";
			h["No"] = "wxNO_ENTRY";
			h["SizeAll"] = "wxSIZING";
			h["SizeNESW"] = "wxSizeNESW";
			h["SizeNS"] = "wxSizeNS";
			h["SizeNWSE"] = "wxSizeNWSE";
			h["SizeWE"] = "wxSizeWE";
			h["WaitCursor"] = "wxWAIT";
			h["Help"] = "wxquestion_arrow";
			h["Cross"] = "wxCROSS";


			if (h.ContainsKey(cursor))
			{
				// The name after the "wx" prefix is upper-cased, so "wxSizeNS" is returned as
				// "wxSIZENS".
				return "wx" + ((string)h[cursor]).Substring(2).ToUpper();
			}			
			else
			{
				return "wxDEFAULT";
			}
		}
		
		public override string Cursor2String(string cursor)
		{
			// "[Cursor: Arrow]" becomes " Arrow", which Cursor2wx trims and maps to "wxARROW".
			cursor = cursor.Replace("[Cursor:", "");
			cursor = cursor.Replace("]", "");
			return Cursor2wx(cursor);
		}
	}
}
