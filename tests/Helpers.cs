using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace guie.Tests
{
	/// <summary>
	/// One design as the program joins it: a WindowManager with a PropertyGrid, its handlers, and a
	/// window made by AddWindow.
	/// </summary>
	public class Design
	{
		public PropertyGrid grid = new PropertyGrid();
		public WindowManager manager;
		public ArrayList added = new ArrayList();
		public int undoCount, redoCount;
		public string id;

		public Design()
		{
			Settings.SHOW_CODE = false;
			manager = new WindowManager(Settings.Instance(), grid);
			manager.AddWindowToGUI = delegate(Panel panel, string newId) { id = newId; };
			manager.MarkMousePosition = delegate(object sender, MouseEventArgs e) { };
			manager.MarkChange = delegate() { };
			manager.AddCtrl = delegate(ControlStruct cstruct) { added.Add(cstruct); };
			manager.DelCtrl = delegate(ControlStruct cstruct) { added.Remove(cstruct); };
			manager.SelectCtrl = delegate(ControlStruct cstruct) { };
			manager.AddUndo = delegate(int count) { undoCount = count; };
			manager.AddRedo = delegate(int count) { redoCount = count; };
			manager.AddWindow(new Size(600, 400));
		}

		public WindowStruct Window { get { return manager.GetWindowStruct(id); } }
		public ControlManager Controls { get { return Window.control_manager; } }

		/// <summary>
		/// Chooses a kind as the toolbox does and drags a rectangle from start to end on the form.
		/// </summary>
		public ControlStruct Draw(string kind, int x1, int y1, int x2, int y2)
		{
			manager.MakeControl(id, kind, true);
			Window.guiform.MakeCallback(Window.guiform, new Point(x1, y1), new Point(x2, y2));
			return (ControlStruct)Controls.controls[Controls.controls.Count - 1];
		}

		public void Key(params Keys[] keys)
		{
			foreach (Keys key in keys)
				Controls.KeyDown(this, new KeyEventArgs(key));
		}

		/// <summary>
		/// The rubber band of "Selection" around the whole form.
		/// </summary>
		public void SelectAll()
		{
			Draw("Selection", 0, 0, 2000, 2000);
		}
	}

	public static class Input
	{
		/// <summary>
		/// Raises the input a user gives a control, through the control's own On... method.
		/// </summary>
		public static void Raise(Control target, string handler, EventArgs e)
		{
			target.GetType().GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
				null, new Type[] { e.GetType() }, null).Invoke(target, new object[] { e });
		}
	}

	/// <summary>
	/// While it lives, answers each modal dialog by clicking its button with the given text, and
	/// keeps the dialogs' titles.
	/// </summary>
	public class Answer : IDisposable
	{
		Timer timer = new Timer();
		public ArrayList titles = new ArrayList();

		public Answer(string button)
		{
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
					foreach (Control c in form.Controls)
						if (form.Modal && c is Button && c.Text.Replace("&", "") == button)
						{
							titles.Add(form.Text);
							((Button)c).PerformClick();
							return;
						}
			};
			timer.Start();
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}

	public static class Files
	{
		public static string Temp(string name)
		{
			string dir = Path.Combine(Path.GetTempPath(), "guie-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return Path.Combine(dir, name);
		}
	}
}
