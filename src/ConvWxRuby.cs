using System;
using System.Collections;
using System.Windows.Forms;

///experuse local namespace
using MagicLocalLibrary;

namespace guie
{
    class ConvWxRuby:ConvBase
    {

        /// <summary>
        /// Converts from decorations to conversion target format
        /// </summary>
        public override string GetMaximizeBox(string maximize)
        {
            switch (maximize)
            {
                case "True":
                    return "MAXIMIZE_BOX";
                default:
                    return "0";
            }
        }
        /// <summary>
        /// Converts from decorations to conversion target format
        /// </summary>
        public override string GetMinimizeBox(string minimize)
        {
            switch (minimize)
            {
                case "True":
                    return  "MINIMIZE_BOX";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Converts from border style to conversion target format
        /// </summary>
        public override string GetBorderStyle(string border)
        {
            switch (border)
            {
                case "Sizable":
                    return "RESIZE_BORDER";
                case "FixedSingle":
                    return "SIMPLE_BORDER";
                // wxRuby has no 3D-fixed equivalent here, so both fixed styles map to
                // SIMPLE_BORDER, and both sizable styles map to RESIZE_BORDER.
                case "Fixed3D":
                    return "SIMPLE_BORDER";
                case "SizableToolWindow":
                    return "RESIZE_BORDER";
                default:
                    return "RESIZE_BORDER";
            }
        }

        /// <summary>
        /// Converts from decorations to conversion target format
        /// </summary>
        public override string GetStayOnTop(string stay)
        {
            switch (stay)
            {
                case "True":
                    return  "STAY_ON_TOP";
                default:
                    return  "0";
            }
        }

        /// <summary>
        /// Converts from decorations to conversion target format
        /// </summary>
        public override string GetShowInTaskbar(string show)
        {
            switch (show)
            {
                // The logic is inverted here: showing in the taskbar adds no flag ("0"), while any
                // other value adds FRAME_NO_TASKBAR.
                case "True":
                    return "0";
                default:
                    return "FRAME_NO_TASKBAR";
            }
        }

        /// <summary>
        /// Recursive conversion of a tree view nodes
        /// </summary>
        public override string ConvTreeNodes(TreeNodeCollection tnodes, string father, string name, string count)
        {
            string res = "";
            int i = 0;
            string variable_name;
            foreach (TreeNode childNode in tnodes)
            {
                variable_name = name + count + i.ToString();
                // Each item is appended under its parent's variable, and name serves both as the
                // tree control reference and as the variable prefix. Children recurse only after
                // the parent's line exists, so the parent variable is always defined before it is
                // used.
                res += AddIndentation(2) + "@" + variable_name + " = @" + name + ".append_item(@" + father + ", \"" + childNode.Text + "\")" + Environment.NewLine;
                res += ConvTreeNodes(childNode.Nodes, variable_name, name, count + i.ToString());
                i++;
            }
            return res;
        }

        /// <summary>
        /// Extension to BitmapType mapping
        /// </summary>
        public override string GetBitmapType(string ext)
        {
            switch (ext.ToLower())
            {
                case "gif":
                    return "BITMAP_TYPE_GIF";
                case "jpg":
                    return "BITMAP_TYPE_JPEG";
                case "bmp":
                    return "BITMAP_TYPE_BMP";
                case "cur":
                    return "BITMAP_TYPE_CUR";
                case "ico":
                    return "BITMAP_TYPE_ICO";
                case "iff":
                    return "BITMAP_TYPE_IFF";
                case "pcx":
                    return "BITMAP_TYPE_PCX";
                case "png":
                    return "BITMAP_TYPE_PNG";
                case "pnm":
                    return "BITMAP_TYPE_PNM";
                case "tif":
                    return "BITMAP_TYPE_TIF";
                case "xbm":
                    return "BITMAP_TYPE_XBM";
                case "xpm":
                    return "BITMAP_TYPE_XPM";
                default:
                    return  "BITMAP_TYPE_ANY";
            }
        }

        /// <summary>
        /// Converts DateTime format in converesion target syntax
        /// </summary>
        public override string rmvLeadZero(string s)//remove leading zeros
        {
            // Only one leading zero is stripped, and only the second character is kept, so "07"
            // becomes "7". An empty or one-character "0" input throws.
            if (s[0] == '0')
                return s[1].ToString();
            return s;
        }

        public override string DateTime2String(string dt, string name)
        {
            string[] ss = dt.Split(' ');
            char[] separators = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator.ToCharArray();
            string[] date = ss[0].Split(separators[0]);
            if (date.Length == 1)
            {
                date = ss[0].Split('.');
                if (date.Length == 1)
                    return "";
            }
            // The date starts from the current time and then has its fields overwritten. Only the
            // year, month and day are set, so the time of day stays whatever the current time is.
            string res = AddIndentation(2) + "dt_" + name + " = DateTime_Now()" + Environment.NewLine;
            // The parts are read in the order the current culture writes them, for dot- or
            // slash-separated dates alike.
            res += AddIndentation(2) + "dt_" + name + ".set_year(" + rmvLeadZero(date[DatePart('y')]) + ")" + Environment.NewLine;
            // The month is written zero-based for the target, so a month of "12" is emitted as
            // set_month(11). A non-numeric month throws a FormatException.
            res += AddIndentation(2) + "dt_" + name + ".set_month(" + (Convert.ToInt32(rmvLeadZero(date[DatePart('M')])) - 1).ToString() + ")" + Environment.NewLine;//0-based
            res += AddIndentation(2) + "dt_" + name + ".set_day(" + rmvLeadZero(date[DatePart('d')]) + ")" + Environment.NewLine;
            return res;
        }

        /// <summary>
        /// Converts first week day in converesion target syntax
        /// </summary>
        public override string Day2String(string day)
        {
            switch (day)
            {
                case "Default":
                    return "CAL_SUNDAY_FIRST";
                case "Sunday":
                    return "CAL_SUNDAY_FIRST";
                case "Monday":
                    return "CAL_MONDAY_FIRST";
                default:
                    return "CAL_SUNDAY_FIRST";
            }
        }

        /// <summary>
        /// Converts scrollbar orientation in converesion target syntax
        /// </summary>
        public override string Orientation2String(string ori)
        {
            switch (ori)
            {
                case "Horizontal":
                    return "SL_HORIZONTAL";
                case "Vertical":
                    return "SL_VERTICAL";
                default:
                    return "SL_HORIZONTAL";
            }
        }

        /// <summary>
        /// Converts slider orientation in converesion target syntax
        /// </summary>
        public override string TickStyle2String(string tick)
        {
            switch (tick)
            {
                case "Both":
                    // The tick values are flag expressions joined with '|', and "None" or an
                    // unknown value contributes "0" so the result can still be OR'ed into a style.
                    return "SL_AUTOTICKS | SL_BOTH";
                case "BottomRight":
                    return "SL_AUTOTICKS | SL_BOTTOM | SL_RIGHT";
                case "None":
                    return "0";
                case "TopLeft":
                    return "SL_AUTOTICKS | SL_TOP | SL_LEFT";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Converts Point format in converesion target syntax
        /// </summary>
        public override string Point2String(string p)
        {
            // Unlike the IronPython version, there is no type prefix, so "{X=10,Y=20}" becomes
            // "(10,20)".
            p = p.Replace("{X=", "(");
            p = p.Replace("Y=", "");
            p = p.Replace("}", ")");
            return p;
        }

        /// <summary>
        /// Converts Size format in converesion target syntax
        /// </summary>
        public override string Size2String(string s)
        {
            s = s.Replace("{Width=", "(");
            s = s.Replace("Height=", "");
            s = s.Replace("}", ")");
            return s;
        }

        public override string List2String(string s)
        {
            s = s.Replace("[StringArray: ", "");
            s = s.Replace(",]", "");
            s = s.Replace("]", "");
            // "[StringArray: a,b]" first becomes "['a','b',]", and the last Replace then drops the
            // trailing comma to give "['a','b']".
            string ss = "[";
            foreach (string item in s.Split(','))
                ss += "'" + item + "',";
            ss += "]";
            return ss.Replace(",]", "]");
        }

        /// <summary>
        /// Extracts the cursor name and converts it in converesion target syntax without the 'Cursor' portion
        /// </summary>
        public override string Cursor2wx(string cursor)
        {
            Hashtable myHash = new Hashtable();
            cursor = cursor.Trim();
            ///wxRuby system-specific code
            myHash["AppStarting"] = "ARROWWAIT";
            myHash["Arrow"] = "ARROW";
            myHash["Default"] = "DEFAULT";
            myHash["IBeam"] = "IBEAM";
            myHash["No"] = "NO_ENTRY";
            myHash["SizeAll"] = "SIZING";
            myHash["SizeNESW"] = "SizeNESW";
            myHash["SizeNS"] = "SizeNS";
            myHash["SizeNWSE"] = "SizeNWSE";
            myHash["SizeWE"] = "SizeWE";
            myHash["WaitCursor"] = "WAIT";
            myHash["Help"] = "question_arrow";
            myHash["Cross"] = "CROSS";

            if (myHash.ContainsKey(cursor))
            {
                string wxRuby = (string)myHash[cursor];
                // The result is upper-cased, so mixed-case entries such as "question_arrow" or
                // "SizeNS" come out as "QUESTION_ARROW" or "SIZENS".
                return (wxRuby.ToUpper());
            }
            else
                return "DEFAULT"; //if can't find it, we send Default
        }

        /// <summary>
        /// Extracts the cursor name as a string in converesion target syntax
        /// </summary>
        public override string Cursor2String(string cursor)
        {
            cursor = cursor.Replace("[Cursor:", "");
            cursor = cursor.Replace("]", "");
            return Cursor2wx(cursor);
        }
    }
}
