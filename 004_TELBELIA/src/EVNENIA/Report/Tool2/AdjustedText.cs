/*
 * Fits a block of text into a rectangle. It searches for a font size of the given family at which
 * the word-wrapped text measures strictly smaller than the box, then draws the wrapped lines one
 * at a time with per-line horizontal alignment. Adjust must run before the instance Draw, because
 * Adjust sets the font, the Lines array and the measured Width and Height; the static Draw runs
 * both steps. Split does the wrapping by breaking on newlines and spaces using measured widths,
 * and CheckTextInBox combines Split and Measure into a fit test.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Collections.Generic;
using System.Linq;


namespace EVNENIA.Report.Tool2
{
    public class AdjustedText
    {
        /// <summary>
        /// A maxSize of 0 means no cap; the size search then starts from the box height.
        /// </summary>
        public AdjustedText(string text, FontFamily family, float maxSize = 0)
        {
            text_ = text;
            family_ = family;
            maxSize_ = maxSize;
        }
        public string[] Lines = null;
        public float Width = 0;
        public float Height = 0;

        //Must be invoked before Draw
        //Calculates size and font to correct text in a block
        public void Adjust(Graphics gr, float width, float height)
        {
            // Bisects on font size until the lower bound, known to fit, and the upper bound, known
            // not to fit, are within eps of each other.
            float eps = 0.02F;
            float minSize = 0F;
            float maxSize = maxSize_ == 0 ? height : maxSize_;
            float midSize = 0;
 
            try
            {
                // When a cap is given and the text already fits at that size, the cap is used
                // directly and no search runs.
                if (maxSize_ > 0 && CheckSize(gr, maxSize, width, height) < 0)
                {
                    midSize = maxSize_;
                }
                else
                {
                    // Raises the upper bound in steps of a tenth of the box height until the text
                    // no longer fits. For a height of 10, the bound tries 10, 11, 12 and so on, so
                    // the bisection starts between 0 and a size that overflows.
                    while (CheckSize(gr, maxSize, width, height) < 0)
                        maxSize += height / 10;
                    midSize = (minSize + maxSize) / 2;
                    int hElement = CheckSize(gr, midSize, width, height);
                    // A fit (-1) moves the lower bound up and no fit (1) moves the upper bound
                    // down; with bounds 0 and 10 the first test is 5, and the next is 2.5 or 7.5.
                    while (maxSize - minSize > eps)
                    {
                        if (hElement > 0)
                        {
                            maxSize = midSize;
                        }
                        else if (hElement < 0)
                        {
                            minSize = midSize;
                        }
                        if (maxSize - minSize < eps)
                        {
                            // Takes the largest size known to fit; minSize is still 0 only if no
                            // tested size fitted, and then the upper bound is used.
                            midSize = minSize > 0 ? minSize : maxSize;
                            break;
                        }
                        midSize = (minSize + maxSize) / 2;
                        hElement = CheckSize(gr, midSize, width, height);
                    }
                }

            }
            catch (Exception)
            {
                throw;
            }
            // The chosen font is stored for Draw, and the lines and overall size are recomputed
            // with it.
            size_ = midSize;
            font_ = new Font(family_, midSize);
            Lines = Split(gr, text_, font_, width);
            SizeF big = Measure(Lines, gr, font_);
            Width = big.Width;
            Height = big.Height;
        }
        private int CheckSize(Graphics gr, float size, float width, float height)
        {
            using (Font f = new Font(family_, size))
                return CheckTextInBox(gr, text_, f, width, height);
        }
        /// <summary>
        /// Returns -1 when the wrapped text is strictly narrower and shorter than the box and 1
        /// otherwise; there is no 0 result, so text that exactly touches an edge counts as not
        /// fitting.
        /// </summary>
        public static int CheckTextInBox(Graphics gr, String s, Font f, float width, float height)
        {
            String[] lines = Split(gr, s, f, width);
            SizeF size = Measure(lines, gr, f);
            int result = size.Width < width && size.Height < height ? -1 : 1;
            return result;
        }    
        /// <summary>
        /// Greedy word wrap. Each paragraph between '\n' characters is filled word by word, joined
        /// by single spaces. Runs of spaces collapse because empty entries are dropped, and an
        /// empty paragraph adds no line. A word that alone reaches the width is put on a line of
        /// its own, even when it is wider than the box.
        /// </summary>
        public static string[] Split(Graphics gr, String text, Font f, float width)
        {
            List<string> l = new List<string>();
            SizeF sz = gr.MeasureString(" ", f);
            string[] pars = text.Split(new char[] { '\n' });
            foreach (string par in pars)
            {
                string[] words = par.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

                String end = "";
                float len = 0;
                foreach (String s in words)
                {
                    if (end.Length > 0)
                    {
                        // If even the joining space would reach the width, the current line is
                        // closed before the word is placed.
                        if (len + sz.Width >= width)
                        {
                            l.Add(end);
                            end = "";
                            len = 0;
                        }
                        else
                        {
                            end += " ";
                            len += sz.Width;
                        }
                    }
                    // When the word does not fit after a space was appended, the line is stored
                    // with that trailing space and the word starts the next line.
                    SizeF wz = gr.MeasureString(s, f);
                    if (len + wz.Width >= width)
                    {
                        if (end.Length > 0)
                        {
                            l.Add(end);
                            end = s;
                            len = wz.Width;
                        }
                        else
                        {
                            l.Add(s);
                            end = "";
                            len = 0;
                        }
                    }
                    else
                    {
                        end += s;
                        len += wz.Width;
                    }
                }
                if (end.Length > 0)
                {
                    l.Add(end);
                }
            }
            return l.ToArray();
        }
        /// <summary>
        /// Measures all the lines joined by newlines as one string, so the height covers every line
        /// and the width is that of the widest line.
        /// </summary>
        public static SizeF Measure(String[] lines, Graphics gr, Font f)
        {
            return gr.MeasureString(string.Join("\n", lines.ToArray()), f);
        }
        //Draws text to a block depending on StringFormat settings
        public void Draw(Graphics gr, StringFormat sf, RectangleF rect, Brush b)
        {
            float t = rect.Top;
            foreach (string s in Lines)
            {
                SizeF sz = gr.MeasureString(s, font_);
                PointF p = new PointF(rect.Left, t);
                t += sz.Height;
                switch (sf.Alignment)
                {
                    case StringAlignment.Center:
                        p.X = rect.Left + (rect.Width - sz.Width) / 2;
                        break;
                    case StringAlignment.Far:
                        p.X = rect.Right - sz.Width;
                        break;
                    case StringAlignment.Near:
                        p.X = rect.Left;
                        break;
                }
                gr.DrawString(s, font_, b, p);
            }
        }
        public FontFamily family_;
        private string text_;
        private float size_ = 0;
        public Font font_ = null;
        private float maxSize_ = 0;
        
        /// <summary>
        /// Fits and draws in one call, creating a new AdjustedText and font each time.
        /// </summary>
        public static void Draw(Graphics gr, string text, StringFormat sf, RectangleF rect, Brush b, FontFamily family, float maxSize = 0)
        {
            AdjustedText adj = new AdjustedText(text, family, maxSize);
            adj.Adjust(gr, rect.Width, rect.Height);
            adj.Draw(gr, sf, rect, b);
        }
    }
}
