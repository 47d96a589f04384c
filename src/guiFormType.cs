/*
 * Wraps a guiForm to expose a fixed set of form settings through properties. Several of them read
 * and write the form's underscore-prefixed members rather than like-named properties, and GetProps
 * collects all of them by reflection.
 */
using System;
using Drawing = System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;

namespace guie {
	public class guiFormType {
		
		private guiForm frm;
		
		public guiFormType(guiForm frm) {
			this.frm = frm;
		}
		
		public Drawing.Size Size {
			get {
				return frm.Size;
			} set {
				frm.Size = value;
			}
		}
		
		public string Caption {
			get {
				return frm.Caption;
			} set {
				frm.Caption = value;
			}
		}
		
		public bool ShowInTaskbar {
			get {
				return frm._ShowInTaskbar;
			} set {
				frm._ShowInTaskbar = value;
			}
		}
		
		public FormBorderStyle Border {
			get {
				return frm._Border;
			} set {
				frm._Border = value;
			}
		}
		
		public bool StayOnTop {
			get {
				return frm._StayOnTop;
			} set {
				frm._StayOnTop = value;
			}
		}
		
		public Drawing.Image Icon {
			get {
				return frm._Icon;
			} set {
				frm._Icon = value;
			}
		}
		
		public bool MinimizeBox {
			get {
				return frm.MinimizeBox;
			} set {
				frm.MinimizeBox = value;
			}
		}
		
		public bool MaximizeBox {
			get {
				return frm.MaximizeBox;
			} set {
				frm.MaximizeBox = value;
			}
		}
		
		public Hashtable GetProps()
	  	{
			Hashtable ht = new Hashtable();
			Type typ = GetType();
			PropertyInfo[] pps = typ.GetProperties();
			foreach(PropertyInfo in_pp in pps)
		  	{
				// Unlike ControlType.GetProps, nothing catches here, so a getter that throws makes
				// the whole call fail.
				ht.Add(in_pp.Name,in_pp.GetValue(this,null));
		  	}
			return ht;
	  	}
		
	}
}
