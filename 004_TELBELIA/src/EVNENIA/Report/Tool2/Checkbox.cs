/*
 * Table element that prints a square box whose side is the height of a bold "V" in the element's
 * style, and draws the "V" inside the box when checked. It prints only when it has a parent. The
 * box is placed from the parent's rectangle and its own Location, according to the style's
 * horizontal alignment.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using TELBELIA.PrintService;

namespace EVNENIA.Report.Tool2
{
    public class Checkbox : Element
    {
        public Checkbox(bool check, string style):base(style)
        {
            checked_ = check;
        }

        private bool checked_ = false;
        public bool Checked
        {
            get
            {
                return checked_;
            }
            set
            {
                checked_ = value;
            }
        }
        /// <summary>
        /// This one measurement gives the side of the printed box and is also what Table uses for
        /// the checkbox's row height and column width.
        /// </summary>
        public float GetSize(Graphics g)
        {
            Style style = new Style(style_);
            style.ApplyStyle("fontStyle:bold");
            float sz = g.MeasureString("V", style.Font).Height;
            return sz;
        }
        public override bool Print(Graphics g, ref RectangleF rf)
        {
            if (parent_ != null)
            {
                Style style = new Style(style_);
                style.ApplyStyle("fontStyle:bold");
                float sz = GetSize(g);
                RectangleF parentRec = parent_.Rectangle;

                RectangleF rec = new RectangleF(parentRec.X + Location.X, parentRec.Y + Location.Y, sz , sz);
                // Centered and far boxes sit at the parent's top edge and ignore Location.Y; for
                // far alignment Location.X is measured inward from the right edge.
                if (style_.Format.Alignment == StringAlignment.Center)
                {
                    rec = new RectangleF(parentRec.X + parentRec.Width/2 - sz/2 + Location.X, parentRec.Y , sz , sz);
                }
                else if (style_.Format.Alignment == StringAlignment.Far)
                {
                    rec = new RectangleF(parentRec.Right - sz - Location.X, parentRec.Y, sz, sz);
                }
                if (checked_)
                {
                    g.DrawString("V", style.Font, Brushes.Black, rec, style.Format);
                }
                using (Pen pen = new Pen(Brushes.Black, 0.01f))
                    g.DrawRectangle(pen, rec.X, rec.Y, rec.Width, rec.Height);
                // With or without a parent, rf is never changed; false means nothing was drawn.
                return true;
            }
            return false;
        }
    }
}
