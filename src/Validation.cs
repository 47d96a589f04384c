using System;
using System.Globalization;

namespace guie
{
	/// <summary>
	/// Checks for text typed into the settings dialog.
	/// </summary>
	public class Validation
	{
		public bool IsPositiveNumber(string text)
		{
			double num;
			return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out num) && num > 0;
		}

		public bool IsWholeNumber(string text)
		{
			int num;
			return int.TryParse(text, NumberStyles.None, CultureInfo.CurrentCulture, out num);
		}
	}
}
