/*
 * Table cell element that draws a square box, sized from the height of a bold "V" in its style,
 * with the V drawn inside only when checked.
 */
using System.Drawing;

namespace TELBELIA.Report.PrintService.ChildCare.RepTable
{
    public class Checkbox : Element
    {
        bool checked_ = false;

        public Checkbox(bool check, string style) : base(style)
        {
            checked_ = check;
        }

        public float GetSize(Graphics g)
        {
            Style s = new Style(style_);
            s.ApplyStyle("fontStyle:bold");
            float size = g.MeasureString("V", s.Font).Height;
            return size;
        }
        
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

        public override bool Print(Graphics g, ref RectangleF rf)
        {
            // Draws nothing and returns false until the element has a parent cell; the ref
            // rectangle is left unchanged either way.
            if (parent_ != null)
            {
                // prepare style
                Style s = new Style(style_);
                s.ApplyStyle("fontStyle:bold");
                
                // calc size
                float size =  GetSize(g);
            
                // calc rectangle
                RectangleF r = parent_.Rectangle;
                RectangleF rc = new RectangleF(r.X + Location.X,
                    r.Y + Location.Y, size, size);
                // Near keeps the Location offset from the cell's top-left corner; Center centres
                // the box and Far puts it at the right edge, both at the cell top ignoring
                // Location.Y, with Location.X shifting or insetting it.
                if (style_.Format.Alignment == StringAlignment.Center)
                {
                    rc = new RectangleF(r.X + r.Width / 2 - size / 2 + Location.X, r.Y, size, size);
                }
                else if (style_.Format.Alignment == StringAlignment.Far)
                {
                    rc = new RectangleF(r.Right - size - Location.X, r.Y, size, size);
                }
                if (checked_)
                {
                    g.DrawString("V", s.Font, Brushes.Black,
                    rc, s.Format);
                }
                // The outline is drawn whether or not the box is checked.
                using (Pen pen = new Pen(Brushes.Black, 0.01f))
                    g.DrawRectangle(pen, rc.X, rc.Y, rc.Width, rc.Height);
                return true;
            }
            else
                return false;
        }
    }
}
