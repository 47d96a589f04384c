using System;
using System.IO;
using System.Drawing;

namespace guie
{
	public enum GuiTypeEnum { wxPython, wxRuby, wxPerl, IronPython }

	public enum TabTypeEnum { Tab, Space }

	/// <summary>
	/// The designer's settings. The values live in static fields; the one instance loads the
	/// saved ones and writes back what the settings dialog lets a user change.
	/// </summary>
	public class Settings
	{
		public static string VERSION = "1.0";

		public static Size GUIFORM_DEFAULT_SIZE = new Size(400, 300);

		public static int CONTROL_SELECTION_SIZE = 6;
		public static int SNAP_TO_GRID = 8;
		public static int CONTROL_MOVE_JUMP = 1;
		public static int CONTROL_CURSOR_AREA = 5;
		public static int CONTROL_COMBO_OFFSET_FIX = 0;

		// The design area starts below the caption bar; ControlType's readonly offsets take these.
		public static int CTRL_OFFSET_X = 5;
		public static int CTRL_OFFSET_Y = 23;

		public static Point CONTROL_MIN_LOCATION = new Point(0, 0);
		public static Size CONTROL_MIN_SIZE = new Size(5, 5);
		public static Point CONTROL_DEFAULT_LOC = new Point(CTRL_OFFSET_X + 8, CTRL_OFFSET_Y + 8);

		public static bool SHOW_CODE = true;
		public static bool MAIN_ASK_EXIT = true;
		public static bool ASK_GUI_TYPE = false;
		public static bool MAIN_OPEN_MAXIMIZED = false;

		// An empty path starts the generated script through its file association.
		public static string PYTHON_PATH = "";
		public static string RUBY_PATH = "";
		public static string PERL_PATH = "";
		public static string IRONPYTHON_PATH = "";

		public static GuiTypeEnum SELECTED_GUI_TYPE = GuiTypeEnum.wxPython;
		public static TabTypeEnum TABTYPE = TabTypeEnum.Tab;
		public static int NUMSPACE = 4;

		private static Settings instance;

		private Settings()
		{
		}

		/// <summary>
		/// The one Settings object; the first call loads the saved settings, and a missing or
		/// unreadable file keeps the defaults.
		/// </summary>
		public static Settings Instance()
		{
			if (instance == null)
			{
				instance = new Settings();
				instance.Load();
			}
			return instance;
		}

		private static string FileName()
		{
			return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "guie"), "settings.txt");
		}

		private void Load()
		{
			string[] lines;
			try
			{
				lines = File.ReadAllLines(FileName());
			}
			catch (Exception)
			{
				return;
			}
			foreach (string line in lines)
			{
				int eq = line.IndexOf('=');
				if (eq < 0)
					continue;
				string val = line.Substring(eq + 1);
				try
				{
					switch (line.Substring(0, eq))
					{
						case "MAIN_ASK_EXIT": MAIN_ASK_EXIT = Convert.ToBoolean(val); break;
						case "MAIN_OPEN_MAXIMIZED": MAIN_OPEN_MAXIMIZED = Convert.ToBoolean(val); break;
						case "SHOW_CODE": SHOW_CODE = Convert.ToBoolean(val); break;
						case "ASK_GUI_TYPE": ASK_GUI_TYPE = Convert.ToBoolean(val); break;
						case "SELECTED_GUI_TYPE": SELECTED_GUI_TYPE = (GuiTypeEnum)Enum.Parse(typeof(GuiTypeEnum), val); break;
						case "GUIFORM_WIDTH": GUIFORM_DEFAULT_SIZE.Width = Convert.ToInt32(val); break;
						case "GUIFORM_HEIGHT": GUIFORM_DEFAULT_SIZE.Height = Convert.ToInt32(val); break;
						case "PYTHON_PATH": PYTHON_PATH = val; break;
						case "RUBY_PATH": RUBY_PATH = val; break;
						case "PERL_PATH": PERL_PATH = val; break;
						case "IRONPYTHON_PATH": IRONPYTHON_PATH = val; break;
						case "TABTYPE": TABTYPE = (TabTypeEnum)Enum.Parse(typeof(TabTypeEnum), val); break;
						case "NUMSPACE": NUMSPACE = Convert.ToInt32(val); break;
					}
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Writes the settings the settings dialog edits; false when the file cannot be written.
		/// </summary>
		public bool Save()
		{
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(FileName()));
				File.WriteAllLines(FileName(), new string[] {
					"MAIN_ASK_EXIT=" + MAIN_ASK_EXIT,
					"MAIN_OPEN_MAXIMIZED=" + MAIN_OPEN_MAXIMIZED,
					"SHOW_CODE=" + SHOW_CODE,
					"ASK_GUI_TYPE=" + ASK_GUI_TYPE,
					"SELECTED_GUI_TYPE=" + SELECTED_GUI_TYPE,
					"GUIFORM_WIDTH=" + GUIFORM_DEFAULT_SIZE.Width,
					"GUIFORM_HEIGHT=" + GUIFORM_DEFAULT_SIZE.Height,
					"PYTHON_PATH=" + PYTHON_PATH,
					"RUBY_PATH=" + RUBY_PATH,
					"PERL_PATH=" + PERL_PATH,
					"IRONPYTHON_PATH=" + IRONPYTHON_PATH,
					"TABTYPE=" + TABTYPE,
					"NUMSPACE=" + NUMSPACE });
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
