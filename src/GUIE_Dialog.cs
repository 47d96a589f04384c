/*
 * Defines fixed-size picture-box placeholders that stand for non-visual dialogs on a form. Each
 * shows an icon loaded from an embedded resource and holds its dialog settings as public fields
 * with defaults. The base class keeps every placeholder at 32 by 32 pixels and accepts arrow keys
 * as input.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;

namespace guie {
	public class GUIE_Dialog : PictureBox {
		/// <summary>
		/// Claiming the arrow keys stops them from moving focus, so they reach the control's key
		/// events.
		/// </summary>
		protected override bool IsInputKey(Keys key)
		{
			switch(key)
			{
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					return true;
				default:
					return base.IsInputKey(key);
			}
		}
		public GUIE_Dialog() {
			this.Size = new Size(32,32);
		}
		/// <summary>
		/// Resets the size on every resize and skips base.OnResize, so handlers of the Resize event
		/// are not raised.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			this.Size = new Size(32,32);
		}
	}
	public class GUIE_DialogOpen : GUIE_Dialog {
		public bool AllowMultiple = false;
		public string Filter = "";
		public string FileName = "";
		public string InitialDir = "";
		public string TitleCaption = "Choose a file";
		public GUIE_DialogOpen() {
			// GetManifestResourceStream returns null when the name matches no embedded resource,
			// and FromStream then throws, so the name must carry the resource's full namespace
			// path.
			Image = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("guie.img.dialogopen.gif"));
		}
	}
	public class GUIE_DialogSave : GUIE_Dialog {
		public bool AllowMultiple = false;
		public string Filter = "";
		public string FileName = "";
		public string InitialDir = "";
		public string TitleCaption = "Choose a file";
		public GUIE_DialogSave() {
			Image = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("guie.img.dialogsave.gif"));
		}
	}
	public class GUIE_DialogColor : GUIE_Dialog {
		public Color Color = Color.FromArgb(255,255,255);
		public bool FullColor = true;
		public GUIE_DialogColor() {
			Image = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("guie.img.dialogcolor.gif"));
		}
	}
	public class GUIE_DialogFolderBrowser : GUIE_Dialog {
		public string SelectedPath = "";
		public bool AllowNewFolder = true;
		public GUIE_DialogFolderBrowser() {
			Image = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("guie.img.dialogdir.gif"));
		}
	}
	public class GUIE_DialogFont : GUIE_Dialog {
		/// <summary>
		/// Starts from the default font of a new text box.
		/// </summary>
		public Font SelectedFont = new TextBox().Font;
		public Color Color = Color.FromArgb(0,0,0);
		public bool ShowEffects = true;
		public bool ShowHelp = true;
		public GUIE_DialogFont() {
			Image = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("guie.img.dialogfont.gif"));
		}
	}
}
