using System;
using System.Windows.Forms;
using System.Drawing;

namespace TermCorrectWPS
{
    public class ColorComboBox : ComboBox
    {
        public Color SelectedColor
        {
            get
            {
                return ToColor(this.Text);
            }
        }

        private static Color ToColor(string sc)
        {
				if (sc.Contains(","))
					{
					string[] parts=sc.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					int r=Convert.ToInt32(parts[0]);
					// Empty parts count as missing: a single value with a comma, such as "128,", reuses
					// the red part for the missing green and blue, so "128" alone is never split and
					// goes to FromName instead.
					int g=Convert.ToInt32(parts.Length > 1 ? parts[1] : parts[0]);
					int b=Convert.ToInt32(parts.Length > 2 ? parts[2] : parts[0]);
					return Color.FromArgb(r,g,b);
					}
				else
					{
                	return Color.FromName(sc);
					}
        }
        public ColorComboBox()
        {
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ItemHeight = 18;
            this.Text = "Red";
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Rectangle r = e.Bounds;
            if (e.Index >= 0)
            {
                // Each item is painted in the colour that SelectedColor gives for its text.
                using (Brush brush = new SolidBrush(ToColor(this.Items[e.Index].ToString())))
                {
                    // The swatch is inset two pixels top and bottom to leave a gap between rows.
                    e.Graphics.FillRectangle(brush, r.X, r.Y+2, r.Width, r.Height-4);
                }
            }
        }
    }
}
