/*
 * Generates a wxPython script from a designed form and can start it. The overridden hooks each
 * return a piece of Python text: GetHeader opens a MyFrame class and its __init__, MakeForm writes
 * the frame and the self.panel that all controls are parented to, MakeCtrl turns one control into
 * lines, and GetFooter adds a MyApp class that creates the frame and enters the main loop. The
 * pieces make a working script only in the order header, form, controls, footer, because control
 * lines refer to self.panel. Each Make* method reads string properties from the control's
 * Hashtable, writes a creation call, then uses AddCommon to append setter calls. RunProgram starts
 * the written file, waits for it to exit, and deletes it.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

namespace guie
{
    public class ExportWxPython : ExportBase
    {
        /// <summary>
        /// Sets the inherited extension field to "py", the file extension for this exporter's
        /// output.
        /// </summary>
        public ExportWxPython( ConvBase Convertor ) : base ( Convertor )
        {
            this.extension = "py";
        }

        /// <summary>
        /// Opens the generated module: imports, the MyFrame class line and its __init__ signature,
        /// whose body is written by MakeForm and MakeCtrl.
        /// </summary>
        protected override string GetHeader()
        {
            string retval;
            // wx.calendar is imported for every export because MakeMonthCalendar writes
            // wx.calendar.CalendarCtrl and its style constants. The __init__ takes (parent,
            // title), which matches the two arguments GetFooter passes in MyFrame(None, 'App').
            retval = "\r\n# Created with WelvoZa GUIE " + Settings.VERSION + "\r\n\r\nimport wx\r\nimport wx.calendar\r\n\r\nclass MyFrame(wx.Frame):\t\r\n";
            retval += Convertor.AddIndentation();
            retval += "def __init__(self, parent, title):\r\n";

            return retval;
        }

        /// <summary>
        /// Closes the generated module with the application class and the module-level start code,
        /// so this text must come last.
        /// </summary>
        protected override string GetFooter()
        {
            string  retval;

            // The leading tab-and-newline text ends the frame's __init__ body before the
            // unindented class MyApp line starts a new top-level class.
            retval = "\t\t\r\n#---------------------------------------------------------------------------\r\nclass MyApp(wx.App):\r\n" + Convertor.AddIndentation();
            retval += "def OnInit(self):\r\n";
            retval += Convertor.AddIndentation(2) + "frame = MyFrame(None, 'App')\r\n";
            retval += Convertor.AddIndentation(2) + "frame.Show(True)\r\n";
            retval += Convertor.AddIndentation(2) + "self.SetTopWindow(frame)\r\n";
            // OnInit returns True so wx continues starting up. app.MainLoop() is at module level,
            // so the GUI runs as soon as the script is executed.
            retval += Convertor.AddIndentation(2) + "return True\r\n\r\napp = MyApp(True)\r\napp.MainLoop()";

            return retval;
        }

        private string AddGenColor( string color, string function_name )
        {
            if ( color != null )
            {
                Color curColor = ConvBase.ConvColor( color );
                string retval = function_name + "(wx.Colour(" + curColor.R + ", " + curColor.G + ", " + curColor.B + "))";
                return retval;
            }
            else
                return "";

        }

        /// <summary>
        /// Returns only the method-call fragment. The caller adds the "self.&lt;Name&gt;." prefix
        /// and the line ending. A null colour gives an empty string.
        /// </summary>
        private string AddBackColor( string color )
        {
            if ( color != null )
            {
                Color curColor = ConvBase.ConvColor( color );
                string retval = "SetBackgroundColour(wx.Colour(" + curColor.R + ", " + curColor.G + ", " + curColor.B + "))";
                return retval;
            }
            else
                return "";
        }

        /// <summary>
        /// Same shape as AddBackColor, but it writes SetForegroundColour from the three RGB
        /// components of the converted colour.
        /// </summary>
        private string AddForeColor( string color )
        {
            if ( color != null )
            {
                Color curColor = ConvBase.ConvColor( color );
                string retval = "SetForegroundColour(wx.Colour(" + curColor.R + ", " + curColor.G + ", " + curColor.B + "))";
                return retval;
            }
            else
                return "";
        }

        /// <summary>
        /// Builds a wx.Font call from the converted font's size and face name. Family, style and
        /// weight are always written as the wx defaults, so bold or italic from the source font is
        /// not carried over.
        /// </summary>
        private string AddFont( string font )
        {
            if ( font != null )
            {
                Font newFont = ConvBase.ConvFont( font );
                // The size is formatted with the invariant culture so the decimal separator is a
                // dot. For example, 8.25 becomes "8.25". Under a comma locale it would become
                // "8,25", which Python would read as two separate arguments.
                string retval = "SetFont(wx.Font("+newFont.Size.ToString(System.Globalization.CultureInfo.InvariantCulture)+", wx.FONTFAMILY_DEFAULT, wx.FONTSTYLE_NORMAL, wx.FONTWEIGHT_NORMAL, 0, '"+newFont.Name.ToString()+"'))";
                return retval;
            }
            else
                return "";
        }

        /// <summary>
        /// Maps the Enabled text to a number for the generated Enable call. "True" gives Enable(1),
        /// "False" gives Enable(0), and any other non-null text keeps the default of 1.
        /// </summary>
        private string AddEnable( string enable )
        {
            if ( enable != null )
            {
                byte enabled = 1;

                // The comparison is case-sensitive, so "false" does not match and gives Enable(1).
                if ( enable == "True" )
                 enabled = 1;
                else if ( enable == "False" )
                 enabled = 0;

                string retval = "Enable(" + enabled + ")";
                return retval;
            }
            else
                return "";
        }

        /// <summary>
        /// Works like AddEnable but writes SetValue. CheckBox and RadioButton use it, and
        /// MakeCheckBox handles a missing key before calling it.
        /// </summary>
        private string AddValue( string val )
        {
            if ( val != null )
            {
                byte Value = 1;

                if ( val == "True" )
                 Value = 1;
                else if ( val == "False" )
                 Value = 0;

                string retval = "SetValue(" + Value + ")";
                return retval;
            }
            else
                return "";
        }

        /// <summary>
        /// Builds a wx stock cursor constant from the name Convertor.Cursor2String returns. That
        /// name is trimmed and upper-cased and appended to wx.CURSOR_. For example, a returned "
        /// hand" becomes wx.CURSOR_HAND.
        /// </summary>
        private string AddCursor( string cursor )
        {
            if ( cursor != null )
            {
                string gui_cursor = Convertor.Cursor2String( cursor );
                string retval = "SetCursor(wx.StockCursor(wx.CURSOR_"+gui_cursor.ToUpper().Trim()+"))";
                return retval;
            }
            else
                return "";
        }

        /// <summary>
        /// Appends one setter line per common property that is present, always in the order
        /// BackColor, ForeColor, Font, Enabled, Cursor. A key missing from the Hashtable reads as
        /// null and writes nothing. For example, Name "btn1" with only Enabled "False" gives the
        /// single line self.btn1.Enable(0). Each value is cast to string, so a non-string value
        /// would throw InvalidCastException.
        /// </summary>
        private string AddCommon( Hashtable prop )
        {
            string str = "";

            // The null test here repeats the one inside AddBackColor. It prevents a bare
            // "self.Name." line being written when the property is absent.
            if ( (string)prop["BackColor"] != null )
                str += Convertor.AddIndentation(2) + "self." + prop["Name"] + "." + AddBackColor( (string)prop["BackColor"] ) + Environment.NewLine;
            if ( (string)prop["ForeColor"] != null )
                str += Convertor.AddIndentation(2) + "self." + prop["Name"] + "." + AddForeColor( (string)prop["ForeColor"] ) + Environment.NewLine;
            if ( (string)prop["Font"] != null )
                str += Convertor.AddIndentation(2) + "self." + prop["Name"] + "." + AddFont( (string)prop["Font"] ) + Environment.NewLine;
            if ( (string)prop["Enabled"] != null )
                str += Convertor.AddIndentation(2) + "self." + prop["Name"] + "." + AddEnable( (string)prop["Enabled"] ) + Environment.NewLine;
            if ( (string)prop["Cursor"] != null )
                str += Convertor.AddIndentation(2) + "self." + prop["Name"] + "." + AddCursor( (string)prop["Cursor"] ) + Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Ignores its argument and always returns self.panel, the panel that MakeForm creates.
        /// Every control is therefore a direct child of that single panel, including those that sit
        /// inside a group box in the designer.
        /// </summary>
        private string GetParent( Hashtable prop )
        {
            return "self.panel";
        }

        private string GetLocation( Hashtable prop )
        {
            string location = (string)prop["Location"];
            Point pt = ConvBase.ConvPoint( location );
            pt = new Point( pt.X+Settings.CTRL_OFFSET_X, pt.Y+Settings.CTRL_OFFSET_Y );
            string point = Convertor.Point2String( pt.ToString() );

            location = Convertor.Point2String( location.ToString() );

            return location;
        }

        /// <summary>
        /// Writes a wx.Button with id -1, the quoted text, the position, and a (width, height)
        /// tuple, followed by the common setters and a blank line.
        /// </summary>
        private string MakeButton( Hashtable prop )
        {
            string str;

            // Text is escaped for its single quotes; other string properties are placed inside
            // them as they are, so a quote or backslash in those changes the generated Python.
            str = Convertor.AddIndentation(2) + "self." + prop["Name"] + " = wx.Button(" + GetParent(prop) + ", -1, '" + ConvBase.Quote((string)prop["Text"])
                         + "', " + GetLocation(prop) + ", (" + (string)prop["Width"] + ", " + (string)prop["Height"] + "))" + Environment.NewLine;
            str += AddCommon( prop );
            str += Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Writes a wx.TextCtrl. Here the size is passed as the keyword size=, so that a style
        /// keyword can follow it.
        /// </summary>
        private string MakeTextBox( Hashtable prop )
        {
            string str;

            str = Convertor.AddIndentation(2) + "self." + prop["Name"] + " = wx.TextCtrl(" + GetParent( prop) + ", -1, '"+ConvBase.Quote((string)prop["Text"])
                            +"', " +GetLocation( prop)+", size=("
                            + (string)prop["Width"] + ", " + (string)prop["Height"] + ")";

            // Only the exact text "True" adds the multiline style. Any other value, or a missing
            // key, gives a single-line control.
            if ( (string)prop["Multiline"] == "True" )
                str += ", style=wx.TE_MULTILINE";

            str += ")" + Environment.NewLine;

            str += AddCommon( prop );
            str += Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Writes a wx.StaticText in the same positional layout as MakeButton.
        /// </summary>
        private string MakeLabel( Hashtable prop )
        {
            string str;

            str = Convertor.AddIndentation(2) + "self." + prop["Name"] + " = wx.StaticText(" + GetParent( prop ) + ", -1, '" + ConvBase.Quote((string)prop["Text"])
                   + "', " + GetLocation( prop ) + ", (" + (string)prop["Width"] + ", " + (string)prop["Height"] + "))" + Environment.NewLine;
            str += AddCommon( prop );
            str += Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Writes a wx.CheckBox. The SetValue line comes after AddCommon, so the checked state is
        /// applied after the colour, font and enable setters.
        /// </summary>
        private string MakeCheckBox( Hashtable prop )
        {
            string str;

            str = Convertor.AddIndentation(2) + "self." + prop["Name"] + " = wx.CheckBox(" + GetParent( prop) + ", -1, '"+ConvBase.Quote((string)prop["Text"])+"', " + GetLocation( prop) + ", (" + (string)prop["Width"] + ", " + (string)prop["Height"] + "))" + Environment.NewLine;
            str += AddCommon( prop );
            // A missing key gives null and writes no SetValue call.
            if( (string)prop["Value"] != null )
                str += Convertor.AddIndentation(2) + "self." + prop["Name"] + "." + AddValue( (string)prop["Value"] ) + Environment.NewLine;
            str += Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Same as MakeCheckBox, but creates a wx.RadioButton.
        /// </summary>
        private string MakeRadioButton( Hashtable prop )
        {
            string str;

            str = Convertor.AddIndentation(2) + "self." + prop["Name"] + " = wx.RadioButton(" + GetParent( prop) + ", -1, '" + ConvBase.Quote((string)prop["Text"]) + "', " + GetLocation( prop) + ", (" + (string)prop["Width"] + ", " + (string)prop["Height"] + "))" + Environment.NewLine;
            str += AddCommon( prop );
            if( (string)prop["Value"] != null )
                str += Convertor.AddIndentation(2) + "self." + prop["Name"] + "." + AddValue( (string)prop["Value"] ) + Environment.NewLine;
            str += Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Writes the items as a self.&lt;Name&gt;_list attribute first, because the wx.ListBox
        /// call on the next line passes that attribute as its choices.
        /// </summary>
        private string MakeListBox( Hashtable prop )
        {
            string str;

            // Convertor.List2String receives the raw Items text. Its output is assigned directly
            // as a Python expression.
            str = Convertor.AddIndentation(2) + "self."+prop["Name"] + "_list = " + Convertor.List2String((string)prop["Items"]) + Environment.NewLine;
            str += Convertor.AddIndentation(2) + "self." + prop["Name"] + " = wx.ListBox(" + GetParent( prop) + ", -1, " + GetLocation( prop) + ", ("
                       + (string)prop["Width"] + ", " + (string)prop["Height"] + "), self."+prop["Name"] + "_list)" + Environment.NewLine;

            str += AddCommon( prop );

            str += Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Like MakeListBox, but the control also takes the quoted Text as its initial value before
        /// the position argument.
        /// </summary>
        private string MakeComboBox( Hashtable prop)
        {
            string str;

            str = Convertor.AddIndentation(2) + "self." + prop["Name"] + "_list = " + Convertor.List2String((string)prop["Items"]) + "\n";
            str += Convertor.AddIndentation(2) + "self." + prop["Name"] + " = wx.ComboBox(" + GetParent( prop) + ", -1, '" + ConvBase.Quote((string)prop["Text"]) + "', " + GetLocation( prop)
                      + ", (" + (string)prop["Width"] + ", " + (string)prop["Height"] + "), self." +prop["Name"] + "_list)" + Environment.NewLine;

            str += AddCommon( prop );

            str += Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Writes a wx.Gauge whose range is the Max property, then sets its current position from
        /// Value.
        /// </summary>
        private string MakeProgressBar( Hashtable prop )
        {
            string str;

            // Max is concatenated without a cast. A missing key therefore adds empty text, because
            // C# string concatenation turns null into "".
            str = Convertor.AddIndentation(2) + "self." + prop["Name"] + " = wx.Gauge(" + GetParent( prop) + ", -1, " + prop["Max"] + ", " + GetLocation( prop ) + ", (" + (string)prop["Width"] + ", " + (string)prop["Height"] + "))" + Environment.NewLine;
            str += AddCommon( prop );
            // The SetValue line is always written, unlike the optional SetValue in CheckBox and
            // RadioButton.
            str += Convertor.AddIndentation(2) + "self." + prop["Name"] + ".SetValue(" + prop["Value"] + ")" + Environment.NewLine;

            str += Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Writes a bitmap attribute and a wx.StaticBitmap that shows it. How the bitmap is made
        /// depends on the Image property.
        /// </summary>
        private string MakePictureBox( Hashtable prop )
        {
            string str = "";
            string img_file;

            // When there is no Image key, the method returns an empty string, so no Python is
            // written for this picture box at all.
            if ( !prop.ContainsKey( "Image" ) )
                return "";

            // An empty Image path gives a blank bitmap of the control's width and height. Any
            // other value is read from disk below.
            if ( (string)prop["Image"] != "" )
            {
                // The image file is opened at export time only to find its format. Image.FromFile
                // throws if the path does not exist or is not a readable image.
                System.Drawing.Image img = System.Drawing.Image.FromFile( (string)prop["Image"] );
                string format = ConvBase.GetImageFormat( img.RawFormat, (string)prop["Image"] );
                // The file stays locked while the Image is open, so it is released as soon as the
                // format is known.
                img.Dispose();
                // The script refers to the bitmap by a relative name built from the control name.
                // For example, Name "pic1" with format "png" gives 'pic1img.png', resolved against
                // the script's working directory at run time.
                img_file = prop["Name"] + "img." + format;
                str = Convertor.AddIndentation(2) + "self." + prop["Name"] + "_bmp = wx.Bitmap('" + img_file + "')" + Environment.NewLine;
                str += Convertor.AddIndentation(2) + "self." + prop["Name"] + "_bmp.LoadFile('" + img_file + "', "
                             + Convertor.GetBitmapType(format) + ")" + Environment.NewLine;
            }
            else
            {
                // wx.EmptyBitmap takes the width and height text exactly as written in the
                // properties.
                str += Convertor.AddIndentation(2) + "self." + prop["Name"] + "_bmp = wx.EmptyBitmap(" + (string)prop["Width"] + ", " + (string)prop["Height"] + ")" + Environment.NewLine;
            }

            str += Convertor.AddIndentation(2) + "self." + prop["Name"] + " = wx.StaticBitmap(" + GetParent( prop) + ", -1, self." + prop["Name"] + "_bmp, " + GetLocation( prop ) + ", (" + (string)prop["Width"] + ", " + (string)prop["Height"] + "))" + Environment.NewLine;
            str += AddCommon( prop );

            str += Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Writes a wx.Slider from Value, Min and Max, with a style made from orientation and tick
        /// style.
        /// </summary>
        private string MakeTrackBar( Hashtable prop )
        {
            string str;
            // The two style constants are joined with " | " so Python combines them as a bitwise
            // OR of flags.
            string options = Convertor.Orientation2String( (string)prop["Orientation"] ) +" | " +Convertor.TickStyle2String( (string)prop["TickStyle"] );

            str = Convertor.AddIndentation(2) + "self." + prop["Name"] + " = wx.Slider(" + GetParent( prop) + ", -1, " + prop["Value"] + ", " + prop["Min"] + ", " +prop["Max"] + ", " + GetLocation( prop ) + ", ("
                      + (string)prop["Width"] + ", " + (string)prop["Height"] + "), " + options + ")" + Environment.NewLine;

            str += AddCommon( prop );
            // Value is passed both to the constructor and to this SetValue call after the common
            // setters.
            str += Convertor.AddIndentation(2) + "self." + prop["Name"] + ".SetValue(" + prop["Value"] + ")" + Environment.NewLine;
            str += Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Writes a wx.calendar.CalendarCtrl with a start date, a date range and title highlight
        /// colours.
        /// </summary>
        private string MakeMonthCalendar( Hashtable prop )
        {
            string str = "";
            // The first-day-of-week flag from Convertor.Day2String is always combined with holiday
            // display and sequential month selection.
            string options = Convertor.Day2String( (string)prop["FirstDayOfWeek"] ) + " | wx.calendar.CAL_SHOW_HOLIDAYS" + " | wx.calendar.CAL_SEQUENTIAL_MONTH_SELECTION";

            // The control line below refers to dt_Today, so the DateTime2String output for "Today"
            // must be written before it.
            str += Convertor.DateTime2String( (string)prop["Today"], "Today" );

            str += Convertor.AddIndentation(2) + "self." + prop["Name"] + " = wx.calendar.CalendarCtrl(" + GetParent(prop) + ", -1, dt_Today, pos="
                       + GetLocation(prop) + ", style=" + options + ")" + Environment.NewLine;

            //Insert standard window properties
            str += AddCommon( prop );


            //Set Date Range
            str += Convertor.DateTime2String( (string)prop["MinDate"], "MinDate" );
            // dt_MinDate and dt_MaxDate are referenced by the SetDateRange line, so both
            // definitions come before it.
            str += Convertor.DateTime2String( (string)prop["MaxDate"], "MaxDate" );

            str += Convertor.AddIndentation(2) + "self." + prop["Name"] + ".SetDateRange(dt_MinDate,dt_MaxDate)" + Environment.NewLine;


            //Set Highlight Colors
            Color curColor = ConvBase.ConvColor( (string)prop["TitleBackColor"] );
            string bgcolor = "wx.Colour(" +curColor.R +", " +curColor.G +", " +curColor.B +")" + Environment.NewLine;
            curColor = ConvBase.ConvColor( (string)prop["TitleForeColor"] );
            string fgcolor = "wx.Colour(" +curColor.R +", " +curColor.G +", " +curColor.B +")" + Environment.NewLine;

            str += Convertor.AddIndentation(2) + "self." + prop["Name"] + ".SetHighlightColours(" + bgcolor + ", " + fgcolor + ")" + Environment.NewLine;

            str += Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Writes a wx.TreeCtrl with a hidden root named "Root", then adds the converted nodes
        /// beneath that root.
        /// </summary>
        private string MakeTreeView( Hashtable prop )
        {
            string str;
            string options = "style=wx.TR_DEFAULT_STYLE|wx.TR_HIDE_ROOT";

            str = Convertor.AddIndentation(2) + "self." + prop["Name"] + " = wx.TreeCtrl(" + GetParent( prop) + ", -1, " + GetLocation( prop) + ", ("
                      + (string)prop["Width"] + ", " + (string)prop["Height"] + "), " + options + ")" + Environment.NewLine;

            str += AddCommon( prop );

            // TR_HIDE_ROOT in the style hides this root, so the designer's top-level nodes look
            // like the tree's top level.
            str += Convertor.AddIndentation(2) + "self." + prop["Name"] + "_root" + " = self." + prop["Name"] + ".AddRoot(" + "\"Root\")" + Environment.NewLine;

            // ConvTree returns a plain array. The nodes are added to a temporary TreeView below so
            // that ConvTreeNodes receives a TreeNodeCollection.
            TreeNode[] tmp = ConvBase.ConvTree( (string)prop["Nodes"] );

            TreeView tmpTreeView = new TreeView();

            foreach( TreeNode tn in tmp )
            {
                tmpTreeView.Nodes.Add( tn );
            }

            // The root attribute name is passed as the parent for the top-level nodes. The
            // control's "self.Name" and "_" are passed for ConvTreeNodes to build its own names.
            str += Convertor.ConvTreeNodes( tmpTreeView.Nodes, "self." + prop["Name"] + "_root",  "self." +(string)prop["Name"], "_" );

            str += Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Writes a report-style wx.ListCtrl, inserts one column per entry in Columns, then writes
        /// one row per list item.
        /// </summary>
        private string MakeListView( Hashtable prop )
        {
            string str;
            string options = "style=wx.LC_REPORT";

            str = Convertor.AddIndentation(2) + "self." + prop["Name"] + " = wx.ListCtrl(" + GetParent(prop) + ", -1, " + GetLocation(prop) + ", ("
                    +(string)prop["Width"]+", " +(string)prop["Height"] +"), " + options + ")" + Environment.NewLine;

            str += AddCommon( prop );

            // Column indexes count from 0 in the order ConvStringArray returns them. For example,
            // "Name" and "Size" give InsertColumn(0, ...) and InsertColumn(1, ...).
            string[] columns = ConvBase.ConvStringArray( (string)prop["Columns"] );

            int i = 0;

            // Column text is placed inside double quotes as it is.
            foreach( string curColumn in columns )
            {
                str += Convertor.AddIndentation(2) + "self." + prop["Name"] + ".InsertColumn(" + i.ToString() +", \"" + curColumn +"\")" + Environment.NewLine;
                
                i++;
            }

            ListView tmpListView = new ListView();

            // The Items text is loaded into a temporary ListView so that its rows and subitems can
            // be walked as ListViewItem objects.
            ConvBase.ConvItemCollection( tmpListView.Items, (string)prop["Items"] );

            i = 0;

            // i numbers the rows and j numbers the cells within a row. For a row with three
            // subitems, the first creates and inserts a wx.ListItem, and the next two become
            // SetStringItem calls for columns 1 and 2.
            foreach( ListViewItem curItem in tmpListView.Items )
            {
                int j = 0;

                foreach( ListViewItem.ListViewSubItem sub in curItem.SubItems )
                {
                    string item_name = prop["Name"] +"_item" + i.ToString();
                    // The first subitem holds the row's main text. InsertItem returns the row
                    // index that is stored in <item>_indx, and the SetStringItem calls for the
                    // later cells use it.
                    if ( j == 0 )
                    {
                        str += Convertor.AddIndentation(2) + item_name + " = wx.ListItem()"+Environment.NewLine;
                        str += Convertor.AddIndentation(2) + item_name + ".SetText(\"" + sub.Text +"\")" + Environment.NewLine;
                        str += Convertor.AddIndentation(2) + item_name + "_indx = self." + prop["Name"] + ".InsertItem(" + item_name + ")" + Environment.NewLine;
                    }
                    else
                    {
                        // Every cell after the first is addressed by the stored row index and its
                        // column number j.
                        str += Convertor.AddIndentation(2) + "self." + prop["Name"] + ".SetStringItem(" +item_name +"_indx, "+j.ToString() +",\"" + sub.Text + "\")" + Environment.NewLine;
                    }
                    j++;
                }

                i++;
            }

            str += Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Writes a wx.StaticBox at the given position and size. Controls are not placed inside it,
        /// because GetParent always returns the panel.
        /// </summary>
        private string MakeGroupBox( Hashtable prop )
        {
            string str;

            str = Convertor.AddIndentation(2) + "self."+prop["Name"] + " = wx.StaticBox(self.panel, -1, \"" + prop["Text"] + "\", " + GetLocation( prop )
                      + ", ("+(string)prop["Width"]+", " +(string)prop["Height"] +"))" + Environment.NewLine;
            str += AddCommon( prop );

            str += Environment.NewLine;
            return str;
        }

        /// <summary>
        /// Creates a wx.FileDialog for opening files but does not show it. Dialogs get no position,
        /// size or common setters.
        /// </summary>
        private string MakeOpenDialog( Hashtable prop )
        {
            string options = "style=wx.OPEN | wx.CHANGE_DIR";
            // ConvBool turns AllowMultiple into a bool. When it is true, wx.MULTIPLE is added to
            // the style.
            bool mulitple = ConvBase.ConvBool( (string)prop["AllowMultiple"] );

            if ( mulitple )
                options += " | wx.MULTIPLE";

            // Title, directory, default file and filter are each placed inside single quotes as
            // they are.
            string str = Convertor.AddIndentation(2) + "self." + prop["Name"] + " = wx.FileDialog(self.panel, message='" + prop["TitleCaption"]
                            + "', defaultDir='" + prop["InitialDir"] + "', defaultFile='" + prop["FileName"] + "', wildcard='" + prop["Filter"]
                            + "', " + options + ")" + Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Same as MakeOpenDialog, but uses wx.SAVE instead of wx.OPEN.
        /// </summary>
        private string MakeSaveDialog( Hashtable prop )
        {
            string options = "style=wx.SAVE | wx.CHANGE_DIR";
            bool mulitple = ConvBase.ConvBool( (string)prop["AllowMultiple"] );

            if ( mulitple )
                options += " | wx.MULTIPLE";

            string str = Convertor.AddIndentation(2) + "self." + prop["Name"] + " = wx.FileDialog(self.panel, message='" + prop["TitleCaption"] + "', defaultDir='"
                      + prop["InitialDir"] + "', defaultFile='" + prop["FileName"] + "', wildcard='" + prop["Filter"] + "', " + options + ")" + Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Creates a wx.ColourDialog on the panel and, optionally, turns on its full colour
        /// chooser.
        /// </summary>
        private string MakeColorDialog( Hashtable prop )
        {
            string str = Convertor.AddIndentation(2) + "self." + prop["Name"]+ " = wx.ColourDialog(self.panel)"+Environment.NewLine;

            bool fullcolor = ConvBase.ConvBool( (string)prop["FullColor"] );

            // SetChooseFull is applied to the dialog's own colour data, so no separate data object
            // is written.
            if ( fullcolor )
                str += Convertor.AddIndentation(2) + "self." + prop["Name"] + ".GetColourData().SetChooseFull(True)" + Environment.NewLine;

            return str;
        }

        /// <summary>
        /// Builds a wx.FontData with effects, colour and initial font, and then a wx.FontDialog
        /// that uses it. The data attribute must be written before the dialog line that refers to
        /// it.
        /// </summary>
        private string MakeFontDialog( Hashtable prop )
        {
            Font newFont = ConvBase.ConvFont( (string)prop["SelectedFont"] );

            Color curColor = ConvBase.ConvColor( (string)prop["Color"] );

            string str = Convertor.AddIndentation(2) + "self." + prop["Name"] + "_data = wx.FontData()" + Environment.NewLine;

            // C# formats a bool as "True" or "False", which matches Python's boolean literals, so
            // the value can be inserted directly.
            str += Convertor.AddIndentation(2) + "self." + prop["Name"] + "_data.EnableEffects("+ConvBase.ConvBool((string)prop["ShowEffects"] )  +")"+ Environment.NewLine;

            str += Convertor.AddIndentation(2) + "self." + prop["Name"] + "_data.SetColour(wx.Colour(" +curColor.R +", " +curColor.G +", "+curColor.B+"))" + Environment.NewLine;

            // The font size uses the invariant culture for the same reason as in AddFont. Family,
            // style and weight are fixed to the defaults.
            str += Convertor.AddIndentation(2) + "self." + prop["Name"] + "_data.SetInitialFont(wx.Font(" +newFont.Size.ToString(System.Globalization.CultureInfo.InvariantCulture)+", wx.FONTFAMILY_DEFAULT, wx.FONTSTYLE_NORMAL, wx.FONTWEIGHT_NORMAL, 0, '"+newFont.Name.ToString()+"'))" + Environment.NewLine;

            str += Convertor.AddIndentation(2) + "self." + prop["Name"] + "_dlg = wx.FontDialog(self.panel, " +"self." + prop["Name"] + "_data)" + Environment.NewLine;

            return str;

        }

        /// <summary>
        /// Chooses the generator by the control's type text. The match is exact and case-sensitive,
        /// so "Button" does not match "button".
        /// </summary>
        protected override string MakeCtrl( ControlXML ctrl )
        {
            string str = "";

             switch ( ctrl.type )
            {
                case "button":
                    str = MakeButton( ctrl.prop );
                    break;
                case "textbox":
                    str = MakeTextBox( ctrl.prop );
                    break;
                case "label":
                    str = MakeLabel( ctrl.prop );
                    break;
                case "checkbox":
                    str = MakeCheckBox( ctrl.prop );
                    break;
                case "radiobutton":
                    str = MakeRadioButton( ctrl.prop );
                    break;
                case "listbox":
                    str = MakeListBox( ctrl.prop );
                    break;
                case "combobox":
                    str = MakeComboBox( ctrl.prop );
                    break;
                case "progressbar":
                    str = MakeProgressBar( ctrl.prop );
                    break;
                case "picturebox":
                    str = MakePictureBox( ctrl.prop );
                    break;
                case "trackbar":
                    str = MakeTrackBar( ctrl.prop );
                    break;
                case "calendar":
                    str = MakeMonthCalendar( ctrl.prop );
                    break;
                case "treeview":
                    str = MakeTreeView( ctrl.prop );
                    break;
                case "listview":
                    str = MakeListView( ctrl.prop );
                    break;
                case "groupbox":
                    str = MakeGroupBox( ctrl.prop );
                    break;
                case "open dialog":
                    str = MakeOpenDialog( ctrl.prop );
                    break;
                case "save dialog":
                    str = MakeSaveDialog( ctrl.prop );
                    break;
                case "color dialog":
                    str = MakeColorDialog( ctrl.prop );
                    break;
                case "font dialog":
                    str = MakeFontDialog( ctrl.prop );
                    break;
                // An unknown type returns an empty string, so that control adds nothing to the
                // script.
                default :
                    str = "";
                    break;
            }

            return str;
        }

        /// <summary>
        /// Writes the first lines of MyFrame.__init__: the wx.Frame base initialiser with caption,
        /// size and style, then the panel that every control uses as its parent.
        /// </summary>
        protected override string MakeForm(string size,   string caption,   string borderstyle,   string showintaskbar,   string stayontop,   string maximize,   string minimize )
        {
            string scode;
            string exStyle;

            // Close box, system menu and caption are always set. The five Convertor results are
            // joined with " | " as extra style flags, in a fixed order.
            exStyle = "wx.CLOSE_BOX | wx.SYSTEM_MENU | wx.CAPTION | " + Convertor.GetBorderStyle(borderstyle) + " | "+ Convertor.GetShowInTaskbar(showintaskbar) + " | " + Convertor.GetStayOnTop(stayontop) +" | "+Convertor.GetMaximizeBox(maximize) + " | " + Convertor.GetMinimizeBox(minimize);


            scode = Convertor.AddIndentation(2) + "wx.Frame.__init__(self, parent, -1, '" + ConvBase.Quote(caption) + "', wx.DefaultPosition, " + Convertor.Size2String(size) + ", style=" + exStyle + ")" + Environment.NewLine;
            // self.panel is created here, right after the frame, because every control line
            // written later passes self.panel as its parent.
            scode = scode + Convertor.AddIndentation(2)+"self.panel = wx.Panel(self, -1)" + Environment.NewLine;
            scode = scode + Environment.NewLine;

            return scode;
        }

        /// <summary>
        /// Starts the exported script and blocks until it exits. If PYTHON_PATH is set, it is used
        /// as the executable and the script path is passed as its argument.
        /// </summary>
        protected override void RunProgram()
        {
            Process thisProc    = new Process();

            // With no interpreter configured, the script file itself becomes the file to start.
            if ( Settings.PYTHON_PATH == "" )
            {
                thisProc.StartInfo.FileName = this.filename;
            }
            else
            {
                // The path is wrapped in double quotes so a path containing spaces reaches the
                // interpreter as one argument.
                thisProc.StartInfo.Arguments    = "\"" + this.filename + "\"";
                thisProc.StartInfo.FileName     = Settings.PYTHON_PATH;
            }

            try
            {
                thisProc.Start();
            }
            catch ( System.ComponentModel.Win32Exception )
            {
                // If starting fails, the process object is disposed and an error is reported. The
                // method then returns without waiting and without deleting the script file.
                thisProc.Dispose();
                ErrorHandling.ReportError( "Can't Locate Python. \nMake sure the Python location specified in the Settings Window is correct." );
                return;
            }

            // WaitForExit blocks the calling thread until the script's process ends, so the file
            // is still on disk while it runs.
            thisProc.WaitForExit();
            thisProc.Dispose();

            // The generated script is deleted only after a successful start and exit.
            File.Delete( this.filename );
        }
    }
}
