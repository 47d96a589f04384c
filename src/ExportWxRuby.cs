/*
 * Turns a designed form into a runnable wxRuby script. GetHeader opens a Ruby Frame subclass and
 * its initialize method, MakeForm emits the super call and the @panel, MakeCtrl emits the lines
 * for one control, and GetFooter closes both blocks and adds the App subclass and main loop. The
 * pieces only form valid Ruby when joined as header, form, controls, then footer, because the
 * header leaves initialize open and the footer closes it. Each control method writes a constructor
 * line, then setter lines from AddCommon that address the control's @Name instance variable.
 * RunProgram launches the written script and deletes it once the process exits.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace guie
{
	public class ExportWxRuby : ExportBase
	{
		/// <summary>
		/// The converter is handed to the base class and reached below as Convertor for the list,
		/// point, size and style conversions; extension marks the output as a Ruby file.
		/// </summary>
		public ExportWxRuby(ConvBase Convertor) : base(Convertor)
		{
			extension = "rb";
		}
		protected override string GetHeader()
		{
			// The header stops inside def initialize(title), so all form and control lines that
			// follow run in the frame's constructor.
			string header = "\r\n# Created with FarPy GUIE " + Settings.VERSION.ToString() + 
						  "\r\n\r\nrequire 'wxruby'\r\ninclude Wx\r\n\r\n" + 
						  "class MyFrame < Frame" + "\r\n" + "  def initialize(title)\r\n";
			return header;
		}
		protected override string GetFooter()
		{
			string footer = "";

			// The first end closes initialize and the second closes MyFrame; RbApp then builds the
			// frame with an empty title, which does not matter because MakeForm passes the caption
			// to super directly.
			footer += "\t\t\r\n"+ 
					  "    end\r\n"+ 
					  "end\r\n"+ 
					  "#---------------------------------------------------------------------------\r\n"+ 
					  "class RbApp < App\r\n"+ 
					  "  def on_init\r\n"+ 
					  "    frame = MyFrame.new('')\r\n"+ 
					  "    frame.show(TRUE)\r\n"+ 
					  "  end\r\n"+ 
					  "end\r\n"+ 
					  "\r\n"+ 
					  "app = RbApp.new\r\n"+ 
					  "app.main_loop";
			return footer;
		}

		#region Make Commons

		/// <summary>
		/// Builds a colour setter call for any method name, keeping only the red, green and blue
		/// parts; for example a colour with R=255, G=0, B=0 and "set_x" gives set_x(Colour.new(255,
		/// 0, 0)). A null colour gives an empty string.
		/// </summary>
		private string AddGenColor(string color, string function_name)
		{
			if (color != null)
			{
				System.Drawing.Color col = ConvBase.ConvColor(color);
				string buff = function_name+"(Colour.new("+col.R.ToString() + 
							  ", " + col.G.ToString() + ", " + col.B.ToString() + "))";
				return buff;
			}
			else return "";
		}
		/// <summary>
		/// Same pattern as AddGenColor with the method fixed to set_background_colour.
		/// </summary>
		private string AddBackColor(string color)
		{
			if (color != null)
			{
				System.Drawing.Color col = ConvBase.ConvColor(color);
				string buff = "set_background_colour(Colour.new(" + col.R.ToString() + 
							  ", " + col.G.ToString() + ", " + col.B.ToString() + "))";
				return buff;
			}
			else return "";
		}
		/// <summary>
		/// Same pattern with the method fixed to set_foreground_colour.
		/// </summary>
		private string AddForeColor(string color)
		{
			if (color != null)
			{
				System.Drawing.Color col = ConvBase.ConvColor(color);
				string buff = "set_foreground_colour(Colour.new(" + col.R.ToString() + 
							  ", " + col.G.ToString() + ", " + col.B.ToString() + "))";
				return buff;
			}
			else return "";
		}
		private string AddFont(string font)
		{
			if (font != null)
			{
				Font fnt = ConvBase.ConvFont(font);
				// InvariantCulture keeps the decimal point, so a size of 8.25 stays 8.25 instead
				// of 8,25, which Ruby would read as two arguments. Only the size and face name
				// carry over; family, style and weight are fixed.
				string buff = "set_font(Font.new(" + fnt.Size.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", FONTFAMILY_DEFAULT, FONTSTYLE_NORMAL, FONTWEIGHT_NORMAL, FALSE, '"+ fnt.Name.ToString() + "'))";
				return buff;
			}
			else return "";
		}
		private string AddEnable(string enable)
		{
			if (enable != null)
			{
				// Upper-casing turns the stored "True" or "False" into TRUE or FALSE, the same
				// constants the footer uses for show.
				string buff = "enable(" + enable.ToUpper() + ")";
				return buff;
			}
			else return "";
		}
		private string AddValue(string val)
		{
			if (val != null)
			{
				// Any non-null value other than exactly "False" ends up as 1, so "true" in lower
				// case or any other text also yields set_value(1).
				byte value= 1; ;
				if (val == "True")
					value = 1;
				else if (val == "False")
					value = 0;
				string buff = "set_value(" + value.ToString() + ")";
				return buff;
			}
			else return "";
		}
		private string AddCursor(string cursor)
		{
			return "";
		}
		//Common properties for every control sorted in the Hashtable
		//To avoid repetition.
		private string AddCommon(Hashtable prop)
		{
			// Each present property becomes its own line addressed to @Name, so this must be
			// appended after the constructor line that assigns that variable. Missing or null
			// properties add nothing, and Cursor never adds text because AddCursor returns an
			// empty string and its result is not used.
			string buff="";
			
			if ((string)prop[ "BackColor"] != null)
				buff += "\t\t@" + prop[ "Name"] + "." + AddBackColor((string)prop[ "BackColor"]) + System.Environment.NewLine;

			if ((string)prop[ "ForeColor"]!=null)
				buff += "\t\t@" + prop[ "Name"] + "." + AddForeColor((string)prop[ "ForeColor"])+
						System.Environment.NewLine;

			if ((string)prop[ "Font"]!=null)
				buff += "\t\t@" + prop[ "Name"] + "." + AddFont((string)prop[ "Font"]) +
						System.Environment.NewLine;

			if ((string)prop[ "Enabled"]!=null)
				buff += "\t\t@" + prop[ "Name"] + "." + AddEnable((string)prop[ "Enabled"])+
						System.Environment.NewLine;

			if ((string)prop[ "Cursor"]!=null)
				AddCursor((string)prop[ "Cursor"]);

			return buff;
		}
		private string GetParent(Hashtable prop)
		{
			// Every control is parented to the @panel made in MakeForm, so the form text must come
			// before any control text.
			return "@panel";
		}
		/// <summary>
		/// The returned text is placed directly after Point.new by every caller, so it has to be a
		/// complete argument list.
		/// </summary>
		private string GetLocation(Hashtable prop)
		{
			//Fix Up the Location
			string loc = (string)prop[ "Location"];

			Point pnt = ConvBase.ConvPoint(loc);
			pnt = new Point(pnt.X+Settings.CTRL_OFFSET_X, pnt.Y+Settings.CTRL_OFFSET_Y);
			Convertor.Point2String(pnt.ToString());

			// Only this conversion of the Location string as stored reaches the returned value.
			loc = Convertor.Point2String(loc.ToString());

			return loc;
		}
		#endregion

		#region Make Controls
		//Makes a Button
		private string MakeButton(Hashtable prop)
		{
			
			// An id of -1 leaves the id choice to wx. The caption goes through ConvBase.Quote
			// before being wrapped in single quotes, while Width and Height are inserted as the
			// raw property strings.
			string buff = "\t\t@" + prop[ "Name"] + 
						  " = Button.new(" + GetParent(prop) + ", -1, '" + ConvBase.Quote((string)prop[ "Text"]) + "', Point.new" + 
						  GetLocation(prop) + ", Size.new(" + (string)prop[ "Width"] + ", " + 
						  (string)prop[ "Height"] + "))" + System.Environment.NewLine;

			buff += AddCommon(prop);

			// A blank line separates this control's block from the next one.
			buff += System.Environment.NewLine;
			return buff;
		}
		//Makes a Text Box
		private string MakeTextBox(Hashtable prop)
		{
			string buff = "\t\t@" + prop[ "Name"] + 
						  " = TextCtrl.new(" + GetParent(prop) + ", -1, '" + ConvBase.Quote((string)prop[ "Text"]) + 
						  "', Point.new" + GetLocation(prop) + ", "+
						  "size=Size.new(" + (string)prop[ "Width"] + ", " + 
						  (string)prop[ "Height"] + ")";
			
			// Only the exact string "True" adds TE_MULTILINE. In Ruby, size= and style= inside the
			// argument list are local assignments whose values are passed by position.
			if ((string)prop[ "Multiline"] == "True")
				buff += ", style=TE_MULTILINE";
			buff +=")"+ System.Environment.NewLine;

			buff += AddCommon(prop);

			buff += System.Environment.NewLine;
			return buff;
		}
		//Makes a Label
		private string MakeLabel(Hashtable prop)
		{
			string buff = "\t\t@" + prop[ "Name"] + 
						  " = StaticText.new(" + GetParent(prop) + ", -1, '" + ConvBase.Quote((string)prop[ "Text"]) + 
						  "', Point.new" + GetLocation(prop) + ", Size.new(" + 
						  (string)prop[ "Width"] + ", " + (string)prop[ "Height"] + "))" +
						  System.Environment.NewLine;

			buff += AddCommon(prop);

			buff += System.Environment.NewLine;
			return buff;
		}
		//Makes a Check Box
		private string MakeCheckBox(Hashtable prop)
		{
			string buff = "\t\t@" + prop[ "Name"] + 
						  " = CheckBox.new(" + GetParent(prop) + ", -1, '" + ConvBase.Quote((string)prop[ "Text"])+ "', Point.new" + 
						  GetLocation(prop) + ", Size.new(" + (string)prop[ "Width"] + ", " + 
						  (string)prop[ "Height"] + "))" + System.Environment.NewLine;

			buff += AddCommon(prop);
			// The checked state is written after the common properties and only when Value is
			// present.
			if ((string)prop[ "Value"]!=null)
				buff += "\t\t@" + prop[ "Name"] + "." + AddValue((string)prop[ "Value"])+
						System.Environment.NewLine;
			buff += System.Environment.NewLine;
			return buff;
		}
		//Makes a Radio Button
		private string MakeRadioButton(Hashtable prop)
		{
			string buff = "\t\t@" + prop[ "Name"] + 
						  " = RadioButton.new(" + GetParent(prop) + ", -1, '" + ConvBase.Quote((string)prop[ "Text"]) + 
						  "', Point.new" + GetLocation(prop) + ", Size.new(" + 
						  (string)prop[ "Width"] + ", " + (string)prop[ "Height"] + "))" +
						  System.Environment.NewLine;

			buff += AddCommon(prop);
			if ((string)prop[ "Value"]!=null)
				buff += "\t\t@" + prop[ "Name"] + "." + AddValue((string)prop[ "Value"])+
						System.Environment.NewLine;
			buff += System.Environment.NewLine;
			return buff;
		}
		//Makes a List Box
		private string MakeListBox(Hashtable prop)
		{
			// The items go into a plain local variable, not an instance variable, and are passed
			// as the last constructor argument.
			string buff = "\t\t" + prop[ "Name"] + "_list = " + 
						  Convertor.List2String((string)prop[ "Items"]) + System.Environment.NewLine;
			buff += "\t\t@" + prop[ "Name"] + " = ListBox.new(" + GetParent(prop) + 
						  ", -1, Point.new" + 
						  GetLocation(prop) + ", Size.new(" + (string)prop[ "Width"] + ", " + 
						  (string)prop[ "Height"] + "), "+ prop[ "Name"] +"_list)"+ 
						  System.Environment.NewLine;

			buff += AddCommon(prop);

			buff += System.Environment.NewLine;
			return buff;
		}
		//Makes a Combo Box
		private string MakeComboBox(Hashtable prop)
		{
			string buff = "\t\t" + prop[ "Name"] + "_list = " + 
						  Convertor.List2String((string)prop[ "Items"]) + "\n";
			buff += "\t\t@" + prop[ "Name"] + " = ComboBox.new(" + GetParent(prop) + ", -1, '" +
						  ConvBase.Quote((string)prop["Text"]) + "', Point.new" +
						  GetLocation(prop) + ", Size.new(" + (string)prop[ "Width"] + ", " + 
						  (string)prop[ "Height"] + "), "+ prop[ "Name"] +"_list)"+
						  System.Environment.NewLine;

			buff += AddCommon(prop);

			buff += System.Environment.NewLine;
			return buff;
		}
		//Makes a Progress Bar
		private string MakeProgressBar(Hashtable prop)
		{
			// Max is given as the gauge range. Value is applied afterwards with set_value, and a
			// missing key concatenates as empty text, giving set_value().
			string buff = "\t\t@" + prop[ "Name"] + 
						  " = Gauge.new(" + GetParent(prop) + ", -1, " + prop[ "Max"] +
						  ", Point.new" +GetLocation(prop) + ", "+
						  "Size.new(" + (string)prop[ "Width"] + ", " + (string)prop[ "Height"] + "))" +
						  System.Environment.NewLine;
			buff += AddCommon(prop);
			buff += "\t\t@" + prop[ "Name"] + ".set_value(" + prop[ "Value"] + ")" + System.Environment.NewLine;
			buff += System.Environment.NewLine;
			return buff;
		}
		//Makes a Picture Box
		private string MakePictureBox(Hashtable prop)
		{
			string buff = "";

			// Without an Image key nothing at all is emitted for this control, not even the
			// StaticBitmap.
			if (!prop.ContainsKey("Image"))
				return "";

			// The source file is opened only to detect its format and is disposed at once,
			// releasing it. The script then loads a file named after the control, such as pic1img.
			// followed by the detected extension, from a path relative to where it runs.
			if ((string)prop[ "Image"] != "")
			{
				Image img = Image.FromFile((string)prop[ "Image"]);
				string ext = ConvBase.GetImageFormat(img.RawFormat, (string)prop[ "Image"]);
				img.Dispose();
				string filename = prop["Name"] + "img." + ext;

				buff += "\t\t" + prop[ "Name"] + "_img = Image.new('" + filename +"')" + System.Environment.NewLine;
				buff += "\t\t" + prop[ "Name"] + "_bmp = Bitmap.new(" + prop[ "Name"] + "_img)" + System.Environment.NewLine;
			}
			else
			{
				// An empty image path yields a blank bitmap of the control's own size.
				buff += "\t\t" + prop[ "Name"] + "_bmp = Bitmap.new(" + (string)prop["Width"] + ", " + (string)prop["Height"] + ")"
						+ System.Environment.NewLine;
			}
			buff += "\t\t@" + prop[ "Name"] + " = StaticBitmap.new(" + GetParent(prop) + ", -1, " + 
					prop[ "Name"] + "_bmp, Point.new" + GetLocation(prop) + ", "+
					"Size.new(" + (string)prop[ "Width"] + ", " + (string)prop[ "Height"] + "))" +
				System.Environment.NewLine;

			buff += AddCommon(prop);

			buff += System.Environment.NewLine;
			return buff;
		}
		//Makes a Track Bar
		private string MakeTrackBar(Hashtable prop)
		{
			string buff = "\t\t@" + prop[ "Name"];
			// Orientation and tick style flags are OR'd into one style expression.
			string style = Convertor.Orientation2String((string)prop[ "Orientation"]) +
						   " | " +
						   Convertor.TickStyle2String((string)prop[ "TickStyle"]);

			// Value, Min and Max are passed positionally in that order; Value is also set again
			// with set_value after the common properties.
			buff +=	" = Slider.new(" + GetParent(prop) + 
						  ", -1, " + prop[ "Value"] + ", "+prop[ "Min"] + 
						  ", " + prop[ "Max"] + 
						  ", Point.new" + GetLocation(prop) + ", "+
						  "Size.new(" + (string)prop[ "Width"] + ", " + (string)prop[ "Height"] + "), "+
						  style +")"+ System.Environment.NewLine;

			buff += AddCommon(prop);
			buff += "\t\t@" + prop[ "Name"] + ".set_value(" + prop[ "Value"] + ")" + System.Environment.NewLine;
						  
			buff += System.Environment.NewLine;
			return buff;
		}
		//Makes a Month Calendar Control
		private string MakeMonthCalendar(Hashtable prop)
		{
			string buff = "";

			// No size is passed, so the calendar takes its default size. The first-day flag is
			// combined with the holiday and sequential month flags.
			string day = Convertor.Day2String((string)prop[ "FirstDayOfWeek"]);

			string flags =	day +
							" | CAL_SHOW_HOLIDAYS | "+
							"CAL_SEQUENTIAL_MONTH_SELECTION";

			buff += "\t\t@" + prop[ "Name"] + " = CalendarCtrl.new(" + GetParent(prop) + 
					", -1, DateTime::today(), pos=Point.new" +
					GetLocation(prop)  + ", style=" + 
					flags + ")" + System.Environment.NewLine;

			buff += AddCommon(prop);

			buff += System.Environment.NewLine;
			return buff;
		}
		//Makes a Tree View Control
		private string MakeTreeView(Hashtable prop)
		{
			string buff = "";
			
			// TR_HIDE_ROOT hides the single Root item added below, so the designed nodes appear as
			// top-level entries.
			string style = "style=TR_DEFAULT_STYLE | TR_HIDE_ROOT";

			buff += "\t\t@" + prop[ "Name"] + " = TreeCtrl.new(" + GetParent(prop) + 
					", -1, Point.new" + GetLocation(prop) + ", "+
					"Size.new(" + (string)prop[ "Width"] + ", " + 
					(string)prop[ "Height"] + "), "+ style + ")" + System.Environment.NewLine;
			
			buff += AddCommon(prop);
			
			buff += "\t\t@" + prop[ "Name"] + "_root = @" + prop[ "Name"] + ".add_root(\"Root\")" + System.Environment.NewLine;

			// Parsed nodes are added to a throwaway TreeView only so that ConvTreeNodes receives a
			// TreeNodeCollection. The Name_root variable is given as the starting parent.
			TreeNode[]	 treenodes  = ConvBase.ConvTree((string)prop[ "Nodes"]);
			TreeView tmp = new TreeView();

			foreach (TreeNode nd in treenodes)
			{
				tmp.Nodes.Add(nd);
			}

			buff += Convertor.ConvTreeNodes(tmp.Nodes, prop["Name"]+"_root", (string)prop["Name"], "_");

			buff += System.Environment.NewLine;
			return buff;
		}
		//Makes a List View Control
		private string MakeListView(Hashtable prop)
		{
			string buff  = "";
			string style = "style=LC_REPORT";

			buff += "\t\t@" + prop[ "Name"] + " = ListCtrl.new(" + GetParent(prop) + 
					", -1, Point.new" + GetLocation(prop) + ", "+ 
					"Size.new(" + (string)prop[ "Width"] + ", " + 
					(string)prop[ "Height"] + "), "+ style + ")" + System.Environment.NewLine;

			buff += AddCommon(prop);
			//-----------Add The Columns------------
			string [] cols = ConvBase.ConvStringArray((string)prop[ "Columns"]);
			int ci=0;
			foreach (string col in cols)
			{
				buff += "\t\t@" + prop[ "Name"] +".insert_column("+ci.ToString() + ", \"" + col + "\")" + System.Environment.NewLine;
				ci++;
			}
			//--------------Add The Data-------------
			
			ListView tmp = new ListView();
			// Items are parsed into a temporary ListView so each row and its subitems can be
			// walked below.
			ConvBase.ConvItemCollection(tmp.Items, (string)prop["Items"]);
		
			int ix=0;
			int s=0;
			// Row ix produces @Name_itemN. Its first subitem creates and inserts the ListItem and
			// keeps the returned row index in Name_itemN_indx, and each later subitem s sets
			// column s on that row. For example, a row ["a", "b"] of lv1 yields
			// insert_item(@lv1_item0) and then set_string_item(lv1_item0_indx, 1,"b").
			foreach (ListViewItem itm in tmp.Items)
			{
				// The subitem counter restarts for each row, so column numbers always begin at 0.
				s=0;
				foreach (ListViewItem.ListViewSubItem sub in itm.SubItems)
				{
					string item = prop["Name"]+"_item" + ix.ToString();
					if (s==0)
					{
						buff += "\t\t@" + item + " = ListItem.new" + System.Environment.NewLine;
						buff += "\t\t@" + item + ".set_text(\""+ sub.Text +"\")" + System.Environment.NewLine;
						buff += "\t\t" + item + "_indx = @"  + prop[ "Name"] + ".insert_item(@" + item + ")" + System.Environment.NewLine;
					}
					else
					{
						buff += "\t\t@" + prop[ "Name"] + ".set_string_item("+item+"_indx, "+s.ToString()+",\""+ sub.Text +"\")" + System.Environment.NewLine;
					}
					s++;
				}
				ix++;
			}
			buff += System.Environment.NewLine;
			return buff;
		}
		//Make a Group Box Control
		private string MakeGroupBox(Hashtable prop)
		{
			string buff = "";

			// The caption is placed between double quotes as stored.
			buff +=	"\t\t@" + prop[ "Name"] + " = StaticBox.new(" + GetParent(prop) + 
					", -1, \"" + prop[ "Text"] + "\", Point.new" + 
					GetLocation(prop) + ", "+
					"Size.new(" + (string)prop[ "Width"] + ", " + (string)prop[ "Height"] + "))" +
					System.Environment.NewLine;
			buff += AddCommon(prop);
			return buff;
		}

		//Makes an Open Dialog
		private string MakeOpenDialog(Hashtable prop)
		{
			string buff = "";
			// CHANGE_DIR is always set, and MULTIPLE is added only when AllowMultiple converts to
			// true. Caption, directory, file name and filter are placed between single quotes as
			// stored.
			string style = "style=OPEN | CHANGE_DIR";

			bool multi = ConvBase.ConvBool((string)prop[ "AllowMultiple"]);

			if (multi)
				style += " | MULTIPLE";

			buff += "\t\t@" + prop[ "Name"] + 
					" = FileDialog.new(" + GetParent(prop) + ", message='" + 
					prop[ "TitleCaption"] +  "', defaultDir='" + 
					prop[ "InitialDir"] + "', defaultFile='" + 
					prop[ "FileName"] + "', wildcard='" + 
					prop[ "Filter"] + "', " + 
					style + ")" + System.Environment.NewLine;

			return buff;
		}

		//Makes a Save Dialog
		private string MakeSaveDialog(Hashtable prop)
		{
			string buff = "";
			// Same construction as the open dialog, with SAVE in place of OPEN.
			string style = "style=SAVE | CHANGE_DIR";

			bool multi = ConvBase.ConvBool((string)prop[ "AllowMultiple"]);

			if (multi)
				style += " | MULTIPLE";

			buff += "\t\t@" + prop[ "Name"] + 
					" = FileDialog.new(" + GetParent(prop) + ", message='" + 
					prop[ "TitleCaption"] +  "', defaultDir='" + 
					prop[ "InitialDir"] + "', defaultFile='" + 
					prop[ "FileName"] + "', wildcard='" + 
					prop[ "Filter"] + "', " + 
					style + ")" + System.Environment.NewLine;

			return buff;
		}

		//Makes a Color Dialog
		private string MakeColorDialog(Hashtable prop)
		{
			// Only the parent is passed to the dialog constructor.
			string buff = "\t\t@" + prop[ "Name"] + 
				" = ColourDialog.new(" + GetParent(prop) + ")" + 
				System.Environment.NewLine;

			bool full = ConvBase.ConvBool((string)prop[ "FullColor"]);

			return buff;
		}

		//Makes a Font Dialog
		private string MakeFontDialog(Hashtable prop)
		{
			// A FontData object is built and filled first, because the FontDialog constructor at
			// the end takes it as an argument.
			Font fnt = ConvBase.ConvFont((string)prop[ "SelectedFont"]);
			Color col = ConvBase.ConvColor((string)prop[ "Color"]);
			string buff = "\t\t@" + prop[ "Name"] + "_data = FontData.new()" + 
				System.Environment.NewLine;

			// A C# bool prints as True or False, and that text is written straight into the Ruby
			// call.
			buff += "\t\t"  + prop[ "Name"] + "_data.enable_effects(" +
				ConvBase.ConvBool((string)prop[ "ShowEffects"])+")" + 
				System.Environment.NewLine;

			buff += "\t\t"  + prop[ "Name"] + "_data.set_colour(Colour.new("+
				col.R.ToString() + ", " +col.G.ToString() + ", " + col.B.ToString() + "))" + 
				System.Environment.NewLine;

			buff += "\t\t"  + prop[ "Name"] + "_data.set_initial_font(Font.new("+
				fnt.Size.ToString() + ", FONTFAMILY_DEFAULT, FONTSTYLE_NORMAL, FONTWEIGHT_NORMAL, 0, '"+
				fnt.Name.ToString() + "'))" + 
				System.Environment.NewLine;

			buff += "\t\t@" + prop[ "Name"] + "_dlg = FontDialog.new(self.panel, " + 
				prop["Name"] +"_data)" + System.Environment.NewLine;
			
			return buff;
		}


		#endregion

		/// <summary>
		/// Dispatch matches the exact lower-case type names, including the spaced dialog names. Any
		/// other type returns an empty string, so that control is left out of the script without
		/// error.
		/// </summary>
		protected override string MakeCtrl(ControlXML ctrl)
		{
			//Make Buttons and Stuff
			switch (ctrl.type)
			{
				case "button"		: 
					return MakeButton(ctrl.prop);

				case "textbox"		: 
					return MakeTextBox(ctrl.prop);

				case "label"		: 
					return MakeLabel(ctrl.prop);
				
				case "checkbox"		: 
					return MakeCheckBox(ctrl.prop);

				case "radiobutton"	: 
					return MakeRadioButton(ctrl.prop);

				case "listbox"		: 
					return MakeListBox(ctrl.prop);

				case "combobox"		: 
					return MakeComboBox(ctrl.prop);
				
				case "progressbar"	: 
					return MakeProgressBar(ctrl.prop);

				case "picturebox"	: 
					return MakePictureBox(ctrl.prop);
				
				case "trackbar"		: 
					return MakeTrackBar(ctrl.prop);

				case "calendar"		: 
					return MakeMonthCalendar(ctrl.prop);

				case "treeview"		: 
					return MakeTreeView(ctrl.prop);

				case "listview"		: 
					return MakeListView(ctrl.prop);

				case "groupbox"		: 
					return MakeGroupBox(ctrl.prop);

				case "open dialog"	: 
					return MakeOpenDialog(ctrl.prop);

				case "save dialog"	: 
					return MakeSaveDialog(ctrl.prop);

				case "color dialog"	: 
					return MakeColorDialog(ctrl.prop);
				default:
					return "";
			}
		}
		
		/// <summary>
		/// The style is SYSTEM_MENU | CAPTION followed by the border, taskbar, stay-on-top,
		/// maximize and minimize flags from the converter, each joined with |. super gets a nil
		/// parent and a position of -1,-1, and the size text is placed directly after Size.new.
		/// </summary>
		protected override string MakeForm(string size, string caption, 
											string borderstyle, string showintaskbar, string stayontop,
											string maximize, string minimize)
		{
			string flags;
			flags  = "SYSTEM_MENU | CAPTION | " + Convertor.GetBorderStyle(borderstyle);
			flags += " | " + Convertor.GetShowInTaskbar(showintaskbar);
			flags += " | " + Convertor.GetStayOnTop(stayontop);
			flags += " | " + Convertor.GetMaximizeBox(maximize);
			flags += " | " + Convertor.GetMinimizeBox(minimize);

			string form = "\t\tsuper(nil, -1, '" + ConvBase.Quote(caption) + 
								  "', Point.new(-1,-1), Size.new" + 
								  Convertor.Size2String(size) + ", style="+
								  flags +")" + 
								  System.Environment.NewLine;
			
			// Every control made by MakeCtrl names @panel as its parent through GetParent, so this
			// line must precede all control output.
			form += "\t\t@panel = Panel.new(self, -1)" + System.Environment.NewLine;

			form += System.Environment.NewLine;
			return form;
		}
		protected override void RunProgram()
		{
			//Now Run the Program
			System.Diagnostics.Process proc = new System.Diagnostics.Process();

			// With no Ruby path configured, the script file itself is started. Otherwise the
			// interpreter is started with the path wrapped in quotes so that spaces survive.
			if (Settings.RUBY_PATH == "")
			{
				proc.StartInfo.FileName = filename;
			}
			else
			{
				proc.StartInfo.Arguments = "\"" + filename + "\"";
				proc.StartInfo.FileName = Settings.RUBY_PATH;
			}

			try
			{
				proc.Start();
			}
			catch (System.ComponentModel.Win32Exception)
			{
				proc.Dispose();
				ErrorHandling.ReportError("Can't Locate Ruby. \nMake sure the Ruby location specified in the Settings Window is correct.");
				return;
			}
			
			// Waiting for exit keeps the script file in place for as long as the program runs, and
			// it is deleted afterwards.
			proc.WaitForExit();
			proc.Dispose();
			File.Delete(filename);
		}
	}
}
