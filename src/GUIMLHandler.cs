/*
 * Saves a designed form and its controls to a UTF-16 XML markup file, and reads such a file back
 * into the designer, using reflection over property objects in both directions. save writes each
 * property of the form's property object as an attribute of the root form element. It then writes
 * one control element per entry of the controls list, with one child element per non-null,
 * non-default property, tagged with its declared type name. open reads the same layout: each
 * control element creates a control through the ControlManager and pushes it on a stack, and each
 * later property element is converted by its type tag and set on the control on top of that stack.
 * The filename-only overloads depend on fields that the five-argument overloads set first.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;	
using System.Reflection;
namespace guie {
	/// <summary>
	/// Handle all works related to GUIML.
	/// </summary>
	public class GUIMLHandler{
		/// <summary>
		/// These are set by the five-argument save and open overloads and read by the filename-only
		/// ones; each controls entry is a ControlStruct whose prop object supplies the saved
		/// properties.
		/// </summary>
		private ArrayList controls;
		private guiFormType guiform_prop;
		private ControlManager control_manager;
		private guiForm guiform;
		// default properties.
		private Hashtable defaultProperties;

		/// <summary>
		/// Values are the strings that property values give through ToString, so IsDefault can
		/// match them; a property whose text equals one of these is left out of the file, so open
		/// never sets it.
		/// </summary>
		public GUIMLHandler(){
			defaultProperties = new Hashtable();
			defaultProperties["Enabled"] = "True";
			defaultProperties["BackColor"] = "Color [Control]";
			defaultProperties["ForeColor"] = "Color [Black]";
		}
		/// <summary>
		/// Properties are matched by name on the ControlType object that ControlManager.GetProp
		/// returns for the control on top of the stack, not on the control itself.
		/// </summary>
		private void SetProp(Stack stack_controls, string name, object val){
			if (val != ""){
				Control ctrl = (Control)stack_controls.Peek();
				ControlType ctrl_prop = control_manager.GetProp(ctrl);
				Type type = ctrl_prop.GetType();
				try{
					// GetProperty returns null for an unknown name, and the exception that follows
					// is swallowed below, so an element with no matching property is ignored
					// silently; a failed conversion is ignored the same way.
					PropertyInfo propInfo = type.GetProperty(name);
					System.Type proptype = propInfo.PropertyType;

					// condition to fix bug while opening PictureBox Image.
					if (ctrl.GetType() == typeof(GUIE_PictureBox) && name == "Image"){
						// Convert.ChangeType returns a non-IConvertible value only when its
						// runtime type equals the target exactly; an image loaded from a raster
						// file is a Bitmap, so targeting Bitmap lets it through where the declared
						// Image type would throw.
						proptype = typeof(System.Drawing.Bitmap);					
					}			
					// Strings read from the file are converted here to the property's type, e.g.
					// "120" to an int for an int property; values that open has already converted
					// pass through.
					propInfo.SetValue(ctrl_prop, Convert.ChangeType(val, proptype), null);
				}catch(Exception){ }
			}
		}
		/// <summary>
		/// The comparison ignores case and works on text: a colour whose ToString gives "Color
		/// [Control]" counts as default for BackColor but not for ForeColor.
		/// </summary>
		private bool IsDefault(string name, string val){
			if (defaultProperties.ContainsKey(name) &&
				((string)defaultProperties[name]).ToLower() == val.ToLower()){
				return true;
			}
			return false;
		}
		/// <summary>
		/// Stores the collaborators for this and later calls, then writes the file; returns false
		/// after an error dialog if the file or an image cannot be written.
		/// </summary>
		public bool save(ControlManager control_manager, ArrayList controls, guiForm guiform, guiFormType props, string filename){
			this.controls = controls;
			this.guiform_prop = props;
			this.control_manager = control_manager;
			this.guiform = guiform;
			return save(filename);
		}
		public bool save(string filename){
			// c supplies the name prefix for image files; until the control loop assigns each
			// control in turn, form image names are built from this new Control's Name.
			Control c = new System.Windows.Forms.Control();
			Type type = null;
			PropertyInfo[] props = null;
			object o = new object();
			XmlTextWriter writer = null;
			StreamWriter sw = null;

			// try to open file.
			try{
				// Unicode here means UTF-16, and open reads with the same encoding, so the two
				// must change together.
				sw = new StreamWriter(
					filename,
					false,			// truncate
					System.Text.Encoding.Unicode);
				writer = new XmlTextWriter(sw);
			}catch(Exception e){
				// Either object may still be null when construction failed, so this cleanup
				// ignores any exception.
				try{
					writer.Close();
					sw.Close();
				}catch{ }
				frmError.Show(e, "Error Saving File!");
				return false;
			}

			writer.Formatting = Formatting.Indented; 

			// start writing now.
			writer.WriteStartDocument();
			writer.WriteStartElement("form");

			// Records the current culture name, e.g. "en-US"; values below, such as DateTime
			// arrays, are written in the current culture's ToString format.
			writer.WriteAttributeString("culture", System.Globalization.CultureInfo.CurrentCulture.ToString());

			type = guiform_prop.GetType();
			props = type.GetProperties();

			// Every public property of the form's property object becomes an attribute named after
			// it; open reads Size, Caption, ShowInTaskbar, Border, StayOnTop, Icon, MaximizeBox
			// and MinimizeBox back by those names.
			foreach(PropertyInfo prop in props){
				o = prop.GetValue(guiform_prop, null);

				if (o is Bitmap){
					Bitmap bmp = (Bitmap)o;
					// The attribute stores only this bare file name; open rebuilds the full path
					// against the markup file's folder when the name alone does not exist.
					string bmpfile = c.Name + "img." + ConvBase.GetImageFormat(bmp.RawFormat, null);
					// Images are written next to the markup file.
					string folder = Path.GetDirectoryName(filename);

					try{
						bmp.Save(Path.Combine(folder, bmpfile));
					}catch(System.IO.IOException){
						// On a save failure, one retry is made with a leading underscore, and the
						// attribute below records that name.
						bmpfile = "_" + bmpfile;
						try{ bmp.Save(Path.Combine(folder, bmpfile)); }
						catch(Exception ex){

							writer.Close();
							sw.Close();
							frmError.Show(ex, "Error Saving File!");
							return false;
						}
                    }catch(System.Runtime.InteropServices.ExternalException){
						bmpfile = "_" + bmpfile;
						try{ bmp.Save(Path.Combine(folder, bmpfile)); }
						catch(Exception ex){
							writer.Close();
							sw.Close();
							frmError.Show(ex, "Error Saving File!");
							return false;
						}
                    }

					writer.WriteAttributeString("", prop.Name, "", bmpfile);
				}else{
					// Convert.ToString turns a null value into an empty attribute.
					writer.WriteAttributeString("", prop.Name, "", Convert.ToString(o));
				}
			}

			// Controls are written in list order, each as its own control element, and open
			// recreates them in that order.
			foreach(ControlStruct st in controls){
				writer.WriteStartElement("control");

				c = st.ctrl;
				type = st.prop.GetType();
				props = type.GetProperties();


				// write control type
				writer.WriteStartAttribute("","type","");
				writer.WriteString(st.type);
				writer.WriteEndAttribute();

				foreach(PropertyInfo prop in props){
					// later it makes sure only nonnull props are written.
					// thus making resulting XML file smaller.
					// By neglecting properties that are same as that of control's default
					// properties, we do the same.

					o = prop.GetValue(st.prop, null);

					// not sure whether I should use prop.PropertyType.ToString() or o.GetType()
					// to save the type of data.

					// neglect null properties.
					// neglect default values.
					if (o != null && !IsDefault(prop.Name, o.ToString())){
						// The element name is the property name, and the type attribute is the
						// declared type's full name, which open matches against literal strings;
						// renaming a property or changing its type stops files saved earlier from
						// loading that value.
						writer.WriteStartElement(prop.Name);
						writer.WriteStartAttribute("", "type", "");
						writer.WriteString(prop.PropertyType.ToString());
						writer.WriteEndAttribute();
						
						if (o != null){
							if (o is string[]){
								// ListView items are each split on commas and bracketed: {"a,b"}
								// becomes "[StringItemArray: [a,b,],]"; an empty array leaves only
								// the prefix, with no closing bracket.
								if (st.type == "listview" && prop.Name == "Items"){
									writer.WriteString("[StringItemArray: ");
									foreach(string item in (string[])o){
										if (item != null){
											writer.WriteString("[");
											foreach(string subitem in item.Split(',')){
												writer.WriteString(subitem + ",");
											}
											writer.WriteString("],");
										}
									}
									if (((string[])o).Length > 0){
										writer.WriteString("]");
									}									}else{
									// Other string arrays drop null entries: {"x","y"} becomes
									// "[StringArray: x,y,]".
									writer.WriteString("[StringArray: ");
									foreach(string item in (string[])o){
										if (item != null){
											writer.WriteString(item + ",");
										}
									}
									if (((string[])o).Length > 0){
										writer.WriteString("]");
									}								}
							}else if (o is DateTime[]){
								// Each DateTime uses its default ToString, so this text depends on
								// the current culture.
								writer.WriteString("[DateTimeArray: ");
								foreach(DateTime item in (DateTime[])o){
									writer.WriteString(item + ",");
								}
								writer.WriteString("]");
							}else if (o is System.Windows.Forms.ListViewItem[]){
								// Each item becomes a parenthesised list of its subitem texts,
								// e.g. one item with subitems a and b gives "[ItemCollection:
								// (a,b,),]".
								writer.WriteString("[ItemCollection: ");
								foreach(System.Windows.Forms.ListViewItem item in (System.Windows.Forms.ListViewItem[])o){
									writer.WriteString("(");
									foreach(System.Windows.Forms.ListViewItem.ListViewSubItem subitem in item.SubItems){
										writer.WriteString(subitem.Text + ",");
									}
									writer.WriteString("),");
								}
								writer.WriteString("]");
							}else if (o is Bitmap || o is Image){
								Image bmp = (Image)o;
								string bmpfile;
								// The "backimg." and "img." suffixes keep a control's BackImage
								// file apart from its other image file.
								if (prop.Name == "BackImage"){
									bmpfile = c.Name + "backimg." + ConvBase.GetImageFormat(bmp.RawFormat, null);
								}else{
									bmpfile = c.Name + "img." + ConvBase.GetImageFormat(bmp.RawFormat, null);
								}
								string folder = Path.GetDirectoryName(filename);

								try{
									bmp.Save(Path.Combine(folder, bmpfile));
								}catch(System.IO.IOException ex){
									// An image that cannot be written aborts the save, closes the
									// writer and stream, and reports the error.
									writer.Close();
									sw.Close();
									frmError.Show(ex, "Error Saving File!");
									return false;
								}catch(System.Runtime.InteropServices.ExternalException ex){
									writer.Close();
									sw.Close();
									frmError.Show(ex, "Error Saving File!");
									return false;
								}

								// Unlike the form icon, this element stores the full combined
								// path, which open passes straight to Image.FromFile.
								writer.WriteString(Path.Combine(folder, bmpfile));
							}else if (o is System.Windows.Forms.TreeNodeCollection){
								// ConvBase writes the tree straight into the writer, and open
								// reads it back with ReadInnerXml, so this element's content may
								// be markup rather than plain text.
								ConvBase.TreeNode2String((System.Windows.Forms.TreeNodeCollection)o, writer);
							}else if (o is System.Windows.Forms.ListView.ListViewItemCollection){
								System.Windows.Forms.ListView.ListViewItemCollection items = (System.Windows.Forms.ListView.ListViewItemCollection)o;
								// Each row becomes "[Row: " plus its subitem texts, with no outer
								// wrapper: two rows give "[Row: a,b,][Row: c,]".
								foreach(System.Windows.Forms.ListViewItem item in items){
									writer.WriteString("[Row: ");
									foreach(System.Windows.Forms.ListViewItem.ListViewSubItem subitem in item.SubItems){
										writer.WriteString(subitem.Text + ","); 
									}
									writer.WriteString("]");
								}
							}else{
								writer.WriteString(Convert.ToString(o));
							}
						}

						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement(); // Control
			}
			// WriteEndDocument closes the still-open form element before the writer and stream are
			// closed.
			writer.WriteEndDocument();
			writer.Close();
			sw.Close();
			return true;
		}

		public bool open(ControlManager control_manager, ArrayList controls, guiForm guiform, guiFormType props, string filename){
			this.controls = controls;
			guiform_prop = props;
			this.control_manager = control_manager;
			this.guiform = guiform;

			return open(filename);
		}
		public bool open(string filename){
			Stack controls_stack = new Stack();
			XmlTextReader reader = null;
			StreamReader sr = null;
			Control lastctrl = null;			// the root control that was added.

			try{
				// The file is read as UTF-16 to match save.
				sr = new StreamReader(
					filename,
					System.Text.Encoding.Unicode);
				reader = new XmlTextReader(sr);
				// With no resolver, external DTDs and entities that the file references are not
				// fetched.
				reader.XmlResolver = null;
			}catch(Exception e){
				frmError.Show(e, "Error Opening File!");
				return false;
			}

			try{
				// ReadInnerXml leaves the reader on the node after the element it read, which the
				// next turn takes as it is rather than reading past it.
				bool moved = false;
				// moved is set only after ReadInnerXml; on every other turn, Read is called once.
				while (moved || reader.Read()) {
					moved = false;
					switch (reader.NodeType) {
						case XmlNodeType.Element: // The node is an element.
							if (reader.Name == "control"){
								string type = reader.GetAttribute("type");
								// Property elements that come after this one, up to the next
								// control element, all target this control, since SetProp peeks at
								// the stack.
								lastctrl = control_manager.MakeControl(type, false);
								controls_stack.Push(lastctrl);
							}else if (reader.Name == "form"){
								string size;
								string caption, showintaskbar, border, stayontop, icon, maximize, minimize;
								// If an attribute cannot be read, the whole form element is
								// skipped and the form keeps its current properties.
								try{
									size = reader.GetAttribute("Size");
									
									// properties 
									caption = reader.GetAttribute("Caption");
									showintaskbar = reader.GetAttribute("ShowInTaskbar");
									border = reader.GetAttribute("Border");
									stayontop = reader.GetAttribute("StayOnTop");
									icon = reader.GetAttribute("Icon");
									maximize = reader.GetAttribute("MaximizeBox");
									minimize = reader.GetAttribute("MinimizeBox");
								}catch{
									continue;
								}

								// if file was not found, try to look in GUI's folder
								if(! System.IO.File.Exists(icon)){
									// Replaces the last segment of the markup path with the icon
									// name: for C:\gui\main.xml and mainimg.png the result is
									// C:\gui\mainimg.png.
									string[] explode = filename.Split(Path.DirectorySeparatorChar);
									explode[explode.Length-1] = icon;

									string final = "";

									int i = 0;
									foreach(string exploded in explode){
										final += exploded;
										if (i < explode.Length-1){
											final += Path.DirectorySeparatorChar;
										}
										i += 1;
									}

									icon = final;
								}

								guiform_prop.Size = ConvBase.ConvSize(size);
								
								guiform_prop.Caption = caption;
								guiform_prop.ShowInTaskbar = ConvBase.ConvBool(showintaskbar);
								guiform_prop.StayOnTop = ConvBase.ConvBool(stayontop);
								try{
									// A missing or unreadable icon leaves the form's current Icon
									// in place.
									guiform_prop.Icon = System.Drawing.Image.FromFile(icon);
								}catch{ }
								guiform_prop.Border = ConvBase.ConvBorder(border);
								guiform_prop.MaximizeBox = ConvBase.ConvBool(maximize);
								guiform_prop.MinimizeBox = ConvBase.ConvBool(minimize);
								
							}else{
								string type = reader.GetAttribute("type");

								// The type attribute written by save picks the ConvBase parser;
								// ReadString returns the element's text and stops on its end tag.
								if (type == "System.Drawing.Color"){
									System.Drawing.Color color = ConvBase.ConvColor(reader.ReadString());
									SetProp(controls_stack, reader.Name, color);
								}else if (type == "System.Drawing.Font"){
									System.Drawing.Font font = ConvBase.ConvFont(reader.ReadString());
									SetProp(controls_stack, reader.Name ,font);
								}else if (type == "System.Windows.Forms.TickStyle"){
									TickStyle tic = ConvBase.ConvTickStyle(reader.ReadString());
									SetProp(controls_stack, reader.Name, tic);
								}else if (type == "System.Windows.Forms.Orientation"){
									Orientation orient = ConvBase.ConvOrientation(reader.ReadString());
									SetProp(controls_stack, reader.Name ,orient);
								}else if (type == "System.Drawing.Image"){
									string file = reader.ReadString();
                                    if (file == "") // this gets triggered if the Image is This [Form] for Pictureboxes.
                                        continue;
                                    // Image.FromFile throws for a missing file, which ends the
                                    // whole open through the outer catch and returns false.
                                    Image img = Image.FromFile(file);
                                    SetProp(controls_stack, reader.Name, img);
								}else if (type == "System.Drawing.Point"){
									Point point = ConvBase.ConvPoint(reader.ReadString());
									SetProp(controls_stack, reader.Name, point);
								}else if (type == "System.Drawing.Size") {
									Size size = ConvBase.ConvSize(reader.ReadString());
									SetProp(controls_stack, reader.Name, size);
								}else if (type == "System.Windows.Forms.Cursor"){
									Cursor cursor = ConvBase.ConvCursor(reader.ReadString());
									SetProp(controls_stack, reader.Name, cursor);
								}else if (type == "System.String[]"){
									string[] strings = ConvBase.ConvStringArray(reader.ReadString());
									SetProp(controls_stack,reader.Name, strings);
								}else if (type == "System.Windows.Forms.ListViewItem[]"){												
										System.Windows.Forms.ListViewItem[] items = ConvBase.ConvItems(reader.ReadString());
									SetProp(controls_stack, reader.Name, items);
								}else if (type == "System.DateTime[]"){
									DateTime[] datetimes = ConvBase.ConvDateTimeArray(reader.ReadString());
									SetProp(controls_stack, reader.Name, datetimes);
								}else if (type == "System.DateTime"){
									DateTime datetime = ConvBase.ConvDateTime(reader.ReadString());
									SetProp(controls_stack, reader.Name, datetime);
								}else if (type == "System.Windows.Forms.Day"){
									Day day = ConvBase.ConvDay(reader.ReadString());
									SetProp(controls_stack, reader.Name, day);
								}else if (type == "System.Windows.Forms.TreeNodeCollection"){
									string treename = reader.Name;
									// ReadInnerXml consumes the element and its end tag and leaves
									// the reader on the next node, so moved makes the loop handle
									// that node instead of reading past it.
									string inner = reader.ReadInnerXml();
									moved = true;

									TreeNode[] nodes = ConvBase.ConvTree(inner);

									// The nodes go into a fresh TreeView's collection because
									// TreeNodeCollection has no public constructor; SetProp
									// assigns that collection, not the array.
									TreeView tree = new TreeView();
									TreeNodeCollection nodes_collection = tree.Nodes;
									foreach(TreeNode node in nodes){
										nodes_collection.Add(node);
									}
									SetProp(controls_stack, treename, nodes_collection);
								}else if (type == "System.Windows.Forms.ListView+ListViewItemCollection"){
									ListView lv = new ListView();
									ConvBase.ConvItemCollection(lv.Items, reader.ReadString());
									SetProp(controls_stack, reader.Name, lv.Items);
								}else{
									string val = reader.ReadString();
									// Untyped text is tried as a Boolean first, then as GroupName,
									// and otherwise passed as a string for ChangeType to convert
									// to the property's type.
									if (val == "True" || val == "False"){
										SetProp(controls_stack, reader.Name, ConvBase.ConvBool(val));
									}else if (reader.Name == "GroupName"){ // another hardcoding job sighs
										if (val != "" && val != null){
											Control ctrl = (Control)controls_stack.Peek();
											ControlType ctrl_prop = control_manager.GetProp(ctrl);
											ctrl_prop.SetGroupName(val);
										}
									}else{
										SetProp(controls_stack, reader.Name, val);
									}
								}
							}
							break;
						case XmlNodeType.EndElement:
							if (reader.Name == "Control"){
								controls_stack.Pop();
							}
							break;
					} // switch
				} // while

				// another hardcoded malarky
				control_manager.DoGroupAssociation();

			}catch(Exception e){
				// Any exception while reading, such as malformed markup or a missing image, shows
				// the error and makes open return false.
				frmError.Show(e, "Error Opening File!");
				return false;
			}finally{
				// The finally block closes the reader and stream on both the success path and the
				// error path.
				reader.Close();
				sr.Close();
			}

			reader.Close();
			sr.Close();
			return true;
		}
	} // class
} // namespace
