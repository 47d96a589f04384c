/*
 * Checks the static ConvBase readers against the text forms the saver writes: the ToString shapes
 * of sizes, points, colours, fonts and cursors, and the bracketed arrays. It also checks the
 * defaults they give for a missing value, how list view items and nested tree nodes are rebuilt,
 * and how an image format maps to a file extension. Every call goes straight to the readers, with
 * no design or window behind them.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace guie.Tests
{
	public class ConvBaseTests
	{
		[Fact]
		public void ReadersTakeWhatSaveWrites()
		{
			// The inputs are the strings Size.ToString and Point.ToString produce, and the point
			// reader accepts a negative coordinate.
			Assert.Equal(new Size(300, 200), ConvBase.ConvSize("{Width=300, Height=200}"));
			Assert.Equal(new Point(10, -20), ConvBase.ConvPoint("{X=10,Y=-20}"));
			Assert.True(ConvBase.ConvBool("True"));
			Assert.False(ConvBase.ConvBool("False"));
			Assert.Equal(FormBorderStyle.Fixed3D, ConvBase.ConvBorder("Fixed3D"));
			Assert.Equal(TickStyle.Both, ConvBase.ConvTickStyle("Both"));
			Assert.Equal(Orientation.Vertical, ConvBase.ConvOrientation("Vertical"));
			Assert.Equal(Day.Monday, ConvBase.ConvDay("Monday"));
			// A named colour comes back as the named or system colour, while an unnamed one is
			// rebuilt from its four ARGB parts.
			Assert.Equal(Color.Red, ConvBase.ConvColor("Color [Red]"));
			Assert.Equal(SystemColors.Control, ConvBase.ConvColor("Color [Control]"));
			Assert.Equal(Color.FromArgb(255, 1, 2, 3), ConvBase.ConvColor("Color [A=255, R=1, G=2, B=3]"));
			// The font string carries GDI's unit number, and Units=3 is read back as
			// GraphicsUnit.Point.
			Font font = ConvBase.ConvFont("[Font: Name=Microsoft Sans Serif, Size=8.25, Units=3, GdiCharSet=1, GdiVerticalFont=False]");
			Assert.Equal(8.25f, font.Size);
			Assert.Equal(GraphicsUnit.Point, font.Unit);
			Assert.Equal(Cursors.IBeam, ConvBase.ConvCursor("[Cursor: IBeam]"));
			// The cursor reader still works when there is no space after the colon.
			Assert.Equal(Cursors.IBeam, ConvBase.ConvCursor("[Cursor:IBeam]"));
			DateTime day = new DateTime(2026, 12, 24);
			// The date makes the trip through Convert.ToString and back again in the current
			// culture.
			Assert.Equal(day, ConvBase.ConvDateTime(Convert.ToString(day)));
			Assert.Equal(new DateTime[] { day, day.AddDays(1) }, ConvBase.ConvDateTimeArray("[DateTimeArray: " + day + "," + day.AddDays(1) + ",]"));
			// Every element ends with a comma, so an empty middle element survives and the
			// trailing comma adds nothing: "a,,b," gives three items.
			Assert.Equal(new string[] { "a", "", "b" }, ConvBase.ConvStringArray("[StringArray: a,,b,]"));
			// A header with no elements gives an empty array rather than one empty string.
			Assert.Empty(ConvBase.ConvStringArray("[StringArray: "));
		}

		[Fact]
		public void ReadersGiveDefaultsForMissingValues()
		{
			// null and the empty string must be treated alike by every reader.
			foreach (string missing in new string[] { null, "" })
			{
				Assert.Equal(Size.Empty, ConvBase.ConvSize(missing));
				Assert.Equal(Point.Empty, ConvBase.ConvPoint(missing));
				Assert.False(ConvBase.ConvBool(missing));
				Assert.Equal(FormBorderStyle.Sizable, ConvBase.ConvBorder(missing));
				Assert.Equal(TickStyle.BottomRight, ConvBase.ConvTickStyle(missing));
				Assert.Equal(Orientation.Horizontal, ConvBase.ConvOrientation(missing));
				Assert.Equal(Day.Default, ConvBase.ConvDay(missing));
				Assert.Equal(Color.Empty, ConvBase.ConvColor(missing));
				// A missing font falls back to Control.DefaultFont, and a missing date falls back
				// to today.
				Assert.Equal(Control.DefaultFont, ConvBase.ConvFont(missing));
				Assert.Equal(Cursors.Default, ConvBase.ConvCursor(missing));
				Assert.Equal(DateTime.Today, ConvBase.ConvDateTime(missing));
				Assert.Empty(ConvBase.ConvDateTimeArray(missing));
				Assert.Empty(ConvBase.ConvStringArray(missing));
				Assert.Empty(ConvBase.ConvItems(missing));
				Assert.Empty(ConvBase.ConvTree(missing));
				ListView lv = new ListView();
				// This overload fills the given collection in place instead of returning items, so
				// emptiness is checked on the list view.
				ConvBase.ConvItemCollection(lv.Items, missing);
				Assert.Empty(lv.Items);
			}
		}

		[Fact]
		public void ListViewItemsKeepTheirSubItems()
		{
			// Each parenthesised group is one item: its first entry becomes the item text and the
			// rest become its subitems.
			ListViewItem[] items = ConvBase.ConvItems("[ItemCollection: (a,b,),(c,),]");
			Assert.Equal(2, items.Length);
			Assert.Equal("a", items[0].Text);
			Assert.Equal("b", items[0].SubItems[1].Text);
			Assert.Equal("c", items[1].Text);

			ListView lv = new ListView();
			// The in-place form reads rows written as [Row: ...] blocks. The row "a,b," gives an
			// item with two subitems, because the text counts as the first.
			ConvBase.ConvItemCollection(lv.Items, "[Row: a,b,][Row: c,]");
			Assert.Equal(2, lv.Items.Count);
			Assert.Equal(2, lv.Items[0].SubItems.Count);
			Assert.Equal("b", lv.Items[0].SubItems[1].Text);
			Assert.Equal("c", lv.Items[1].Text);
		}

		[Fact]
		public void TreeNodesOfAnyDepthComeBack()
		{
			TreeView tree = new TreeView();
			tree.Nodes.Add("a").Nodes.Add("b").Nodes.Add("c");
			tree.Nodes.Add("d");
			StringBuilder xml = new StringBuilder();
			// Fragment conformance lets the writer emit several top-level node elements with no
			// single root.
			using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment }))
				ConvBase.TreeNode2String(tree.Nodes, writer);

			// Reading the writer's output back must restore the three-level chain a, b, c and the
			// second root d.
			TreeNode[] nodes = ConvBase.ConvTree(xml.ToString());

			Assert.Equal(2, nodes.Length);
			Assert.Equal("c", nodes[0].Nodes[0].Nodes[0].Text);
			Assert.Equal("d", nodes[1].Text);
		}

		[Fact]
		public void ImageFormatIsTheExtensionGetBitmapTypeKeysOn()
		{
			// With no file name, the extension comes from the format. Jpeg gives jpg even when the
			// name says jpeg, and for MemoryBmp the file name's extension is used, in lower case.
			Assert.Equal("gif", ConvBase.GetImageFormat(ImageFormat.Gif, null));
			Assert.Equal("jpg", ConvBase.GetImageFormat(ImageFormat.Jpeg, "x.jpeg"));
			Assert.Equal("xpm", ConvBase.GetImageFormat(ImageFormat.MemoryBmp, "picture.XPM"));
			// This extension is the key GetBitmapType looks up; here it yields the wx GIF
			// constant.
			Assert.Equal("wx.BITMAP_TYPE_GIF", new ConvWxPython().GetBitmapType(ConvBase.GetImageFormat(ImageFormat.Gif, null)));
		}
	}
}
