/*
 * Turns an XML layout file into program text and leaves the target-language pieces to subclasses:
 * header, form, control and footer. ConvControls streams the XML. Each control element pushes a
 * property bag onto a stack, and child elements fill the bag on top. When the control closes, its
 * bag is popped and rendered, while the form element is rendered as soon as it is met. Export
 * writes the result to a file and reports failures in a dialog. Run exports to a random temporary
 * file and then starts RunProgram on a new thread, using the filename set just before.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Threading;
using System.Xml;

namespace guie
{
	/// <summary>
	/// Property bag for one control element: type comes from its type attribute, and prop maps
	/// child element names to their text.
	/// </summary>
	public class ControlXML
	{
		public string type;
		public Hashtable prop;
	}

	/// <summary>
	/// Exporter base class
	/// </summary>
	public abstract class ExportBase
    {
        protected abstract string MakeCtrl(ControlXML ctrl);
        /// <summary>
        /// Each argument is the form element's raw attribute string, or null when that attribute is
        /// absent.
        /// </summary>
        protected abstract string MakeForm(string size, string caption, string borderstyle,string showintaskbar,string stayontop,string maximize,string minimize);
        protected abstract string GetHeader();
        protected abstract string GetFooter();
        /// <summary>
        /// Started on its own thread by Run, after filename already points at the exported file.
        /// </summary>
        protected abstract void RunProgram();
 

        protected Settings settings;
        private ArrayList _controls;
        private string _guiml_filename;
        public ArrayList controls
        {
            get
            {
                return this._controls;
            }
            set
            {
                this._controls = value;
            }
        }
        public string guiml_filename
        {
            get
            {
                return this._guiml_filename;
            }
            set
            {
                this._guiml_filename = value;
            }
        }

        public ExportBase(ConvBase Convertor)
        {
           
            this.settings = Settings.Instance();
            this.Convertor = Convertor;
        }
        /// <summary>
        /// Adds to the innermost open control. Null or empty values are dropped, and the first
        /// value for a name wins, so a second Text element inside one control is ignored. Peek
        /// throws InvalidOperationException if no control is open.
        /// </summary>
        public void SetProp(ref Stack stack_controls, string prop_name, string val)
        {
            if (val == null || val == "") return;
            ControlXML ctrl = ((ControlXML)(stack_controls.Peek()));
            if (!ctrl.prop.ContainsKey(prop_name))
                ctrl.prop.Add(prop_name, val);
        }
        /// <summary>
        /// Returns an empty string, with no header, if constructing the reader throws.
        /// </summary>
        public string ConvControls(string infilename)
        {
            string codes = "",sb_code="",sb_groupbox_code="";
            codes += GetHeader();

            Stack stack_controls = new Stack();
            XmlTextReader xmlTextReader = null;
            try
            {
                 xmlTextReader = new XmlTextReader(infilename);
                 // With no resolver, external resources such as DTDs or external entities are not
                 // fetched while reading.
                 xmlTextReader.XmlResolver = null;
            }
            catch(Exception)
            {
                return "";
            }  

            // ReadInnerXml leaves the reader on the node after the element it read, which the next
            // turn takes as it is rather than reading past it.
            bool moved = false;
            try
            {
                while (moved || xmlTextReader.Read())
                {
                    moved = false;
                    switch (xmlTextReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Nested controls stack up, so property elements always land in the
                            // most recently opened control that has not closed yet.
                            if (xmlTextReader.Name == "control")
                            {
                                string type = xmlTextReader.GetAttribute("type");
                                ControlXML ctrl = new ControlXML();
                                ctrl.type = type;
                                ctrl.prop = new Hashtable();
                                stack_controls.Push(ctrl);
                            }
                            else if (xmlTextReader.Name == "form")
                                codes += MakeForm(xmlTextReader.GetAttribute("Size"), xmlTextReader.GetAttribute("Caption"), xmlTextReader.GetAttribute("Border"),
                                    xmlTextReader.GetAttribute("ShowInTaskbar"), xmlTextReader.GetAttribute("StayOnTop"), xmlTextReader.GetAttribute("MaximizeBox"), xmlTextReader.GetAttribute("MinimizeBox"));

                            else if (xmlTextReader.Name == "Nodes")
                            {
                                // Nodes is kept as raw inner markup rather than text, because
                                // ReadString would stop at its first child element.
                                SetProp(ref stack_controls, xmlTextReader.Name, xmlTextReader.ReadInnerXml());
                                moved = true;
                            }
                            else
                                SetProp(ref stack_controls, xmlTextReader.Name, xmlTextReader.ReadString());
                            break;
                        case XmlNodeType.EndElement:
                            if (xmlTextReader.Name == "control")
                            {
                                // Rendering waits until the closing tag so that every property
                                // element of the control has been collected.
                                ControlXML ctrl = ((ControlXML)(stack_controls.Pop()));
                                if (ctrl.type == "groupbox")
                                    sb_groupbox_code += MakeCtrl(ctrl);
                                else
                                    sb_code += MakeCtrl(ctrl);
                            }
                            break;

                    }

                }
                // Output order is header, form text (appended while reading), all group boxes,
                // other controls, then footer. So a group box closed after a button still appears
                // before it.
                codes += sb_groupbox_code;
                codes += sb_code;
                codes += GetFooter();
            }
            finally
            {
                // Runs even when parsing throws; the exception then reaches Export's handler.
                xmlTextReader.Close();
            }

            return codes;
        }
        /// <summary>
        /// The output file is opened before converting. Any exception from opening, parsing or
        /// writing shows frmError and returns false. If ConvControls returns an empty string, an
        /// empty file is still written and true is returned.
        /// </summary>
        public bool Export(string infilename, string out_filename)
        {
            TextWriter tw_ctrls = null;
            string newcodes="";
            try
            {
                tw_ctrls = new StreamWriter(out_filename);
                newcodes=ConvControls(infilename);
                tw_ctrls.Write(newcodes);
            }
            catch (System.Exception ex)
            {
                frmError frmerror=new frmError(ex);
                frmerror.SetText("Error exporting file!");
                frmerror.ShowDialog();                
                return false;

            }finally
            {
                if (tw_ctrls != null)
                    tw_ctrls.Close();
            }
            // The code window appears only after a successful write and only when
            // Settings.SHOW_CODE is set.
            if (Settings.SHOW_CODE)
            {
                frmCode frmCode = new frmCode();
                frmCode.ShowCode(newcodes);
                frmCode.Show();
            }
            return true;
        }

        // Function to return a random string of letters, optionally in lower case
        private string RandomString(int size, bool lowerCase)
        {
            StringBuilder builder = new StringBuilder();
            Random random = new Random();
            char ch;
            // Each character is A to Z: 26 * NextDouble() lies in [0, 26), and flooring plus 65
            // gives codes 65 to 90. For example, 0.5 gives floor(78), which is 'N'.
            for (int i = 0; i < size; i++)
            {
                ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
                builder.Append(ch);
            }
            if (lowerCase)
                return builder.ToString().ToLower();
            return builder.ToString();
        }

        public bool Run(string infilename)
        {

            // Gives a name like tmp, then ten lowercase letters, a dot and the extension, in the
            // process's current directory.
            string outfilename = Path.Combine(System.Environment.CurrentDirectory, "tmp" + RandomString(10, true) + "."+this.extension);
            if (Export(infilename, outfilename))
            {
                // Set before the thread starts so that RunProgram sees this file. Run returns
                // without waiting for the program to finish.
                this.filename = outfilename;
                var thread = new Thread(this.RunProgram);
                thread.Start();
                return true;
            }
            return false;

        }

        protected string filename;
        protected ConvBase Convertor;
        /// <summary>
        /// Appended after a dot to the temporary file name that Run builds.
        /// </summary>
        protected string extension;
       
    }
}
