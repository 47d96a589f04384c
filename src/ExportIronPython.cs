/*
 * Turns a parsed form description into an IronPython script that rebuilds the same Windows Forms
 * window, and can launch that script with ipy. GetHeader opens a Python class derived from Form
 * and its __init__ method, MakeForm emits the window's own settings, MakeCtrl turns each
 * ControlXML into statements, and GetFooter starts the application at top level. Every statement
 * from MakeForm and the control builders is written at indentation level 2, so it only lands
 * inside __init__ when placed after the header and before the footer. Each control builder reads
 * its values from the control's property Hashtable and defers to the shared Convertor for text
 * conversions. RunProgram then runs the file named by the inherited filename and deletes it once
 * the process ends.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;

namespace guie
{
	public class ExportIronPython : ExportBase
	{
		/// <summary>
		/// Sets the inherited extension to "py", the file type of the generated script.
		/// </summary>
		public ExportIronPython(ConvBase Convertor) : base(Convertor)
		{
			extension = "py";
		}
		
		protected override string GetHeader()
		{
			// Imports the .NET assemblies through clr, then opens the class MyForm(Form); the def
			// line uses the default AddIndentation() level, and the later AddIndentation(2)
			// statements must be deeper to fall inside this method.
			string header =
"\r\n# Created with FarPy GUIE " +Settings.VERSION+ 
@"

import clr
clr.AddReference('System')
clr.AddReference('System.Windows.Forms')
clr.AddReference('System.Drawing')
from System import *
from System.Windows.Forms import *
from System.Drawing import *

class MyForm(Form):
" + Convertor.AddIndentation() + "def __init__(self):\r\n";
			return header;
		}

		protected override string GetFooter()
		{
			// The run lines have no indentation, so they execute at module level once the class
			// body ends; Application.Run(MyForm()) blocks until the window closes.
			string footer = "\t\t\r\n" +
"#---------------------------------------------------------------------------\r\n"+
"Application.EnableVisualStyles()\r\n"+
"Application.Run(MyForm())";
			return footer;
		}

		//------------------------------------
		// return Python call with a color
		//------------------------------------
		string AddGenColor(string color, string function_name)
		{
			// Builds the same Color.FromArgb(r, g, b) text as AddBackColor, but prefixed by any
			// function name, e.g. "SetColor" gives "SetColor(Color.FromArgb(r, g, b))"; a null
			// colour gives "".
			if (color != null){
				Color cl = ConvBase.ConvColor(color);
				string bc = function_name + "(Color.FromArgb("+cl.R.ToString()+", "+
											cl.G.ToString()+", "+
											cl.B.ToString()+"))";
				return bc;
			}
			return "";
		}
		
		string AddBackColor(string color)
		{
			// Only R, G and B are emitted, so any alpha the parsed colour has is dropped and the
			// Python side gets an opaque colour.
			if (color != null){
				Color cl = ConvBase.ConvColor(color);
				string bc = "BackColor = Color.FromArgb("+cl.R.ToString()+", "+
											cl.G.ToString()+", "+
											cl.B.ToString()+")";
				return bc;
			}
			return "";
		}
		
		string AddForeColor(string color)
		{
			if (color != null){
				Color cl = ConvBase.ConvColor(color);
				string fc = "ForeColor = Color.FromArgb("+cl.R.ToString()+", "+
											cl.G.ToString()+", "+
											cl.B.ToString()+ ")";
				return fc;
			}
			return "";
		}
		
		/// <summary>
		/// Produces e.g. "Font = Font('Arial', 9.75)", with a point whatever the culture.
		/// </summary>
		string AddFont(string font)
		{
			if (font != null){
				// The size uses the invariant culture because under a comma-decimal culture 9.75
				// would print as "9,75", which Python would read as two arguments.
				Font f = ConvBase.ConvFont(font);
				string fnt = "Font = Font("+"'"+f.Name.ToString()+"'"+", "+
											f.Size.ToString(System.Globalization.CultureInfo.InvariantCulture)+ ")";
				return fnt;
			}
			return "";
		}
		
		string AddEnable(string enable)
		{
			// "True" gives 1, "False" gives 0, and any other non-null text also keeps the default
			// 1; a null value emits nothing.
			if (enable != null){
				byte en = 1;
				if (enable == "True"){
					en = 1;
				}else if (enable == "False"){
					en = 0;
				}
					
				string str = "Enabled = " + en.ToString();
				return str;
			}
			
			return "";
		}
		
		string AddValue(string val)
		{
			if (val != null){
				// Same mapping as AddEnable: only the exact text "False" gives 0.
				byte v = 1;
				if (val == "True"){
					v = 1;
				}else if (val == "False"){
					v = 0;
				}
					
				string str = "Value = " + v.ToString();
				return str;
			}
			
			return "";
		}
		
		string AddCursor(string cursor)
		{
			if (cursor != null){
				// Convertor.Cursor2String supplies the right-hand side, so its output must already
				// be a valid Python expression.
				string csr = Convertor.Cursor2String(cursor);
				string str = "Cursor = " + csr;
				return str;
			}
			
			return "";
		}
		
		string AddCommon(Hashtable prop)
		{
			// Each property present in the table adds one "self.<Name>.<assignment>" line, e.g.
			// Name "btn1" with a Font gives "self.btn1.Font = Font('Arial', 9.75)"; absent
			// properties add nothing.
			string cmn = "";
			if (prop["BackColor"] != null)
				cmn +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + "." + AddBackColor((string)prop["BackColor"]) + Environment.NewLine;
				
			if (prop["ForeColor"] != null)
				cmn +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + "." + AddForeColor((string)prop["ForeColor"]) + Environment.NewLine;
				
			if (prop["Font"] != null)
				cmn +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + "." + AddFont((string)prop["Font"]) + Environment.NewLine;				
			
			if (prop["Enabled"] != null)
				cmn +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + "." + AddEnable((string)prop["Enabled"]) + Environment.NewLine;	
			
			if (prop["Cursor"] != null)
				cmn +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + "." + AddCursor((string)prop["Cursor"]) + Environment.NewLine;	
			
			// A null GroupName makes the first test true and the second false, so null and "" both
			// attach the control to the form itself; a non-empty name attaches it to
			// self.<GroupName>, which must already be assigned earlier in the script or Python
			// fails at that line.
			if (((string)prop["GroupName"] != "") && prop["GroupName"] != null)
				cmn += Convertor.AddIndentation(2) + "self." + ((string)prop["GroupName"]) + ".Controls.Add(self." + prop["Name"] + ")" + Environment.NewLine;
			else
				cmn += Convertor.AddIndentation(2) + "self.Controls.Add(self." + prop["Name"] + ")" + Environment.NewLine;
				
			return cmn;		
		}
		
		string GetParent(Hashtable prop)
		{
				// Ignores its argument and always yields the same fixed text.
				return "self.panel";
		}
		
		string GetLocation(Hashtable prop)
		{
			// The raw Location text is passed to Point2String, whose result is placed after
			// "Location=" in each constructor call.
			string pt = (string)prop["Location"];
			pt = Convertor.Point2String(pt);
			return pt;
		}
		

		//----------------------------------
		//  Make Button
		//----------------------------------
		string MakeButton(Hashtable prop)
		{
			// Example: Name "btn1", Text "OK", Width "75", Height "23" gives "self.btn1 =
			// Button(Text='OK', Location=..., Size=Size(75, 23))", then the AddCommon lines and a
			// blank line.
			return	Convertor.AddIndentation(2) + "self." + prop["Name"] + " = Button" +
					"(Text='" + ConvBase.Quote((string)prop["Text"]) +
					"', " + "Location=" + GetLocation(prop) + 
					", " + "Size=Size(" + (string)prop["Width"] +
					", " + (string)prop["Height"] +
					"))" +
					Environment.NewLine + AddCommon(prop) + Environment.NewLine;
		}
		
		//----------------------------------
		// Make Text box
		//----------------------------------
		string MakeTextBox(Hashtable prop)
		{
			// Text goes through ConvBase.Quote before being placed between single quotes; Width
			// and Height are copied as text.
			string txt = 			Convertor.AddIndentation(2) + "self." + prop["Name"] + " = TextBox" +
									"(Text='" + ConvBase.Quote((string)prop["Text"]) +
									"', " + "Location=" + GetLocation(prop) + 
									", " + "Size=Size(" + (string)prop["Width"] +
									", " + (string)prop["Height"] +
									"))" +
									Environment.NewLine;
			
			// Only the exact string "True" adds the Multiline line; any other value, including
			// null, leaves the Python default.
			if ((string)prop["Multiline"] == "True")
				txt +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + ".Multiline = 1" + Environment.NewLine; 
				
			
			txt += AddCommon(prop) + Environment.NewLine;
			return txt;
		}

		//----------------------------------
		// Make Label
		//----------------------------------
		string MakeLabel(Hashtable prop)
		{
			// Built like MakeButton, differing only in the class name.
			return 	Convertor.AddIndentation(2) + "self." + prop["Name"] + " = Label" +
					"(Text='" + ConvBase.Quote((string)prop["Text"]) +
					"', " + "Location=" + GetLocation(prop) + 
					", " + "Size=Size(" + (string)prop["Width"] +
					", " + (string)prop["Height"] +
					"))" +
				Environment.NewLine + AddCommon(prop) + Environment.NewLine;
		}
		
		//----------------------------------
		// Make CheckBox
		//----------------------------------
		string MakeCheckBox(Hashtable prop)
		{
			// Same constructor shape as the button, with the Checked line added before the common
			// lines.
			string chk =	Convertor.AddIndentation(2) + "self." + prop["Name"] + " = CheckBox" +
									"(Text='" + ConvBase.Quote((string)prop["Text"]) +
									"', " + "Location=" + GetLocation(prop) + 
									", " + "Size=Size(" + (string)prop["Width"] +
									", " + (string)prop["Height"] +
									"))" +
									Environment.NewLine;

			// A missing Value skips the Checked line; the Value text is copied into the script as
			// it stands, so it has to be a valid Python expression.
			if ((string)prop["Value"] != null)
				chk += Convertor.AddIndentation(2) + "self." + prop["Name"] + ".Checked = " + prop["Value"].ToString() + Environment.NewLine;
			
			chk += AddCommon(prop) + Environment.NewLine;
			return chk;
		}
		
		//----------------------------------
		// Make Radio Button
		//----------------------------------
		string MakeRadioButton(Hashtable prop)
		{
			string rb =		Convertor.AddIndentation(2) + "self." + prop["Name"] + " = RadioButton" +
									"(Text='" + ConvBase.Quote((string)prop["Text"]) +
									"', " + "Location=" + GetLocation(prop) + 
									", " + "Size=Size(" + (string)prop["Width"] +
									", " + (string)prop["Height"] +
									"))" +
									Environment.NewLine;

			// Follows MakeCheckBox exactly, including copying Value unchanged into the Checked
			// assignment.
			if ((string)prop["Value"] != null)
				rb += Convertor.AddIndentation(2) + "self." + prop["Name"] + ".Checked = " + prop["Value"].ToString() + Environment.NewLine;
			
			rb += AddCommon(prop) + Environment.NewLine;
			return rb;
		}
		
		//----------------------------------
		// Make ListBox
		//----------------------------------
		string MakeListBox(Hashtable prop)
		{
			string lst=	Convertor.AddIndentation(2) + "self." + prop["Name"] + " = ListBox" +
									"(Location=" + GetLocation(prop) + 
									", " + "Size=Size(" + (string)prop["Width"] +
									", " + (string)prop["Height"] +
									"))" +
									Environment.NewLine;
			// The Items line is always written, so List2String decides what an empty or missing
			// list turns into inside AddRange(...).
			lst +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + ".Items.AddRange(" + Convertor.List2String((string)prop["Items"]) + ")" + Environment.NewLine;
			
			lst += AddCommon(prop) + Environment.NewLine;
			return lst;
		}
		
		//----------------------------------
		// Make ComboBox
		//----------------------------------
		string MakeComboBox(Hashtable prop)
		{
			string cmb=		Convertor.AddIndentation(2) + "self." + prop["Name"] + " = ComboBox" +
									"(Text='" + ConvBase.Quote((string)prop["Text"]) +
									"', " + "Location=" + GetLocation(prop) + 
									", " + "Size=Size(" + (string)prop["Width"] +
									", " + (string)prop["Height"] +
									"))" +
									Environment.NewLine;
			// As in MakeListBox, the Items line is written whether or not the Text is set.
			cmb +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + ".Items.AddRange(" + Convertor.List2String((string)prop["Items"]) + ")" + Environment.NewLine;
			
			cmb += AddCommon(prop) + Environment.NewLine;
			return cmb;
		}
		
		//----------------------------------
		// Make ProgressBar
		//----------------------------------
		string MakeProgressBar(Hashtable prop)
		{
			// Maximum is given in the constructor, so the range exists before the Value line
			// assigns the current position.
			string pbar =		Convertor.AddIndentation(2) + "self." + prop["Name"] + " = ProgressBar" +
									"(Maximum=" + prop["Max"] +
									", " + "Location=" + GetLocation(prop) + 
									", " + "Size=Size(" + (string)prop["Width"] +
									", " + (string)prop["Height"] +
									"))" +
									Environment.NewLine;
			// Here AddCommon runs before the Value line, so the bar is already added to its
			// container when Value is set; Value is copied raw, so it must be Python text.
			pbar += AddCommon(prop);
			
			pbar +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + ".Value = " + prop["Value"] + Environment.NewLine;
			
			pbar +=  Environment.NewLine;
			return pbar;
		}
		
		//----------------------------------
		// Make PictureBox
		//----------------------------------
		string MakePictureBox(Hashtable prop)
		{
			string pBox = string.Empty;
			
			// Without an Image key the method returns "" and the control is left out of the script
			// altogether, with no Controls.Add line.
			if (prop.ContainsKey("Image") != true)
				return string.Empty;
			
			if ((string)prop["Image"] != "")
			{
				// The file is loaded and disposed at once only to check it opens; a missing or
				// unreadable image makes Image.FromFile throw here, before any script text is
				// produced.
				System.Drawing.Image img = System.Drawing.Image.FromFile((string)prop["Image"]);
				img.Dispose();
				
				// The image is kept in its own attribute, e.g. "self.pic1_img", and the path goes
				// through ConvBase.Quote before being put between single quotes.
				pBox +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + "_img = Image.FromFile('" + ConvBase.Quote((string)prop["Image"]) + "')" + 
					Environment.NewLine;
			}else{
				// An empty Image value sets the attribute to None, so the later .Image assignment
				// clears the picture instead of loading one.
				pBox +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + "_img = None" + 
					Environment.NewLine;
			}

			pBox +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + " = PictureBox" +
				"(Location=" + GetLocation(prop) + 
				", " + "Size=Size(" + (string)prop["Width"] +
				", " + (string)prop["Height"] +
				"))" + 
				Environment.NewLine;
			
			// This line reads the _img attribute, so it has to come after both branches above have
			// defined it.
			pBox +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + ".Image = self." + prop["Name"] + "_img" + Environment.NewLine;
			
			pBox += AddCommon(prop);
			pBox += Environment.NewLine;
			return pBox;
		}
		
		//----------------------------------
		// Make TrackBar
		//----------------------------------
		string MakeTrackBar(Hashtable prop)
		{
			// Minimum and Maximum go into the constructor and Value gets its own later line, so
			// the range is set before the position.
			string trkBar=	Convertor.AddIndentation(2) + "self." + prop["Name"] + " = TrackBar" +
									"(Minimum=" + prop["Min"] +
									", " + "Maximum=" + prop["Max"] +
									", " + "Location=" + GetLocation(prop) + 
									", " + "Size=Size(" + (string)prop["Width"] +
									", " + (string)prop["Height"] +
									"))" +
									Environment.NewLine;
			
			trkBar +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + ".Value = " + prop["Value"] + Environment.NewLine;
			// Orientation and TickStyle are mapped by the Convertor into Python enum expressions;
			// both lines are always written.
			trkBar +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + ".Orientation = " + Convertor.Orientation2String((string)prop["Orientation"]) + Environment.NewLine;
			trkBar +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + ".TickStyle = " + Convertor.TickStyle2String((string)prop["TickStyle"]) + Environment.NewLine;
			
			trkBar += AddCommon(prop) + Environment.NewLine;
			return trkBar;
		}
		
		
		//----------------------------------
		// Make MonthCalendar
		//----------------------------------
		string MakeMonthCalendar(Hashtable prop)
		{
			// No Size is passed, so the calendar takes its default size.
			string cal =		Convertor.AddIndentation(2) + "self." + prop["Name"] + " = MonthCalendar" +
									"(Location=" + GetLocation(prop) + ")" +
									Environment.NewLine;
				
			cal +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + ".FirstDayOfWeek = " + Convertor.Day2String((string)prop["FirstDayOfWeek"]) + Environment.NewLine;
			// The next line reads dt_Today, so the text DateTime2String returns for "Today" has to
			// define that name; the same pairing holds for MinDate and MaxDate below.
			cal += Convertor.DateTime2String((string)prop["Today"], "Today");
			cal +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + ".TodayDate = dt_Today" + Environment.NewLine;
			cal += Convertor.DateTime2String((string)prop["MinDate"], "MinDate");
			cal +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + ".MinDate = dt_MinDate" + Environment.NewLine;
			cal += Convertor.DateTime2String((string)prop["MaxDate"], "MaxDate");
			cal +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + ".MaxDate = dt_MaxDate" + Environment.NewLine;
			// Title colours are passed by RGB as in AddCommon, so a colour with no name keeps it.
			Color back = ConvBase.ConvColor((string)prop["TitleBackColor"]), fore = ConvBase.ConvColor((string)prop["TitleForeColor"]);
			// A missing title colour is still passed to ConvColor, since these lines are not
			// guarded by a null check as in AddCommon.
			cal +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + ".TitleBackColor = Color.FromArgb(" + back.R + ", " + back.G + ", " + back.B + ")" + Environment.NewLine;
			cal +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + ".TitleForeColor = Color.FromArgb(" + fore.R + ", " + fore.G + ", " + fore.B + ")" + Environment.NewLine;
			
			cal += AddCommon(prop) + Environment.NewLine;
			return cal;
		}
		
		//----------------------------------
		// Make TreeView
		//----------------------------------
		string MakeTreeView(Hashtable prop)
		{
			// The tree nodes are emitted after the constructor and before AddCommon, so they are
			// built before the view is added to its container.
			string tree =		Convertor.AddIndentation(2) + "self." + prop["Name"] + " = TreeView" +
									"(Location=" + GetLocation(prop) + 
									", " + "Size=Size(" + (string)prop["Width"] +
									", " + (string)prop["Height"] +
									"))" +
									Environment.NewLine;
									
			// The parsed node array is attached to a throwaway TreeView so ConvTreeNodes receives
			// a TreeNodeCollection rather than an array.
			TreeNode[] ta = ConvBase.ConvTree((string)prop["Nodes"]);
			TreeView tv = new TreeView();
			foreach (TreeNode t in ta)
				tv.Nodes.Add(t);
				
			tree += Convertor.ConvTreeNodes(tv.Nodes, "self." + prop["Name"], "self." + (string)prop["Name"], "_");
			
			tree += AddCommon(prop) + Environment.NewLine;
			return tree;
		}
		
		
		//----------------------------------
		// Make ListView
		//----------------------------------
		string MakeListView(Hashtable prop)
		{
			// The view is fixed to View.Details, which is the view that shows the columns added
			// below.
			string lst=	Convertor.AddIndentation(2) + "self." + prop["Name"] + " = ListView" +
									"(View=View.Details, " + 
									"Location=" + GetLocation(prop) + 
									", " + "Size=Size(" + (string)prop["Width"] +
									", " + (string)prop["Height"] +
									"))" +
									Environment.NewLine;
			
			string[] cols = ConvBase.ConvStringArray((string)prop["Columns"]);
			foreach (string c in cols)
			{
				// Each column header text is placed between double quotes as it stands.
				lst +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + ".Columns.Add(\"" + c + "\")" + Environment.NewLine;
			}
			
			if (prop["Items"] != null)
			{
				// A temporary ListView gives ConvItemCollection a real item collection to fill,
				// which the loop below walks.
				ListView lv = new ListView();
				
				ConvBase.ConvItemCollection(lv.Items, (string)prop["Items"]);
				
				int i=0;int j=0;
				string item = "";
				foreach (ListViewItem li in lv.Items)
				{
					j=0;
					// Row variables are plain locals named "<Name>_item<i>", e.g. lv1_item0,
					// lv1_item1; sub-items add their index j, so row 0's second sub-item is
					// lv1_item02.
					item = prop["Name"] + "_item" + i.ToString();
					lst +=  Convertor.AddIndentation(2) + item + " = ListViewItem()" + Environment.NewLine;
					lst +=  Convertor.AddIndentation(2) + item + ".Text = \"" + li.Text + "\"" + Environment.NewLine;
					// The row is added to the view before its sub-items are appended, which works
					// because the same Python object is then updated in place.
					lst +=  Convertor.AddIndentation(2) + "self." + prop["Name"] + ".Items.Add(" + item + ")" + Environment.NewLine;
					
					foreach (ListViewItem.ListViewSubItem si in li.SubItems)
					{
						// Entry 0 is the row's own text, already set as .Text; it keeps its number.
						if (si == li.SubItems[0])
						{
							j++;
							continue;
						}
						string subitem = item + j.ToString();
						lst +=  Convertor.AddIndentation(2) + subitem + " = ListViewItem.ListViewSubItem()" + Environment.NewLine;
						lst +=  Convertor.AddIndentation(2) + subitem + ".Text = \"" + si.Text + "\"" + Environment.NewLine;
						lst +=  Convertor.AddIndentation(2) + item + ".SubItems.Add(" + subitem + ")" + Environment.NewLine;
						j++;
					}
					
					i++;
				}
			}
			
			lst += AddCommon(prop) + Environment.NewLine;
			return lst;
		}
		
		//----------------------------------
		// Make GroupBox
		//----------------------------------
		string MakeGroupBox(Hashtable prop)
		{
			// Unlike the other controls, Text here goes between double quotes and does not pass
			// through ConvBase.Quote.
			string grp=	Convertor.AddIndentation(2) + "self." + prop["Name"] + " = GroupBox" +
									"(Text=\"" + prop["Text"] + "\"" +
									", " + "Location=" + GetLocation(prop) + 
									", " + "Size=Size(" + (string)prop["Width"] +
									", " + (string)prop["Height"] +
									"))" +
									Environment.NewLine;
			
			// A group box gets AddCommon too, so it is itself added to the form or to another
			// group.
			grp += AddCommon(prop) + Environment.NewLine;
			return grp;
		}
		
		//----------------------------------
		// Make OpenFileDialog
		//----------------------------------		
		string MakeOpenDialog(Hashtable prop)
		{
			// Dialogs get no AddCommon call, so they are only created as attributes and never
			// added to Controls.
			string dlg = Convertor.AddIndentation(2) + "self." + prop["Name"] + " = OpenFileDialog" +
										"(Multiselect=" + ((string)prop["AllowMultiple"]) +
										", Title='" + prop["TitleCaption"] +
										"', InitialDirectory='" + prop["InitialDir"] +
										"', FileName='" + prop["FileName"] +
										"', Filter='" + prop["Filter"] +
										"')" +
										Environment.NewLine;
			return dlg;
		}
		
		//----------------------------------
		// Make SaveFileDialog
		//----------------------------------		
		string MakeSaveDialog(Hashtable prop)
		{
			string dlg = Convertor.AddIndentation(2) + "self." + prop["Name"] + " = SaveFileDialog" +
										"(Title='" + prop["TitleCaption"] +
										"', InitialDirectory='" + prop["InitialDir"] +
										"', FileName='" + prop["FileName"] +
										"', Filter='" + prop["Filter"] +
										"')" +
										Environment.NewLine;
			return dlg;
		}
		
		//----------------------------------
		// Make Color Dialog
		//----------------------------------
		string MakeColorDialog(Hashtable prop)
		{
			// FullColor is copied unchanged into FullOpen, like the other dialog flags.
			string dlg = 	Convertor.AddIndentation(2) + "self." + prop["Name"] + " = ColorDialog(" +
										"FullOpen=" + ((string)prop["FullColor"]) +
										")" +
										Environment.NewLine;
			return dlg;
		}
		
		//----------------------------------
		// Make FontDialog
		//----------------------------------
		string MakeFontDialog(Hashtable prop)
		{
			// Both SelectedFont and Color are converted first, then written as Color.FromArgb(r,
			// g, b) and Font('<name>', <size>) in the same forms AddColor and AddFont use.
			Font f = ConvBase.ConvFont((string)prop["SelectedFont"]);
			Color cl = ConvBase.ConvColor((string)prop["Color"]);
			string dlg = 	Convertor.AddIndentation(2) + "self." 	+ prop["Name"] + 
									" = FontDialog(ShowEffects=" + ((string)prop["ShowEffects"]) +
									", Color=Color.FromArgb(" + cl.R.ToString() + ", "+cl.G.ToString() + ", "+cl.B.ToString() +
									"), Font=Font('" + f.Name +
									"', " + f.Size.ToString(System.Globalization.CultureInfo.InvariantCulture) +
									"))" + 
									Environment.NewLine;
			return dlg;
		}
		
		
		//----------------------------------
		// Make Control
		//----------------------------------
		protected override String MakeCtrl(ControlXML ctrl)
		{
			string ctrl_str = "";
			// Any type not listed here leaves ctrl_str empty, so that control adds nothing to the
			// script.
			switch (ctrl.type)
			{
				case "button": 		ctrl_str = MakeButton(ctrl.prop); break;
				case "textbox": 	ctrl_str = MakeTextBox(ctrl.prop); break;
				case "label": 		ctrl_str = MakeLabel(ctrl.prop); break;
				case "checkbox": 	ctrl_str = MakeCheckBox(ctrl.prop); break;
				case "radiobutton": ctrl_str = MakeRadioButton(ctrl.prop); break;
				case "listbox": 	ctrl_str = MakeListBox(ctrl.prop); break;
				case "combobox": 	ctrl_str = MakeComboBox(ctrl.prop); break;
				case "progressbar": ctrl_str = MakeProgressBar(ctrl.prop); break;
				case "picturebox": 	ctrl_str = MakePictureBox(ctrl.prop); break;
				case "trackbar": 	ctrl_str = MakeTrackBar(ctrl.prop); break;
				case "calendar": 	ctrl_str = MakeMonthCalendar(ctrl.prop); break;
				case "treeview": 	ctrl_str = MakeTreeView(ctrl.prop); break;
				case "listview": 	ctrl_str = MakeListView(ctrl.prop); break;
				case "groupbox": 	ctrl_str = MakeGroupBox(ctrl.prop); break;
				case "open dialog": ctrl_str = MakeOpenDialog(ctrl.prop); break;
				case "save dialog": ctrl_str = MakeSaveDialog(ctrl.prop); break;
				case "color dialog":ctrl_str = MakeColorDialog(ctrl.prop); break;
				case "font dialog": ctrl_str = MakeFontDialog(ctrl.prop); break;
			}
			
			return ctrl_str;
		}
		
		//----------------------------------
		// Make Main Form
		//----------------------------------
		protected override string MakeForm(string size, string caption, string borderstyle, string showintaskbar, string stayontop, string maximize, string minimize)
		{
			// Each window setting is produced by its own Convertor helper; the caption is written
			// between double quotes without Quote.
			string form =  Convertor.AddIndentation(2) + "self.MaximizeBox = " 		+ Convertor.GetMaximizeBox(maximize) + Environment.NewLine +
			  				Convertor.AddIndentation(2) + "self.MinimizeBox = " 		+ Convertor.GetMinimizeBox(minimize) + Environment.NewLine +
							Convertor.AddIndentation(2) + "self.ShowInTaskbar = " 	+ Convertor.GetShowInTaskbar(showintaskbar) + Environment.NewLine +
							Convertor.AddIndentation(2) + "self.TopMost = " 	+ Convertor.GetStayOnTop(stayontop) + Environment.NewLine +
			  				Convertor.AddIndentation(2) + "self.FormBorderStyle = " + Convertor.GetBorderStyle(borderstyle) + Environment.NewLine +
							Convertor.AddIndentation(2) + "self.Size = " 			+ Convertor.Size2String(size) + Environment.NewLine +
							Convertor.AddIndentation(2) + "self.Text = \"" + caption + "\"" + Environment.NewLine;
			
			// The extra newline leaves a blank line between the form settings and the first
			// control.
			return form + Environment.NewLine;
		}
		

		//----------------------------------
		// Running Python Program
		//----------------------------------
		protected override void RunProgram()
		{
			Process proc = new Process();
			// An empty path stops before any process starts, so nothing runs and the script file
			// is not deleted.
			if (Settings.IRONPYTHON_PATH == "")
			{
				ErrorHandling.ReportError("Please specify IronPython's location in the Settings Window.");
				return;
			}
			// The script path is wrapped in double quotes so a path with spaces arrives as one
			// argument.
			proc.StartInfo.Arguments = "\"" + filename + "\"";
			proc.StartInfo.FileName = Settings.IRONPYTHON_PATH;
			
			try{
				proc.Start();
			}catch(System.ComponentModel.Win32Exception){
				proc.Dispose();
				ErrorHandling.ReportError("Can't Locate IronPython (ipy.exe). \nMake sure the IronPython location specified in the Settings Window is correct.");				
				return;
			}
			// WaitForExit blocks the calling thread until the Python window closes; only then is
			// the temporary script deleted.
			proc.WaitForExit();
			proc.Dispose();

			System.IO.File.Delete(filename);
		}
	}
}
