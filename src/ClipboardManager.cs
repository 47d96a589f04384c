/*
 * Stores a group of designer controls and pastes duplicates of them. AddToClipboard replaces the
 * stored list with the given ControlStruct entries. PasteFromClipboard creates one control per
 * entry through the MakeControl delegate, looks up its entry through GetStruct, and copies the
 * source's property values onto it by reflection. Both delegates come from the constructor.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

namespace guie
{
	internal class ClipboardManager
	{
        public delegate Control DMakeControl(string controlType, bool isSelection);
        public DMakeControl MakeControl;

        public delegate ControlStruct DGetStruct(Control ctrl);
        public DGetStruct GetStruct;

		/// <summary>
		/// Holds the entries themselves, so a paste reads each source's properties as they are at
		/// paste time.
		/// </summary>
		ArrayList controlClipboard = new ArrayList();

		public ClipboardManager(DMakeControl MakeControl, DGetStruct GetStruct)
		{
			this.MakeControl = MakeControl;
			this.GetStruct = GetStruct;
		}

        private void SetProp(ControlStruct cstruct, string name, object val)
        {
            if (val != (object)"")
            {
                Control c = cstruct.ctrl;
                ControlType prop = cstruct.prop;
                Type type = prop.GetType();
                // Any failure, such as a name with no matching property or a value
                // Convert.ChangeType cannot convert, is swallowed so the remaining properties
                // still get copied.
                try
                {
                    PropertyInfo pi = type.GetProperty(name);
                    Type argType = pi.PropertyType;
                    // For a picture box's Image the value is converted to Bitmap rather than the
                    // property's declared type.
                    if ((c.GetType() == typeof(GUIE_PictureBox)) && (name == "Image"))
                        argType = typeof(Bitmap);
                    pi.SetValue(prop, Convert.ChangeType(val, argType), null);
                }
                catch (Exception)
                {
                }
            }
        }

        private ControlStruct GetCopyOfControl(ControlStruct cstruct)
        {
            Control cnew = MakeControl(cstruct.type, false);
            ControlStruct cstructnew = GetStruct(cnew);

            Hashtable hash = cstruct.prop.GetProps();

            IDictionaryEnumerator en = hash.GetEnumerator();
            while (en.MoveNext())
            {
                string key = (string)en.Key;
                object value = en.Value;
                if (key != "Name")
                {
                    // Offsets the copy by 10 pixels each way from its source, so (40, 60) becomes
                    // (50, 70); since the sources stay on the clipboard, two pastes put their
                    // copies at the same spot.
                    if (key == "Location")
                        value = new Point(((Point)value).X + 10, ((Point)value).Y + 10);
                    SetProp(cstructnew, key, value);
                }
            }
            return cstructnew;
        }

        public void ClearClipboard()
        {
            controlClipboard.Clear();
        }

		public void AddToClipboard(ArrayList controls)
		{
			controlClipboard.Clear();
			foreach(ControlStruct cstruct in controls)
			{
				controlClipboard.Add(cstruct);
			}
		}

		public void PasteFromClipboard()
		{
			foreach(ControlStruct cstruct in controlClipboard)
			{
				GetCopyOfControl(cstruct);
			}
		}
	}
}
