/*
 * Turns WinForms designer property values, given as strings, into IronPython source text. Each
 * method takes one value as the designer writes it, such as "True", "{X=10, Y=20}" or an enum
 * member name, and returns the expression or statement to place in generated code. Unknown input
 * falls back to a fixed default instead of failing. ConvTreeNodes walks a TreeNodeCollection
 * recursively and emits statements for each node, and DateTime2String splits a date by the current
 * culture's separator. Indentation comes from AddIndentation.
 */
using System;
using System.Collections;
using System.Windows.Forms;

///experuse local namespace
using MagicLocalLibrary;

namespace guie
{
    class ConvIronPython:ConvBase
    {
        /// <summary>
        /// Only the exact string "True" gives "1"; any other value, including "true", "" or null,
        /// gives "0".
        /// </summary>
        public override string GetMaximizeBox(string maximize)
        {
            switch (maximize)
            {
                case "True":
                    return  "1";
                default:
                    return "0";
            }
        }

        public override string GetMinimizeBox(string minimize)
        {
            switch (minimize)
            {
                case "True":
                    return "1";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Values not listed, such as "None" or "FixedDialog", come out as FormBorderStyle.Sizable.
        /// </summary>
        public override string GetBorderStyle(string border)
        {
            switch (border)
            {
                case "Sizable":
                    return "FormBorderStyle.Sizable";
                case "FixedSingle":
                    return "FormBorderStyle.FixedSingle";
                case "Fixed3D":
                    return "FormBorderStyle.Fixed3D";
                case "SizableToolWindow":
                    return "FormBorderStyle.SizableToolWindow";
                default:
                    return "FormBorderStyle.Sizable";
            }
        }

        public override string GetStayOnTop(string stay)
        {
            switch (stay)
            {
                case "True":
                    return "1";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Unlike the other flags, this one defaults to "1": only the exact string "False" gives
        /// "0", so "", null or "false" all give "1".
        /// </summary>
        public override string GetShowInTaskbar(string show)
        {
            switch (show)
            {
                case "True":
                    return "1";
                case "False":
                    return "0";
                default:
                    return "1";
            }
        }

        /// <summary>
        /// Recursive conversion of a tree view nodes
        /// </summary>
        public override string ConvTreeNodes(TreeNodeCollection tnodes, string father, string name, string count)
        {
            // Accumulates the statements for every node below tnodes, depth first.
            string res = "";
            int i = 0;
            string variable_name;
            foreach (TreeNode childNode in tnodes)
            {
                // Each variable name is name plus the parent's index path plus this node's index.
                // With name "tv" and count "", the top nodes are tv0 and tv1, and the children of
                // tv1 are tv10 and tv11.
                variable_name = name + count + i.ToString();
                // The node text goes inside single quotes exactly as it is.
                res += AddIndentation(2) + variable_name + " = TreeNode('" + childNode.Text + "')" + Environment.NewLine;
                res += AddIndentation(2) + father + ".Nodes.Add(" + variable_name + ")" + Environment.NewLine;
                // Recursing before i++ emits the children right after their parent, so each parent
                // variable exists before its children are added to its Nodes.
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
            // Lower-casing lets "PNG" match "png". Spellings such as "jpeg" or "tiff" are not
            // listed and fall back to Bmp.
            switch (ext.ToLower())
            {
                case "gif":
                    return "System.Drawing.Imaging.ImageFormat.Gif";
                case "jpg":
                    return "System.Drawing.Imaging.ImageFormat.Jpeg";
                case "bmp":
                    return "System.Drawing.Imaging.ImageFormat.Bmp";
                case "ico":
                    return "System.Drawing.Imaging.ImageFormat.Icon";
                case "png":
                    return "System.Drawing.Imaging.ImageFormat.Png";
                case "tif":
                    return "System.Drawing.Imaging.ImageFormat.Tiff";
                default:
                    return "System.Drawing.Imaging.ImageFormat.Bmp";
            }
        }

        /// <summary>
        /// Converts DateTime format in conversion target syntax
        /// </summary>
        public override string rmvLeadZero(string s)//remove leading zeros
        {
            // Drops at most one leading zero: "07" gives "7", and "12" or "2023" come back
            // unchanged.
            if (s[0] == '0')
                return s[1].ToString();
            return s;
        }

        public override string DateTime2String(string dt, string name)
        {
            // Splitting on a space keeps only the date, so "24.12.2023 00:00:00" leaves
            // "24.12.2023" in ss[0].
            string[] ss = dt.Split(' ');
            // Only the first character of the culture's date separator is used for the split.
            char[] separators = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator.ToCharArray();
            string[] date = ss[0].Split(separators[0]);
            // If the culture separator does not occur, the date is split on '.' instead. If that
            // does not split it either, the empty string is returned, so no DateTime line is
            // generated.
            if (date.Length == 1)
            {
                date = ss[0].Split('.');
                if (date.Length == 1)
                    return "";
            }
            // The parts are taken in the order the current culture writes them, so under a
            // day-first culture "24.12.2023" gives "DateTime(2023, 12, 24)".
            return AddIndentation(2) + "dt_" + name + " = DateTime(" + rmvLeadZero(date[DatePart('y')]) + ", " + rmvLeadZero(date[DatePart('M')]) + ", " + rmvLeadZero(date[DatePart('d')]) + ")" + Environment.NewLine;
        }

        /// <summary>
        /// Converts first week day in converesion target syntax
        /// </summary>
        public override string Day2String(string day)
        {
            // Any other day name, for example "Saturday", becomes Day.Sunday.
            switch (day)
            {
                case "Default":
                    return "Day.Default";
                case "Sunday":
                    return "Day.Sunday";
                case "Monday":
                    return "Day.Monday";
                default:
                    return "Day.Sunday";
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
                    return "Orientation.Horizontal";
                case "Vertical":
                    return "Orientation.Vertical";
                default:
                    return "Orientation.Horizontal";
            }
        }

        /// <summary>
        /// Converts slider orientation in converesion target syntax
        /// </summary>
        public override string TickStyle2String(string tick)
        {
            // Unlisted values become TickStyle.TopLeft, the same result as "TopLeft".
            switch (tick)
            {
                case "Both":
                    return "TickStyle.Both";
                case "BottomRight":
                    return "TickStyle.BottomRight";
                case "None":
                    return "TickStyle.None";
                case "TopLeft":
                    return "TickStyle.TopLeft";
                default:
                    return "TickStyle.TopLeft";
            }
        }

        /// <summary>
        /// Converts Point format in converesion target syntax
        /// </summary>
        public override string Point2String(string p)
        {
            // "{X=10, Y=20}" becomes "(10, 20)" after the three replacements, so the result is
            // "Point(10, 20)".
            p = p.Replace("{X=", "(");
            p = p.Replace("Y=", "");
            p = p.Replace("}", ")");
            return "Point" + p;
        }

        /// <summary>
        /// Converts Size format in converesion target syntax
        /// </summary>
        public override string Size2String(string s)
        {
            // "{Width=300, Height=200}" becomes "Size(300, 200)".
            s = s.Replace("{Width=", "(");
            s = s.Replace("Height=", "");
            s = s.Replace("}", ")");
            return "Size" + s;
        }

        public override string List2String(string s)
        {
            // For "[StringArray: a,b]", the wrapper is stripped to leave "a,b", which gives
            // "('a','b',)". Spaces after commas stay inside the quotes, so "a, b" gives "'a','
            // b'", and an empty list gives "('',)".
            s = s.Replace("[StringArray: ", "");
            s = s.Replace(",]", "");
            s = s.Replace("]", "");
            string ss = "(";
            foreach (string item in s.Split(','))
                ss += "'" + item + "',";
            ss += ")";
            return ss.Replace(",]", ")");
        }

        /// <summary>
        /// Extracts the cursor name and converts it in converesion target syntax without the 'Cursor' portion
        /// </summary>
        public override string Cursor2wx(string cursor)
        {
            // The table is rebuilt on each call. Trimming lets " Arrow" match, and the lookup is
            // case-sensitive.
            Hashtable myHash = new Hashtable();
            cursor = cursor.Trim();
            ///IronPython system-specific code
            myHash["AppStarting"] = "Cursors.AppStarting";
            myHash["Arrow"] = "Cursors.Arrow";
            myHash["Default"] = "Cursors.Default";
            myHash["IBeam"] = "Cursors.IBeam";
            myHash["No"] = "Cursors.No";
            myHash["SizeAll"] = "Cursors.SizeAll";
            myHash["SizeNESW"] = "Cursors.SizeNESW";
            myHash["SizeNS"] = "Cursors.SizeNS";
            myHash["SizeNWSE"] = "Cursors.SizeNWSE";
            myHash["SizeWE"] = "Cursors.SizeWE";
            myHash["WaitCursor"] = "Cursors.WaitCursor";
            myHash["Help"] = "Cursors.Help";
            myHash["Cross"] = "Cursors.Cross";

            // A name not in the table, such as "arrow" or "Hand", gives Cursors.Default.
            if (myHash.ContainsKey(cursor))
            {
                return (string)myHash[cursor];
            }
            else
                return "Cursors.Default"; //if can't find it, we send Default
        }

        /// <summary>
        /// Extracts the cursor name as a string in converesion target syntax
        /// </summary>
        public override string Cursor2String(string cursor)
        {
            // "[Cursor: WaitCursor]" becomes " WaitCursor", and the trim in Cursor2wx makes it
            // Cursors.WaitCursor.
            cursor = cursor.Replace("[Cursor:", "");
            cursor = cursor.Replace("]", "");
            return Cursor2wx(cursor);
        }
    }
}
