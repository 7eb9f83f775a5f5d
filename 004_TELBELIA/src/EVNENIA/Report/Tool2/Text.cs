/*
 * Text element for table cells that can measure itself three ways (on one line, wrapped in a given
 * size, or split at a width) and prints into its parent's rectangle. Printing fills a background
 * when the style's back color is not white and creates a brush only for a fore color other than
 * black. It can size the font to fit through AdjustedText, and passes the rectangle, font, brush
 * and format to an attached SignaturePlace.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using TELBELIA.PrintService;


namespace  EVNENIA.Report.Tool2
{
    public class Text : Element
    {
        public Text(string text, string style)
            : base(style)
        {
            text_ = text;
        }
        public SignaturePlace Signature { get; set;}
        public Text(string text)
        {
            text_ = text;
        }
        private string text_ = "";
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
        public bool AdjustFont = false;
        public float MaxAdjustFontSize = 0;
        /// <summary>
        /// Keeps the longest prefix that ends before a break character (space, newline, ';', ',',
        /// ':') and measures under width, then returns the rest, which starts at that break
        /// character. If "ab, cd" is too wide and "ab" fits but "ab," does not, the text becomes
        /// "ab" and ", cd" is returned. When the text already fits or is empty, the text stays
        /// whole and an empty string is returned; when no prefix fits, the text becomes empty and
        /// all of it is returned.
        /// </summary>
        public string Trim(float width, Graphics g)
        {
            string rest = "";
             PointF[] points = new PointF[]{new PointF()};
            StringFormat format = new StringFormat();
            SizeF size = g.MeasureString(text_, style_.Font, points[0], format);
            if (size.Width < width || text_.Length == 0)
                return "";
            int i = 0;
            string pre = "";
            size = g.MeasureString(text_.Substring(0, i), style_.Font, points[0], format);
            while (size.Width < width)
            {
                pre = text_.Substring(0, i);
                i = text_.IndexOfAny(new char[] { ' ', '\n', ';', ',', ':' }, i + 1);
                // With no later break character, the whole text is measured next; it is already
                // known not to fit, so the loop ends.
                if (!(i > 0)) 
                    i = text_.Length;
                string sz = text_.Substring(0, i);
                size = g.MeasureString(sz, style_.Font, points[0], format);
            }
            rest = text_.Substring(pre.Length);
            text_ = pre;
            return rest;
        }
        public static SizeF OneLineSize(Graphics g, string text, string style)
        {
            Style s = new Style(style);
            return g.MeasureString(text, s.Font, new PointF(), new StringFormat());
        }
        public SizeF OneLineSize(Graphics g)
        {
            return g.MeasureString(text_, style_.Font, new PointF(), new StringFormat());
        }
        public SizeF LineSize(Graphics g, SizeF size)
        {
            return g.MeasureString(text_, style_.Font, size, new StringFormat());
        }
        
        public override bool Print(Graphics g, ref RectangleF rf)
        {
            if (parent_ != null)
            {
                RectangleF parentRec = parent_.Rectangle;
                if (style_.CellBackColor != Color.White)
                {
                    using (Brush back = new SolidBrush(style_.CellBackColor))
                        g.FillRectangle(back, parentRec);
                }
                Brush brush = Brushes.Black;
                if (style_.CellForeColor != Color.Black)
                {
                    brush = new SolidBrush(style_.CellForeColor);
                }
                // The fitted font replaces the style font for this draw only; wrapping then comes
                // from DrawString with the rectangle and style format, not from AdjustedText's
                // computed lines.
                if (AdjustFont) // use MaxAdjustFontSize
                {
                    AdjustedText at = new AdjustedText(text_, style_.Font.FontFamily, MaxAdjustFontSize);
                    at.Adjust(g, parentRec.Width, parentRec.Height);
                    g.DrawString(text_, at.font_, brush, parentRec, style_.Format);
                }
                else
                {
                    g.DrawString(text_, style_.Font, brush, parentRec, style_.Format);
                }
                // The signature keeps the brush, so the brush is not disposed here; without a
                // signature, a brush created for a non-black color is disposed after drawing.
                if (Signature != null)
                {
                    Signature.Position = parentRec;
                    Signature.Font = style_.Font;
                    Signature.Brush = brush;
                    Signature.Format = style_.Format;
                    Signature.AdjustFont = AdjustFont;
                }
                else if (style_.CellForeColor != Color.Black)
                {
                    brush.Dispose();
                }
                // Reports the whole parent rectangle as the printed area, however much of it the
                // text used.
                rf = new RectangleF(parentRec.X, parentRec.Y, parentRec.Width, parentRec.Height);
                return true;
            }
            return false;
        }
    }
}
