/*
 * Table cell element holding a string. Its measuring helpers report the unwrapped or wrapped size
 * so columns and rows can size themselves. Trim cuts the string at a width and returns the rest.
 * Print draws it into the parent cell's rectangle with the style's font, colours and format.
 */
using System;
using System.Drawing;

namespace TELBELIA.Report.PrintService.ChildCare.RepTable
{
    /// <summary>
    /// text that is printed in a component. Can overlay the cell borders
    /// </summary>
    public class Text : Element
    {
        /// <summary>
        /// internal text
        /// </summary>
        private string text_ = "";

        /// <summary>
        /// constructor 1
        /// </summary>
        public Text(string text, string style) : base(style)
        {
            this.text_ = text;
        }
        /// <summary>
        /// constructor 2
        /// </summary>
        public Text(string text)
        {
            this.text_ = text;
        }
        /// <summary>
        /// trim the text by width
        /// </summary>
        public string Trim(float width, System.Drawing.Graphics g)
        {
            string remains = "";
            PointF pt = new PointF();
            StringFormat sf = new StringFormat();
            SizeF sz = g.MeasureString(text_, style_.Font, pt, sf);
            // Text that already fits, or is empty, is left whole and no remainder is returned.
            if (sz.Width < width || text_.Length == 0) { sf.Dispose(); return ""; }
            int nextSplit = 0;
            string adjustedText = "";
            sz = g.MeasureString(text_.Substring(0, nextSplit), style_.Font, pt, sf);
            // Grows a prefix one break at a time (space, newline, semicolon, comma, colon),
            // keeping the last prefix that fitted; the loop ends at the latest at the whole text,
            // already found too wide. Example: for "aa bb cc" where only "aa bb" fits, it tries
            // "aa", "aa bb" and the whole text, keeps "aa bb" and returns " cc".
            while (sz.Width < width)
            {
                adjustedText = text_.Substring(0, nextSplit);             
                nextSplit = text_.IndexOfAny(new char[] { ' ', '\n', ';', ',', ':' }, nextSplit + 1);
                if (nextSplit <= 0) nextSplit = text_.Length;
                string word = text_.Substring(0, nextSplit);
                sz = g.MeasureString(word, style_.Font, pt, sf);
            }
            sf.Dispose();
            // The break character starts the remainder; if even the first word does not fit, the
            // element is left empty and the whole text is returned.
            remains = text_.Substring(adjustedText.Length);
            text_ = adjustedText;
            return remains;
        }
        /// <summary>
        /// The text value
        /// </summary>
        public string Value
        {
            get
            {
                return text_;
            }
            set
            {
                text_ = value;
            }
        }
        /// <summary>
        /// Counts one line size for the given text and style
        /// </summary>
        public static System.Drawing.SizeF OneLineSize(System.Drawing.Graphics g, string text, string style)
        {
            Style st = new Style(style);
            using (System.Drawing.StringFormat sf = new System.Drawing.StringFormat())
                return g.MeasureString(text, st.Font, new System.Drawing.PointF(), sf);
        }
        /// <summary>
        /// counts one line size for text of an element
        /// </summary>
        public System.Drawing.SizeF OneLineSize(System.Drawing.Graphics g)
        {
            // Measured from a point, so the text is not wrapped and the width is that of its
            // longest line.
            using (System.Drawing.StringFormat sf = new System.Drawing.StringFormat())
                return g.MeasureString(text_, style_.Font, new System.Drawing.PointF(),
                    sf);
        }
        /// <summary>
        /// Counts lines size for  text with given size (not opportune!!!)
        /// </summary>
        public System.Drawing.SizeF LineSize(System.Drawing.Graphics g, System.Drawing.SizeF size)
        {
            // Wraps to size.Width and is limited by size's height.
            using (StringFormat sf = new StringFormat())
                return g.MeasureString(text_, style_.Font, size, sf);
        }
        /// <summary>
        /// Print the text
        /// </summary>
        public override bool Print(System.Drawing.Graphics g, ref System.Drawing.RectangleF rf)
        {
            if (parent_ != null)
            {
                System.Drawing.RectangleF r = parent_.Rectangle;
                // White background and black foreground count as defaults: the cell is filled, and
                // a brush is created, only for other colours, and the brush is disposed under the
                // same test.
                if(style_.CellBackColor != System.Drawing.Color.White) 
                {
                    using (System.Drawing.Brush back = new System.Drawing.SolidBrush(style_.CellBackColor))
                        g.FillRectangle(back, r);
                }
                System.Drawing.Brush c = System.Drawing.Brushes.Black;
                if (style_.CellForeColor != System.Drawing.Color.Black)
                {
                    c = new System.Drawing.SolidBrush(style_.CellForeColor);
                }
                g.DrawString(text_, style_.Font, c,
                    r, style_.Format);
                if (style_.CellForeColor != System.Drawing.Color.Black)
                    c.Dispose();
                // rf reports the cell rectangle to the caller; Table.Print uses it to grow the
                // table's bounds.
                rf = new System.Drawing.RectangleF(r.X,r.Y,r.Width,r.Height);
                return true;
            }
            else
                return false;
        }

    }
}
