/*
 * Turns a designed form's control descriptions into a runnable wxPerl script and can run that
 * script once it is written. GetHeader supplies a MyApp package whose OnInit builds MyFrame.
 * MakeForm opens MyFrame's constructor and declares $panel. MakeCtrl appends one block per
 * control, each made on $panel and stored as $this->{Name}. GetFooter closes the constructor and
 * starts the event loop. The text is only a whole script when the form and control code sit
 * between header and footer, because MakeForm leaves the sub new brace open and GetFooter closes
 * it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace guie
{
	/// <summary>
	/// Perl exporter whose makers return plain strings; the only state used across calls is the
	/// inherited Convertor and filename.
	/// </summary>
	public class ExportWxPerl : ExportBase
	{
		/// <summary>
		/// Sets the output extension to pl; the Convertor passed in supplies the indentation and
		/// value formatting that every maker below relies on.
		/// </summary>
		public ExportWxPerl(ConvBase Convertor) : base(Convertor)
		{
			extension="pl";
		}

		/// <summary>
		/// Uses \r\n line endings and Convertor indentation inside OnInit; the closing "1;" is the
		/// sub's last value, and a true result from OnInit lets wxPerl go on to the main loop.
		/// </summary>
		protected override string GetHeader()
		{
			return 
				"\r\n# Created with FarPy GUIE "+Settings.VERSION+
				"\r\n\r\nuse Wx;\r\n"+
				"Wx::InitAllImageHandlers();\r\n"+
				"package MyApp;\r\n\r\n"+
				"use vars qw(@ISA);\r\n\r\n"+
				"@ISA=qw(Wx::App);\r\n\r\n"+
				"sub OnInit {\r\n"+
				Convertor.AddIndentation()+
				"my( $this ) = @_;\r\n\r\n"+
				Convertor.AddIndentation()+
				"# create new MyFrame\r\n"+
				Convertor.AddIndentation()+
				"my( $frame ) = MyFrame->new();\r\n\r\n"+
				Convertor.AddIndentation()+
				"# set it as top window (so the app will automatically close when\r\n"+
				Convertor.AddIndentation()+
				"# the last top window is closed)\r\n"+
				Convertor.AddIndentation()+
				"$this->SetTopWindow( $frame );\r\n"+
				Convertor.AddIndentation()+
				"# show the frame\r\n"+
				Convertor.AddIndentation()+
				"$frame->Show( 1 );\r\n\r\n"+
				Convertor.AddIndentation()+
				"1;\r\n}\r\n";
		}

		/// <summary>
		/// Returns $this as the last value of the sub new opened by MakeForm, so MyFrame-&gt;new in
		/// OnInit receives the frame; then it switches to package main, builds MyApp and enters
		/// MainLoop.
		/// </summary>
		protected override string GetFooter()
		{
			return "\r\n"+Convertor.AddIndentation()+"$this;"+"\r\n}\r\n"+
				"\r\npackage main;\t\r\nmy( $app ) = MyApp->new();\r\n"+
				"# start processing events\r\n$app->MainLoop();\r\n";
		}

		/// <summary>
		/// Builds a call named by function_name from the colour's red, green and blue channels,
		/// dropping alpha; a colour converting to 255,0,0 with "SetBackgroundColour" gives
		/// "SetBackgroundColour(Wx::Colour-&gt;new(255, 0, 0))", and null gives an empty string.
		/// </summary>
		private string AddGenColor(string color, string function_name)
		{
			if (color!=null)
			{
				System.Drawing.Color conv_color = ConvBase.ConvColor(color);
				return function_name+"(Wx::Colour->new("+
					conv_color.R.ToString()+", "+
					conv_color.G.ToString()+", "+
					conv_color.B.ToString()+"))";
			}
			else
				return "";
		}

		/// <summary>
		/// Returns only the call text, with no object or semicolon; AddCommon prefixes
		/// "$this-&gt;{Name}-&gt;" and appends ";".
		/// </summary>
		private string AddBackColor(string color)
		{
			if (color!=null)
			{
				System.Drawing.Color conv_color = ConvBase.ConvColor(color);
				return "SetBackgroundColour(Wx::Colour->new("+
					conv_color.R.ToString()+", "+
					conv_color.G.ToString()+", "+
					conv_color.B.ToString()+"))";
			}
			else
				return "";
		}

		private string AddForeColor(string color)
		{
			if (color!=null)
			{
				System.Drawing.Color conv_color = ConvBase.ConvColor(color);
				return "SetForegroundColour(Wx::Colour->new("+
					conv_color.R.ToString()+", "+
					conv_color.G.ToString()+", "+
					conv_color.B.ToString()+"))";
			}
			else
				return "";
		}

		/// <summary>
		/// Rounds the point size to a whole number with Math.Round, which rounds halves to even, so
		/// 8.25 becomes 8 and 8.5 also becomes 8; the font name goes inside single quotes.
		/// </summary>
		private string AddFont(string font)
		{
			if (font!=null)
			{
				System.Drawing.Font conv_font = ConvBase.ConvFont(font);

				return "SetFont(Wx::Font->new("+
					Math.Round(conv_font.Size).ToString()+
					", 1, 1, 1, 0, '"+
					conv_font.Name.ToString()+"'))";
			}
			else
				return "";
		}

		/// <summary>
		/// "True" gives 1 and "False" gives 0; any other non-null text keeps the starting value 1,
		/// and null gives an empty string.
		/// </summary>
		private string AddEnable(string enable)
		{
			if (enable!=null)
			{
				byte val=1;
				if (enable=="True")
					val=1;
				else if (enable=="False")
					val=0;

				return "Enable("+val.ToString()+")";
			}
			else
				return "";

		}

		/// <summary>
		/// Same mapping as AddEnable, used by the checkbox and radio button makers for their
		/// initial state.
		/// </summary>
		private string AddValue(string val)
		{
			if (val!=null)
			{
				byte val2=1;
				if (val=="True")
					val2=1;
				else if (val=="False")
					val2=0;

				return "SetValue("+val2.ToString()+")";
			}
			else
				return "";
		}

		private string AddCursor(string cursor)
		{
			return "";
		}

		/// <summary>
		/// Writes one statement per property present, in the order BackColor, ForeColor, Enabled,
		/// each indented by two tabs and ended with Environment.NewLine; with none of them present
		/// it returns an empty string.
		/// </summary>
		private string AddCommon(Hashtable prop)
		{
			string common="";
			if (((string)prop["BackColor"])!=null)
				common += "\t\t$this->{"+prop["Name"]+"}->"+AddBackColor((string)prop["BackColor"])+";"+Environment.NewLine;
			if (((string)prop["ForeColor"])!=null)
				common += "\t\t$this->{"+prop["Name"]+"}->"+AddForeColor((string)prop["ForeColor"])+";"+Environment.NewLine;
			string font = (string)prop["Font"];
			if (((string)prop["Enabled"])!=null)
				common += "\t\t$this->{"+prop["Name"]+"}->"+AddEnable((string)prop["Enabled"])+";"+Environment.NewLine;
			string cursor = (string)prop["Cursor"];

			return common;
		}

		/// <summary>
		/// Every control is parented to $panel, which exists only inside the constructor after
		/// MakeForm's declaration, so control code must follow the form code.
		/// </summary>
		private string GetParent(Hashtable prop)
		{
			return "$panel";
		}

		/// <summary>
		/// The returned position text is the stored Location string passed through Point2String.
		/// </summary>
		private string GetLocation(Hashtable prop)
		{
			string loc = (string)prop["Location"];
			Point point = ConvBase.ConvPoint(loc);
			point = new Point(point.X+Settings.CTRL_OFFSET_X, point.Y+Settings.CTRL_OFFSET_Y);
			string s_point = Convertor.Point2String(point.ToString());	

			loc = Convertor.Point2String(loc.ToString());	

			return loc;
		}

		/// <summary>
		/// Writes the constructor with id -1, the wx value for any id, the label passed through
		/// ConvBase.Quote inside single quotes, the position and a [Width, Height] array; a blank
		/// line then separates it from the next control.
		/// </summary>
		private string MakeButton(Hashtable prop)
		{
			string code = Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"} = Wx::Button->new("+
				GetParent(prop)+
				", -1, '"+
				ConvBase.Quote((string)prop["Text"])+
				"',"+
				GetLocation(prop)+
				", ["+(string)prop["Width"]+", "+
				(string)prop["Height"]+"]);"+Environment.NewLine;

			code+=AddCommon(prop);
			code+=Environment.NewLine;

			return code;
		}

		private string MakeTextBox(Hashtable prop)
		{
			string code = Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"} = Wx::TextCtrl->new("+
				GetParent(prop)+
				", -1, '"+
				ConvBase.Quote((string)prop["Text"])+
				"', "+
				GetLocation(prop)+
				", ["+(string)prop["Width"]+", "+
				(string)prop["Height"]+"]);";

			code+=AddCommon(prop);
			code+=Environment.NewLine;

			return code;
		}

		private string MakeLabel(Hashtable prop)
		{
			string code = Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"} = Wx::StaticText->new("+
				GetParent(prop)+
				", -1, '"+
				ConvBase.Quote((string)prop["Text"])+
				"', "+
				GetLocation(prop)+
				", ["+(string)prop["Width"]+", "+
				(string)prop["Height"]+"]);"+Environment.NewLine;

			code+=AddCommon(prop);
			code+=Environment.NewLine;

			return code;
		}

		/// <summary>
		/// After AddCommon, the checked state is set from Value through AddValue.
		/// </summary>
		private string MakeCheckBox(Hashtable prop)
		{
			string code = Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"} = Wx::CheckBox->new("+
				GetParent(prop)+
				", -1, '"+
				ConvBase.Quote((string)prop["Text"])+
				"', "+
				GetLocation(prop)+
				", ["+(string)prop["Width"]+", "+
				(string)prop["Height"]+"]);"+Environment.NewLine;
			
			code+=AddCommon(prop);
			// A missing Value reads as null and writes no call.
			if (((string)prop["Value"])!=null)
				code+=Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"}->"+
					AddValue((string)prop["Value"])+";"+Environment.NewLine;
			code+=Environment.NewLine;

			return code;
		}

		/// <summary>
		/// Same shape as MakeCheckBox, with the initial selection set from Value.
		/// </summary>
		private string MakeRadioButton(Hashtable prop)
		{
			string code = Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"} = Wx::RadioButton->new("+
				GetParent(prop)+
				", -1, '"+
				ConvBase.Quote((string)prop["Text"])+
				"', "+
				GetLocation(prop)+
				", ["+(string)prop["Width"]+", "+
				(string)prop["Height"]+"]);"+Environment.NewLine;

			code+=AddCommon(prop);
			if (((string)prop["Value"])!=null)
				code+=Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"}->"+
					AddValue((string)prop["Value"])+";"+Environment.NewLine;
			code+=Environment.NewLine;

			return code;
		}

		/// <summary>
		/// Declares a lexical my $Name_list from Items before the constructor; for Name lb1 this
		/// gives "my $lb1_list = ..." and then "Wx::ListBox-&gt;new($panel, -1, ..., $lb1_list)",
		/// with no label argument.
		/// </summary>
		private string MakeListBox(Hashtable prop)
		{
			string code = Convertor.AddIndentation(2)+"my $"+prop["Name"]+
				"_list = "+Convertor.List2String((string)prop["Items"])+";"+Environment.NewLine;
			code+= "\t\t$this->{"+prop["Name"]+"} = Wx::ListBox->new("+
				GetParent(prop)+
				", -1, "+
				GetLocation(prop)+
				", ["+(string)prop["Width"]+", "+
				(string)prop["Height"]+"], $"+prop["Name"]+
				"_list);"+Environment.NewLine;

			code+=AddCommon(prop);
			code+=Environment.NewLine;

			return code;
		}

		/// <summary>
		/// Like MakeListBox, but Text is passed as the combo's initial value before the position
		/// and size.
		/// </summary>
		private string MakeComboBox(Hashtable prop)
		{
			string code = Convertor.AddIndentation(2)+"my $"+prop["Name"]+
				"_list = "+Convertor.List2String((string)prop["Items"])+";\n";

			code+=Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"} = Wx::ComboBox->new("+
				GetParent(prop)+
				", -1, '"+
				ConvBase.Quote((string)prop["Text"])+
				"', "+
				GetLocation(prop)+
				", ["+(string)prop["Width"]+", "+
				(string)prop["Height"]+"], $"+prop["Name"]+
				"_list);"+Environment.NewLine;

			code+=AddCommon(prop);
			code+=Environment.NewLine;

			return code;
		}

		/// <summary>
		/// Max becomes the gauge range, its third argument; Value is written afterwards inside
		/// single quotes as the SetValue argument.
		/// </summary>
		private string MakeProgressBar(Hashtable prop)
		{
			string code = Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"} = Wx::Gauge->new("+
				GetParent(prop)+
				", -1, "+
				prop["Max"]+
				", "+
				GetLocation(prop)+
				", ["+(string)prop["Width"]+", "+
				(string)prop["Height"]+"]);"+Environment.NewLine;

			code+=AddCommon(prop);
			code+=Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"}->SetValue('"+
				prop["Value"]+"');"+Environment.NewLine;

			code+=Environment.NewLine;

			return code;
		}

		/// <summary>
		/// With no Image key the control yields no code at all, not even a constructor.
		/// </summary>
		private string MakePictureBox(Hashtable prop)
		{
			string code="";

			if (!prop.ContainsKey("Image"))
				return "";

			// A non-empty path makes the script load Name+"img."+format; for Name pic1 and a
			// format text of png this is 'pic1img.png'. An empty path instead makes a blank bitmap
			// of Width by Height.
			if (((string)prop["Image"])!="")
			{
				// Image.FromFile throws if the file is missing or unreadable, before any code for
				// this control is returned.
				System.Drawing.Image img = System.Drawing.Image.FromFile((string)prop["Image"]);
				string format = ConvBase.GetImageFormat(img.RawFormat,(string)prop["Image"]);
				// Disposing the image releases the file that Image.FromFile keeps open.
				img.Dispose();
				string img_path = prop["Name"]+"img."+format;

				code += Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"_img} = Wx::Image->new('"+img_path+
					"', "+Convertor.GetBitmapType(format)+");"+Environment.NewLine;
				code += Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"_bmp} = Wx::Bitmap->new($this->{"+
					prop["Name"]+"_img});"+Environment.NewLine;
			}
			else
			{
				code += Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"_bmp} = Wx::Bitmap->new("+
					(string)prop["Width"]+", "+
					(string)prop["Height"]+");"+Environment.NewLine;
			}

			// Both branches above store $this->{Name_bmp}, which this constructor takes as its
			// bitmap.
			code+=Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"} = Wx::StaticBitmap->new("+
				GetParent(prop)+
				", -1, $this->{"+prop["Name"]+"_bmp}, "+
				GetLocation(prop)+
				", ["+(string)prop["Width"]+", "+
				(string)prop["Height"]+"]);"+Environment.NewLine;

			code+=AddCommon(prop);
			code+=Environment.NewLine;

			return code;
		}

		/// <summary>
		/// The style joins the orientation and tick-style texts with " | "; the Slider constructor
		/// takes value, min and max in that order, and SetValue repeats Value after AddCommon.
		/// </summary>
		private string MakeTrackBar(Hashtable prop)
		{
			string style = Convertor.Orientation2String((string)prop["Orientation"])+" | "+
				Convertor.TickStyle2String((string)prop["TickStyle"]);

			string code=Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"} = Wx::Slider->new("+
				GetParent(prop)+
				", -1, "+
				prop["Value"]+
				", "+
				prop["Min"]+
				", "+
				prop["Max"]+
				", "+
				GetLocation(prop)+
				", ["+(string)prop["Width"]+", "+
				(string)prop["Height"]+"], "+
				style+
				");"+Environment.NewLine;

			code+=AddCommon(prop);
			code+=Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"}->SetValue("+
				prop["Value"]+");"+Environment.NewLine;
			code+=Environment.NewLine;
			return code;
		}

		private string MakeMonthCalendar(Hashtable prop)
		{
			string code="";
			string style = Convertor.Day2String((string)prop["FirstDayOfWeek"])+" | CAL_SHOW_HOLIDAYS | CAL_SEQUENTIAL_MONTH_SELECTION";

			code+=Convertor.DateTime2String((string)prop["Today"], "Today");
			
			code+=Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"{ = Wx::CalendarCtrl->new("+
				GetParent(prop)+
				", -1, dt_Today, pos="+
				GetLocation(prop)+
				", style="+
				style+
				");"+Environment.NewLine;

			code+=AddCommon(prop);

			code+=Convertor.DateTime2String((string)prop["MinDate"], "MinDate");
			code+=Convertor.DateTime2String((string)prop["MaxDate"], "MaxDate");

			code+=Convertor.AddIndentation(2)+"@"+prop["Name"]+".set_date_range(dt_MinDate,dt_MaxDate);"+Environment.NewLine;

			Color titleBackColor = ConvBase.ConvColor((string)prop["TitleBackColor"]);
			string c_titleBackColor = "Wx::Colour->new("+
				titleBackColor.R.ToString()+", "+
				titleBackColor.G.ToString()+", "+
				titleBackColor.B.ToString()+");"+Environment.NewLine;

			Color titleForeColor = ConvBase.ConvColor((string)prop["TitleForeColor"]);
			string c_titleForeColor = "Wx::Colour->new("+
				titleForeColor.R.ToString()+", "+
				titleForeColor.G.ToString()+", "+
				titleForeColor.B.ToString()+");"+Environment.NewLine;

			code+=Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"}->set_highlight_colours("+
				c_titleBackColor+
				", "+
				c_titleForeColor+
				");";

			code+=Environment.NewLine;

			return code;
		}

		/// <summary>
		/// Adds a root item labelled "Root" and keeps it in $this-&gt;{Name_root}, which is the
		/// parent key passed to ConvTreeNodes for the nodes below it.
		/// </summary>
		private string MakeTreeView(Hashtable prop)
		{
			string code=Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"} = Wx::TreeCtrl->new("+
				GetParent(prop)+
				", -1, "+
				GetLocation(prop)+
				", ["+(string)prop["Width"]+", "+
				(string)prop["Height"]+"]);"+Environment.NewLine;

			code+=AddCommon(prop);

			code+=Convertor.AddIndentation(2)+"$this->{"+prop["Name"]+"_root} = $this->{"+prop["Name"]+"}->AddRoot(\"Root\");"+
				Environment.NewLine;
			// ConvTree parses the stored Nodes text into TreeNode objects.
			System.Windows.Forms.TreeNode[] trees = ConvBase.ConvTree((string)prop["Nodes"]);
			// A temporary TreeView is needed because TreeNodeCollection has no public constructor;
			// it exists only to hand the nodes to ConvTreeNodes as a collection.
			System.Windows.Forms.TreeView tv = new System.Windows.Forms.TreeView();

			foreach (System.Windows.Forms.TreeNode tn in trees)
			{
				tv.Nodes.Add(tn);
			}

			// ConvTreeNodes receives the nodes, the root key, the control name and "_" as
			// separator, and returns the item-adding code.
			code += Convertor.ConvTreeNodes(tv.Nodes, (string)prop["Name"]+"_root", (string)prop["Name"],"_");
			code+=Environment.NewLine;

			return code;
		}

		private string MakeListView(Hashtable prop)
		{
			string style = "style=LC_REPORT";

			string code=Convertor.AddIndentation(2)+"@"+prop["Name"]+" = ListCtrl.new("+
				GetParent(prop)+", -1, Point.new";
			code+=GetLocation(prop);
			code+=", Size.new(";
			code+=(string)prop["Width"]+", "+
				(string)prop["Height"]+"), "+
				style+
				")"+Environment.NewLine;

			code+=AddCommon(prop);

			// Column indexes follow the order of the Columns entries, starting at 0.
			string[] columns = ConvBase.ConvStringArray((string)prop["Columns"]);
			int c=0;
			foreach(string s in columns)
			{
				code+=Convertor.AddIndentation(2)+"@"+
					prop["Name"]+".insert_column("+c.ToString()+", \""+
					s+"\")"+Environment.NewLine;
				c++;
			}

			ListView tmp = new ListView();
			ConvBase.ConvItemCollection(tmp.Items, (string)prop["Items"]);
			int x=0;
			foreach (ListViewItem lvi in tmp.Items)
			{
				int y=0;
				foreach (ListViewItem.ListViewSubItem lvsi in lvi.SubItems)
				{
					string name = prop["Name"]+"_item"+x.ToString();
					// Sub-item 0 creates and inserts the row item; sub-items 1 and up fill columns
					// 1 and up of that row through the index saved for it.
					if (y==0)
					{
						code+=Convertor.AddIndentation(2)+"@"+name+" = ListItem.new"+
							Environment.NewLine;

						code+=Convertor.AddIndentation(2)+"@"+name+".set_text(\""+
							lvsi.Text+"\")"+
							Environment.NewLine;
						
						code+=Convertor.AddIndentation(2)+name+"_indx = "+prop["Name"]+".insert_item("+name+")"+
							Environment.NewLine;
					}
					else
					{
						code+=Convertor.AddIndentation(2)+"@"+prop["Name"]+".set_string_item("+
							name+"_indx, "+y.ToString()+",\""+lvsi.Text+"\")"+
							Environment.NewLine;
					}

					y++;
				}
				x++;
			}

			code+=Environment.NewLine;
			return code;
		}

		private string MakeGroupBox(Hashtable prop)
		{
			string code=Convertor.AddIndentation(2)+"@"+prop["Name"]+" = StaticBox.new("+
				GetParent(prop)+", -1, \""+(string)prop["Text"]+
				"\", Point.new"+GetLocation(prop)+
				", Size.new("+
				(string)prop["Width"]+", "+(string)prop["Height"]+
				"))"+Environment.NewLine;

			code+=AddCommon(prop);
		
			return code;
		}

		private string MakeOpenDialog(Hashtable prop)
		{
			string options="style=OPEN | CHANGE_DIR";
			// AllowMultiple adds MULTIPLE to the fixed open style; the save dialog below follows
			// the same rule.
			bool multi = ConvBase.ConvBool((string)prop["AllowMultiple"]);
			if (multi)
				options+=" | MULTIPLE";

			string code=Convertor.AddIndentation(2)+"@"+prop["Name"]+" = FileDialog.new("+GetParent(prop)+", message='"+
				(string)prop["TitleCaption"]+"', defaultDir='"+
				(string)prop["InitialDir"]+"', defaultFile='"+
				(string)prop["FileName"]+"', wildcard='"+
				(string)prop["Filter"]+"', "+
				options+")"+
				Environment.NewLine;
			return code;
		}

		private string MakeSaveDialog(Hashtable prop)
		{
			string options="style=SAVE | CHANGE_DIR";
			bool multi = ConvBase.ConvBool((string)prop["AllowMultiple"]);
			if (multi)
				options+=" | MULTIPLE";

			string code=Convertor.AddIndentation(2)+"@"+prop["Name"]+" = FileDialog.new("+GetParent(prop)+", message='"+
				(string)prop["TitleCaption"]+"', defaultDir='"+
				(string)prop["InitialDir"]+"', defaultFile='"+
				(string)prop["FileName"]+"', wildcard='"+
				(string)prop["Filter"]+"', "+
				options+")"+
				Environment.NewLine;

			return code;
		}

		private string MakeColorDialog(Hashtable prop)
		{
			string code=Convertor.AddIndentation(2)+"@"+prop["Name"]+" = ColourDialog.new("+GetParent(prop)+")"+
				Environment.NewLine;

			bool fullColor = ConvBase.ConvBool((string)prop["FullColor"]);

			return code;
		}

		private string MakeFontDialog(Hashtable prop)
		{
			System.Drawing.Font font = ConvBase.ConvFont((string)prop["SelectedFont"]);
			System.Drawing.Color color = ConvBase.ConvColor((string)prop["Color"]);

			string code=Convertor.AddIndentation(2)+"@"+prop["Name"]+"_data = FontData.new()"+
				Environment.NewLine;

			code+=Convertor.AddIndentation(2)+prop["Name"]+
				"_data.enable_effects("+ConvBase.ConvBool((string)prop["ShowEffects"])+")"+
				Environment.NewLine;

			code+=Convertor.AddIndentation(2)+prop["Name"]+
				"_data.set_colour(Colour.new("+
				color.R.ToString()+", "+
				color.G.ToString()+", "+
				color.B.ToString()+"))"+
				Environment.NewLine;

			code+=Convertor.AddIndentation(2)+prop["Name"]+
				"_data.set_initial_font(Font.new("+
				font.Size.ToString()+
				", FONTFAMILY_DEFAULT, FONTSTYLE_NORMAL, FONTWEIGHT_NORMAL, 0, '"+
				font.Name.ToString()+"'))"+
				Environment.NewLine;

			code+=Convertor.AddIndentation(2)+prop["Name"]+
				"_dlg = FontDialog.new(self.panel, "+prop["Name"]+"_data)"+
				Environment.NewLine;

			return code;
		}

		/// <summary>
		/// Matching on ctrl.type is exact and case-sensitive, so only these lowercase names produce
		/// code.
		/// </summary>
		protected override string MakeCtrl(ControlXML ctrl)
		{
			// Only these control types are exported; any other type, including calendars, list
			// views, group boxes and dialogs, whose makers above are not in wxPerl's syntax,
			// yields no code.
			switch (ctrl.type)
			{ 
				case "button":
					return MakeButton(ctrl.prop);
				case "textbox":
					return MakeTextBox(ctrl.prop);
				case "label":
					return MakeLabel(ctrl.prop);
				case "checkbox":
					return MakeCheckBox(ctrl.prop);
				case "radiobutton":
					return MakeRadioButton(ctrl.prop);
				case "listbox":
					return MakeListBox(ctrl.prop);
				case "combobox":
					return MakeComboBox(ctrl.prop);
				case "progressbar":
					return MakeProgressBar(ctrl.prop);
				case "picturebox":
					return MakePictureBox(ctrl.prop);
				case "trackbar":
					return MakeTrackBar(ctrl.prop);
				case "treeview":
					return MakeTreeView(ctrl.prop);
				default:
					return "";
			}
		}

		/// <summary>
		/// Opens package MyFrame as a Wx::Frame subclass and imports Wx with :everything so the
		/// unprefixed style constants used by the makers resolve. sub new is left open for the
		/// control code and GetFooter.
		/// </summary>
		protected override string MakeForm(string size, string caption, string borderstyle, string showintaskbar,
			string stayontop, string maximize, string minimize)
		{
			string code = "\r\npackage MyFrame;\r\nuse Wx qw(:everything);\r\nuse vars qw(@ISA);\r\n@ISA=qw(Wx::Frame);\r\n\r\nsub new {\r\n"+
				Convertor.AddIndentation()+
				"my( $class ) = shift;\r\n";

			string style = "SYSTEM_MENU | CAPTION | "+
				Convertor.GetBorderStyle(borderstyle)+" | "+
				Convertor.GetShowInTaskbar(showintaskbar)+" | "+
				Convertor.GetStayOnTop(stayontop)+" | "+
				Convertor.GetMaximizeBox(maximize)+" | "+
				Convertor.GetMinimizeBox(minimize);

			// The frame has no parent (undef), id -1, the quoted caption, the default position
			// [-1,-1] and the size from Size2String.
			code+=Convertor.AddIndentation(2)+
				"my $this = $class->SUPER::new( undef, -1, '"+
				ConvBase.Quote(caption)+
				"', [-1,-1], "+
				Convertor.Size2String(size)+");"+
				Environment.NewLine;

			// Declares the $panel that GetParent names for every control.
			code+=Convertor.AddIndentation(2)+
				"my $panel = Wx::Panel->new($this, -1);"+
				Environment.NewLine;

			code+=Environment.NewLine;

			return code;
		}

		/// <summary>
		/// Runs the written script and then deletes it. The calling thread blocks until the script
		/// exits.
		/// </summary>
		protected override void RunProgram()
		{			
			Process p = new Process();

			// An empty PERL_PATH starts the script file by name alone; otherwise the interpreter
			// is started with the path in double quotes, so paths with spaces stay one argument.
			if (Settings.PERL_PATH=="")
				p.StartInfo.FileName = filename;
			else
			{
				p.StartInfo.Arguments = "\""+filename+"\"";
				p.StartInfo.FileName = Settings.PERL_PATH;
			}

			try
			{
				p.Start();
			}
			catch (System.ComponentModel.Win32Exception)
			{
				p.Dispose();
				File.Delete(filename);
				ErrorHandling.ReportError("Can't Locate Perl. \nMake sure the Perl location specified in the Settings Window is correct.");
				return;
			}
			// Waiting before deleting keeps the script file in place while Perl is still running
			// it.
			p.WaitForExit();
			p.Dispose();

			File.Delete(filename);
		}
	}
}
