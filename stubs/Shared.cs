// Stand-in for the third-party control library: the shared appearance types and the label,
// with only the members that src/ calls, written from those callers.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }

	public enum UIElementBorderStyle { None, Solid }

	/// <summary>
	/// Colours, image and font of an element; an empty colour or a Default boolean leaves the
	/// element's own value.
	/// </summary>
	public class Appearance
	{
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public Color BorderColor { get; set; }
		public object Image { get; set; }
		public FontData FontData { get; } = new FontData();
	}

	public class FontData
	{
		public DefaultableBoolean Bold { get; set; }

		public string BoldAsString
		{
			get { return Bold.ToString(); }
			set { Bold = (DefaultableBoolean)System.Enum.Parse(typeof(DefaultableBoolean), value, true); }
		}
	}
}

namespace Infragistics.Win.Misc
{
	public class UltraLabel : Label
	{
		private Appearance appearance = new Appearance();

		public Appearance Appearance
		{
			get { return appearance; }
			set
			{
				appearance = value;
				if (!value.BackColor.IsEmpty)
					BackColor = value.BackColor;
				if (!value.ForeColor.IsEmpty)
					ForeColor = value.ForeColor;
				Font = new Font(Font, value.FontData.Bold == DefaultableBoolean.True ? FontStyle.Bold : FontStyle.Regular);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!appearance.BorderColor.IsEmpty)
				ControlPaint.DrawBorder(e.Graphics, ClientRectangle, appearance.BorderColor, ButtonBorderStyle.Solid);
		}
	}
}
