/*
 * Fits a block of text into a rectangle by choosing a font size from one font family, then
 * word-wraps and draws it. Adjust bisects the font size and tests each candidate with CheckSize,
 * which wraps the text with Split and measures the wrapped lines with Measure. Adjust then keeps
 * the chosen Font, the wrapped Lines and their measured Width and Height. The instance Draw needs
 * Adjust to have run first, because it uses Lines and font_.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace TELBELIA.Report.PrintService.Bread
{
    public class AdjustedText
    {
        /// <summary>
        /// Wrapped lines, null until Adjust runs; Width and Height hold the measured size of these
        /// lines at the chosen font.
        /// </summary>
        public string[] Lines = null;
        public float Width = 0;
        public float Height = 0;
        public FontFamily family_;

        /// <summary>
        /// A maxSize of zero means no cap on the font size; a positive value is the largest size
        /// Adjust will choose.
        /// </summary>
        public AdjustedText(string text, FontFamily family, float maxSize = 0)
        {
            text_ = text;
            family_ = family;
            this.maxSize_ = maxSize;
        }
        float size_ = 0;
        public Font font_ = null;
        string text_;
        float maxSize_ = 0;
        public void Adjust(Graphics gr, float width, float height)
        {
            // Bisection bounds: b is a size known to fit (or 0) and e one that does not fit; the
            // search stops once they are closer than eps.
            float eps = 0.02f;
            float b = 0;
            float e = maxSize_ == 0 ? height : maxSize_;
            float s = 0;
            try
            {
                // If the text already fits at the cap, the cap is used with no search.
                if (maxSize_ > 0 && CheckSize(gr, e, width, height) < 0)
                {
                    s = maxSize_;
                }
                else
                {
                    // Without a cap, e starts at the box height and grows by a tenth of it until
                    // the text no longer fits, so e is a size that is too large.
                    while (CheckSize(gr, e, width, height) < 0)
                        e += height / 10;
                    s = (b + e) / 2;
                    int i = CheckSize(gr, s, width, height);
                    // Example with a cap of 12 that does not fit: s=6; if 6 fits then b=6 and s=9;
                    // if 9 fails then e=9 and s=7.5, and so on until e-b is under 0.02.
                    while (e - b > eps)
                    {
                        if (i > 0)
                        {
                            e = s;
                        }
                        else if (i < 0)
                        {
                            b = s;
                        }
                        // The last size that fitted wins; if none did, b is still 0 and the upper
                        // bound e is used instead.
                        if (e - b < eps) { s = b > 0 ? b : e; break; }
                        s = (b + e) / 2;
                        i = CheckSize(gr, s, width, height);
                    }

                }
            }
            catch (Exception) { throw; }
            this.size_ = s;
            // font_ stays alive for the instance Draw; only the static Draw disposes it
            // afterwards.
            this.font_ = new Font(family_, s);
            this.Lines = Split(gr, text_, font_, width);
            SizeF sf = Measure(Lines, gr, font_);
            this.Width = sf.Width;
            this.Height = sf.Height;
        }
        /// <summary>
        /// Returns -1 when the wrapped text fits strictly inside the box and 1 otherwise; the test
        /// font is disposed before returning.
        /// </summary>
        int CheckSize(Graphics gr, float size, float width, float height)
        {
            using (Font f = new Font(family_, size))
                return CheckTextInBox(gr, text_, f, width, height);
        }
        public static int CheckTextInBox(Graphics gr, string s, Font f, float width, float height)
        {
            string[] lines = Split(gr, s, f, width);
            SizeF sf = Measure(lines, gr, f);
            return (sf.Width < width && sf.Height < height) ? -1 : 1;
        }

        /// <summary>
        /// Greedy word wrap: paragraphs come from '\n' and words from spaces with empty entries
        /// dropped, so runs of spaces collapse and blank paragraphs add no line.
        /// </summary>
        public static string[] Split(Graphics gr, string text, Font f, float width)
        {
            List<string> l = new List<string>();
            SizeF space = gr.MeasureString(" ", f);
            string[] strs = text.Split(new char[] { '\n' });
            foreach (string s in strs)
            {
                string[] words = s.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                string add = "";
                float currentWidth = 0;
                foreach (string word in words)
                {
                    if (add.Length > 0)
                    {
                        if (currentWidth + space.Width >= width)
                        {
                            l.Add(add);
                            add = "";
                            currentWidth = 0;
                        }
                        else
                        {
                            add += " ";
                            currentWidth += space.Width;
                        }
                    }
                    SizeF sf = gr.MeasureString(word, f);
                    // When the word would reach the width, the open line is closed and the word
                    // starts the next one; a word too wide on its own becomes a line by itself and
                    // overflows.
                    if (currentWidth + sf.Width >= width)
                    {
                        if (add.Length > 0)
                        {
                            l.Add(add);
                            add = word;
                            currentWidth = sf.Width;
                        }
                        else
                        {
                            l.Add(word);
                            add = "";
                            currentWidth = 0;
                        }
                    }
                    else
                    {
                        add += word;
                        currentWidth += sf.Width;
                    }

                }
                if (add.Length > 0)
                {
                    l.Add(add);
                }
            }
            return l.ToArray();      
        }
        public static SizeF Measure(string[] lines, Graphics gr, Font f)
        {
            return gr.MeasureString(string.Join("\n", lines.ToArray()), f);
        }
        public static void Draw(Graphics gr, string text, StringFormat sf, RectangleF rect, Brush b, 
            FontFamily family, float maxSize = 0)
        {
            AdjustedText t = new AdjustedText(text, family, maxSize);
            t.Adjust(gr, rect.Width, rect.Height);
            t.Draw(gr, sf, rect, b);
            t.font_.Dispose();
        }
        public void Draw(Graphics gr, StringFormat sf, RectangleF rect, Brush b)
        {
            // Lines are stacked down from rect.Top by each line's own measured height; only the
            // horizontal Alignment of sf is applied, line by line.
            float top = rect.Top;
            foreach (string line in this.Lines)
            {
                SizeF sizeOfLine = gr.MeasureString(line, font_);
                PointF p = new PointF(rect.Left, top);
                top += sizeOfLine.Height;
                switch (sf.Alignment)
                {
                    case StringAlignment.Center:
                        p.X = rect.Left + (rect.Width - sizeOfLine.Width) / 2;
                        break;
                    case StringAlignment.Far:
                        p.X = rect.Right - sizeOfLine.Width;
                        break;
                    case StringAlignment.Near:
                        p.X = rect.Left;
                        break;
                }
                gr.DrawString(line, font_, b, p);
            }
        }
    }
}
