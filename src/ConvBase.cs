using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace guie
{
	/// <summary>
	/// Converter base class: each target toolkit turns the designer's values into its own syntax,
	/// and the static readers turn the text GUIMLHandler.save writes back into values.
	/// </summary>
	public abstract class ConvBase
	{
		public abstract string GetMaximizeBox(string maximize);
		public abstract string GetMinimizeBox(string minimize);
		public abstract string GetBorderStyle(string border);
		public abstract string GetStayOnTop(string stay);
		public abstract string GetShowInTaskbar(string show);
		public abstract string ConvTreeNodes(TreeNodeCollection tnodes, string father, string name, string count);
		public abstract string GetBitmapType(string ext);
		public abstract string rmvLeadZero(string s);
		public abstract string DateTime2String(string dt, string name);
		public abstract string Day2String(string day);
		public abstract string Orientation2String(string ori);
		public abstract string TickStyle2String(string tick);
		public abstract string Point2String(string p);
		public abstract string Size2String(string s);
		public abstract string List2String(string s);
		public abstract string Cursor2wx(string cursor);
		public abstract string Cursor2String(string cursor);

		public string AddIndentation()
		{
			return AddIndentation(1);
		}

		/// <summary>
		/// n levels of indentation; a level is a tab, or NUMSPACE spaces when TABTYPE is Space.
		/// </summary>
		public string AddIndentation(int n)
		{
			string level = Settings.TABTYPE == TabTypeEnum.Tab ? "\t" : new string(' ', Settings.NUMSPACE);
			string res = "";
			for (int i = 0; i < n; i++)
				res += level;
			return res;
		}

		/// <summary>
		/// The numbers of a text such as "{X=10,Y=20}" or "{Width=300, Height=200}", in order.
		/// </summary>
		private static int[] Numbers(string s)
		{
			if (s == null)
				return new int[0];
			MatchCollection m = Regex.Matches(s, "=(-?[0-9]+)");
			int[] res = new int[m.Count];
			for (int i = 0; i < m.Count; i++)
				res[i] = Convert.ToInt32(m[i].Groups[1].Value);
			return res;
		}

		public static Size ConvSize(string s)
		{
			int[] n = Numbers(s);
			if (n.Length < 2)
				return Size.Empty;
			return new Size(n[0], n[1]);
		}

		public static Point ConvPoint(string s)
		{
			int[] n = Numbers(s);
			if (n.Length < 2)
				return Point.Empty;
			return new Point(n[0], n[1]);
		}

		public static bool ConvBool(string s)
		{
			return s != null && s.Trim().ToLower() == "true";
		}

		private static object ConvEnum(Type type, string s, object fallback)
		{
			try
			{
				return Enum.Parse(type, s.Trim());
			}
			catch (Exception)
			{
				return fallback;
			}
		}

		public static FormBorderStyle ConvBorder(string s)
		{
			return (FormBorderStyle)ConvEnum(typeof(FormBorderStyle), s, FormBorderStyle.Sizable);
		}

		public static TickStyle ConvTickStyle(string s)
		{
			return (TickStyle)ConvEnum(typeof(TickStyle), s, TickStyle.BottomRight);
		}

		public static Orientation ConvOrientation(string s)
		{
			return (Orientation)ConvEnum(typeof(Orientation), s, Orientation.Horizontal);
		}

		public static Day ConvDay(string s)
		{
			return (Day)ConvEnum(typeof(Day), s, Day.Default);
		}

		/// <summary>
		/// Reads "Color [Red]", "Color [Control]" and "Color [A=255, R=1, G=2, B=3]".
		/// </summary>
		public static Color ConvColor(string s)
		{
			if (s == null)
				return Color.Empty;
			int[] n = Numbers(s);
			if (n.Length == 4)
				return Color.FromArgb(n[0], n[1], n[2], n[3]);
			Match m = Regex.Match(s, @"\[\s*(\w+)\s*\]");
			if (!m.Success || m.Groups[1].Value == "Empty")
				return Color.Empty;
			return Color.FromName(m.Groups[1].Value);
		}

		/// <summary>
		/// Reads "[Font: Name=Arial, Size=8.25, Units=3, ...]", the size in the current culture.
		/// </summary>
		public static Font ConvFont(string s)
		{
			Match m = Regex.Match(s == null ? "" : s, @"Name=(.*), Size=(.*), Units=([0-9]+)");
			if (!m.Success)
				return Control.DefaultFont;
			return new Font(m.Groups[1].Value, Convert.ToSingle(m.Groups[2].Value, CultureInfo.CurrentCulture),
				FontStyle.Regular, (GraphicsUnit)Convert.ToInt32(m.Groups[3].Value));
		}

		/// <summary>
		/// Reads "[Cursor: IBeam]" and Mono's "[Cursor:IBeam]" into the Cursors member of that name.
		/// </summary>
		public static Cursor ConvCursor(string s)
		{
			if (s == null)
				return Cursors.Default;
			string name = s.Replace("[Cursor:", "").Replace("]", "").Trim();
			System.Reflection.PropertyInfo pi = typeof(Cursors).GetProperty(name);
			if (pi == null)
				return Cursors.Default;
			return (Cursor)pi.GetValue(null, null);
		}

		/// <summary>
		/// A text made fit to stand between single quotes in Perl, Ruby or Python: backslashes and
		/// apostrophes are escaped, so "Don't" becomes "Don\'t".
		/// </summary>
		public static string Quote(string s)
		{
			return s == null ? s : s.Replace("\\", "\\\\").Replace("'", "\\'");
		}

		/// <summary>
		/// Where the day ('d'), month ('M') or year ('y') stands in a date the current culture
		/// writes: 0 for the first part, 1 for the second, 2 for the third.
		/// </summary>
		public static int DatePart(char part)
		{
			string pattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
			int pos = 0;
			foreach (char other in "dMy")
				if (pattern.IndexOf(other) < pattern.IndexOf(part))
					pos++;
			return pos;
		}

		public static DateTime ConvDateTime(string s)
		{
			DateTime dt;
			if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
				return dt;
			return DateTime.Today;
		}

		/// <summary>
		/// The comma-separated texts after a "[Prefix: " and before the closing "]"; the comma
		/// after the last text ends it, so "[StringArray: a,,b,]" gives a, "" and b.
		/// </summary>
		private static string[] ListItems(string s, string prefix)
		{
			if (s == null)
				return new string[0];
			if (s.StartsWith(prefix, StringComparison.Ordinal))
				s = s.Substring(prefix.Length);
			if (s.EndsWith("]"))
				s = s.Substring(0, s.Length - 1);
			if (s == "")
				return new string[0];
			if (s.EndsWith(","))
				s = s.Substring(0, s.Length - 1);
			return s.Split(',');
		}

		public static DateTime[] ConvDateTimeArray(string s)
		{
			string[] items = ListItems(s, "[DateTimeArray: ");
			DateTime[] res = new DateTime[items.Length];
			for (int i = 0; i < items.Length; i++)
				res[i] = ConvDateTime(items[i]);
			return res;
		}

		public static string[] ConvStringArray(string s)
		{
			return ListItems(s, "[StringArray: ");
		}

		/// <summary>
		/// A list view item from "a,b,": the first text is the item, the rest its sub-items.
		/// </summary>
		private static ListViewItem ConvItem(string s)
		{
			string[] texts = ListItems(s, "");
			ListViewItem item = new ListViewItem(texts.Length > 0 ? texts[0] : "");
			for (int i = 1; i < texts.Length; i++)
				item.SubItems.Add(texts[i]);
			return item;
		}

		/// <summary>
		/// Reads "[ItemCollection: (a,b,),(c,),]".
		/// </summary>
		public static ListViewItem[] ConvItems(string s)
		{
			ArrayList items = new ArrayList();
			if (s != null)
				foreach (Match m in Regex.Matches(s, @"\(([^)]*)\)"))
					items.Add(ConvItem(m.Groups[1].Value));
			return (ListViewItem[])items.ToArray(typeof(ListViewItem));
		}

		/// <summary>
		/// Adds the rows of "[Row: a,b,][Row: c,]" to items.
		/// </summary>
		public static void ConvItemCollection(ListView.ListViewItemCollection items, string s)
		{
			if (s == null)
				return;
			foreach (Match m in Regex.Matches(s, @"\[Row: ([^\]]*)\]"))
				items.Add(ConvItem(m.Groups[1].Value));
		}

		/// <summary>
		/// Writes the nodes, any depth, as nested Node elements inside the open element.
		/// </summary>
		public static void TreeNode2String(TreeNodeCollection nodes, XmlWriter writer)
		{
			foreach (TreeNode node in nodes)
			{
				writer.WriteStartElement("Node");
				writer.WriteAttributeString("Text", node.Text);
				TreeNode2String(node.Nodes, writer);
				writer.WriteEndElement();
			}
		}

		private static TreeNode[] ConvTree(XmlNode parent)
		{
			ArrayList nodes = new ArrayList();
			foreach (XmlNode child in parent.ChildNodes)
			{
				if (child.Name != "Node")
					continue;
				TreeNode node = new TreeNode(child.Attributes["Text"].Value);
				node.Nodes.AddRange(ConvTree(child));
				nodes.Add(node);
			}
			return (TreeNode[])nodes.ToArray(typeof(TreeNode));
		}

		/// <summary>
		/// Reads back what TreeNode2String wrote, given the element's inner XML.
		/// </summary>
		public static TreeNode[] ConvTree(string innerXml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<Nodes>" + innerXml + "</Nodes>");
			return ConvTree(doc.DocumentElement);
		}

		/// <summary>
		/// The lower-case extension GetBitmapType keys on, else the file name's extension.
		/// </summary>
		public static string GetImageFormat(ImageFormat format, string fileName)
		{
			if (format != null)
			{
				if (format.Equals(ImageFormat.Gif)) return "gif";
				if (format.Equals(ImageFormat.Jpeg)) return "jpg";
				if (format.Equals(ImageFormat.Bmp)) return "bmp";
				if (format.Equals(ImageFormat.Png)) return "png";
				if (format.Equals(ImageFormat.Icon)) return "ico";
				if (format.Equals(ImageFormat.Tiff)) return "tif";
			}
			if (fileName == null || System.IO.Path.GetExtension(fileName) == "")
				return "png";
			return System.IO.Path.GetExtension(fileName).Substring(1).ToLower();
		}
	}
}
