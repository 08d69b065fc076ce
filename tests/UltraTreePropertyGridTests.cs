using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinTree.Samples;
using Xunit;

namespace Tests
{
	public class Sample
	{
		[Category("Size"), Description("How large it is.")]
		public int Width { get; set; } = 3;

		[Category("Naming"), Description("What it is called.")]
		public string Name { get; set; } = "box";

		[Category("Size"), Description("How many there are.")]
		public int Count { get; set; } = 2;

		[Category("Size")]
		public Part Part { get; set; } = new Part();

		public int Broken => throw new InvalidOperationException();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Secret { get; set; }
	}

	public class Part
	{
		[Description("How deep it sits.")]
		public int Depth { get; set; } = 1;

		public string Note { get; set; }

		public Part Self => this;
	}

	public class Other
	{
		[Description("How heavy it is.")]
		public int Weight { get; set; } = 7;
	}

	public class UltraTreePropertyGridTests
	{
		private readonly UltraTreePropertyGrid grid = new UltraTreePropertyGrid();
		private readonly UltraTree tree;

		public UltraTreePropertyGridTests()
		{
			tree = grid.Controls.OfType<UltraTree>().Single();
			grid.SelectedObject = new Sample();
		}

		private string[] Texts(TreeNodesCollection nodes) => Enumerable.Range(0, nodes.Count).Select(i => nodes[i].Text).ToArray();

		private object Cell(UltraTreeNode node, string column) => node.GetCellValue(tree.ColumnSettings.RootColumnSet.Columns[column]);

		private string Label(string name) => grid.Controls.Find(name, true).Single().Text;

		private void ClickButton(string caption) =>
			grid.Controls.Find("_UltraTreePropertyGrid_Toolbars_Dock_Area_Top", false).Single().Controls.OfType<ToolStrip>().Single()
				.Items.Cast<ToolStripItem>().Single(item => item.Text == caption).PerformClick();

		// A click on the given visible row, in the left or right half of the tree.
		private void ClickRow(int row, bool valueColumn = false) =>
			Invoke("OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, valueColumn ? tree.Width - 5 : 5, row * (tree.Font.Height + 4) + 2, 0));

		private void Invoke(string method, EventArgs e) =>
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { e });

		[Fact]
		public void AlphabeticViewListsVisiblePropertiesWithNestedObjects()
		{
			Assert.Equal(new[] { "Broken", "Count", "Name", "Part", "Width" }, Texts(tree.Nodes));
			Assert.Null(Cell(tree.Nodes[0], "Value"));
			Assert.Equal(2, Cell(tree.Nodes[1], "Value"));
			Assert.Equal("What it is called.", Cell(tree.Nodes[2], "Description"));
			Assert.Equal(new[] { "Depth", "Note" }, Texts(tree.Nodes[3].Nodes));
			Assert.Equal("How deep it sits.", Cell(tree.Nodes[3].Nodes[0], "Description"));

			grid.SelectedObject = null;
			Assert.Equal(0, tree.Nodes.Count);
		}

		[Fact]
		public void CategorizedViewGroupsPropertiesUnderSortedExpandedHeaders()
		{
			ClickButton("&Categorized");
			Assert.Equal(new[] { "Naming", "Size" }, Texts(tree.Nodes));
			Assert.True(tree.Nodes[0].Expanded && tree.Nodes[1].Expanded);
			Assert.Equal(new[] { "Name" }, Texts(tree.Nodes[0].Nodes));
			Assert.Equal(new[] { "Count", "Part", "Width" }, Texts(tree.Nodes[1].Nodes));
			Assert.Equal(new[] { "Depth", "Note" }, Texts(tree.Nodes[1].Nodes[1].Nodes));

			ClickButton("&Alphabetic");
			Assert.Equal(5, tree.Nodes.Count);
		}

		[Fact]
		public void ClickOnPropertyRowShowsItsNameAndDescription()
		{
			ClickButton("&Categorized");
			ClickRow(3);
			Assert.Equal("Count", Label("lblPropertyName"));
			Assert.Equal("How many there are.", Label("lblDescription"));

			ClickRow(0);
			Assert.Equal("Count", Label("lblPropertyName"));
			Assert.Equal("How many there are.", Label("lblDescription"));
		}

		[Fact]
		public void ClickOnRowTogglesItsChildRows()
		{
			ClickRow(3);
			Assert.True(tree.Nodes[3].Expanded);
			ClickRow(4);
			Assert.Equal("Depth", Label("lblPropertyName"));
			ClickRow(3);
			Assert.False(tree.Nodes[3].Expanded);
		}

		[Fact]
		public void ReturnKeyPutsActiveCellIntoEditMode()
		{
			ClickRow(1);
			Invoke("OnKeyDown", new KeyEventArgs(Keys.Return));
			Assert.Empty(tree.Controls.OfType<TextBox>());

			ClickRow(1, valueColumn: true);
			Invoke("OnKeyDown", new KeyEventArgs(Keys.Return));
			Assert.Equal("2", tree.Controls.OfType<TextBox>().Single().Text);
		}

		[Fact]
		public void ReflectionSupportReadsNamesValuesDescriptionsAndCategories()
		{
			ReflectionSupport support = new ReflectionSupport(new Sample());
			Assert.Equal(new[] { "Broken", "Count", "Name", "Part", "Width" }, support.PropertyNames.OrderBy(name => name));
			Assert.Equal("box", support.GetPropertyValue("Name"));
			Assert.Equal("How large it is.", support.GetPropertyDescription("Width"));
			Assert.Equal("Naming", support.GetPropertyCategory("Name"));
			Assert.Null(support.GetPropertyValue("Missing"));
			Assert.Equal("", support.GetPropertyDescription("Missing"));
			Assert.Equal("", support.GetPropertyCategory("Missing"));
			Assert.Null(support.GetPropertyValue("Broken"));
		}

		[Fact]
		public void NewSelectedObjectReplacesTreeAndDescriptions()
		{
			grid.SelectedObject = new Other();
			Assert.Equal(new[] { "Weight" }, Texts(tree.Nodes));
			ClickRow(0);
			Assert.Equal("How heavy it is.", Label("lblDescription"));
		}
	}
}
