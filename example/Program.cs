using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree.Samples;

namespace Example
{
	/// <summary>
	/// Opens a form that shows a Report's properties in an UltraTreePropertyGrid.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Form form = new Form { Text = "UltraTreePropertyGrid example", Width = 420, Height = 420 };
			UltraTreePropertyGrid grid = new UltraTreePropertyGrid { Dock = DockStyle.Fill };
			form.Controls.Add(grid);
			grid.SelectedObject = new Report();
			Application.Run(form);
		}
	}

	class Report
	{
		[Category("Appearance"), Description("Caption printed above the report.")]
		public string Title { get; set; } = "Quarterly sales";

		[Category("Layout"), Description("Width of the page in millimetres.")]
		public int PageWidth { get; set; } = 210;

		[Category("Layout"), Description("Space left around the printed area.")]
		public Margins Margins { get; set; } = new Margins();

		public string Notes { get; set; } = "Neither category nor description";

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Password { get; set; } = "never shown";
	}

	class Margins
	{
		[Description("Left margin in millimetres.")]
		public int Left { get; set; } = 20;

		[Description("Top margin in millimetres.")]
		public int Top { get; set; } = 15;

		public override string ToString() { return Left + "; " + Top; }
	}
}
