/*
 * Entry point: enables visual styles, then runs frmMain until it closes.
 */
using System;
using System.Windows.Forms;

namespace guie
{
	internal static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new frmMain());
		}
	}
}
