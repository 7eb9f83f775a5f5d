/*
 * Prints a string in a table cell, with width and height chosen by size policy. The options are
 * fixed values, the span of the parent columns or cell, or the measured string, which Grow keeps
 * at a minimum size. Height is measured with the text wrapped to the drawn width, so the width is
 * resolved first. PrintItems returns the cell background, the item border and the text, and passes
 * AdjustFont along.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace TELBELIA.Report.PrintService.Common
{
	/* a item of text */
	public class Text : Item
	{
		/// <summary>
		/// Forwarded to the prepared text item, which decides its effect.
		/// </summary>
		public bool AdjustFont = false;
		string text_ = "";
		public Text(string text, string style)
		{
			style_ = new Style(style);
			text_ = text;
		}
		public string InnerText
		{
			get { return text_; }
			set { text_ = value; }
		}
		public override SizeF TrimSize(Graphics gr)
		{
            // Measures within the cell's size and adds WidthPadding on both sides; for example, 40
            // becomes 40.02 with the default padding.
            SizeF d=gr.MeasureString(text_, this.Style.Font, CellRectangle(gr).Size);
            d.Width += WidthPadding * 2;
			return d;
		}
        public override float DrawedWidth(Graphics gr)
        {
			if(W != null)
				return W.Value;
            // Outside a table, every policy uses the stored width.
            if (table_ == null || widthPolicy_ == SizePolicy.Fixed)
            {
                W = width_;
                return width_;
            }
            if (widthPolicy_ == SizePolicy.ExtendByParent)
            {
                // Runs from the left of the first spanned column to the right edge of the last
                // spanned column.
                float L = table_.Columns[Col].DrawedLeft(gr);
                float R = table_.Columns[(Col + ColSpan - 1)].DrawedLeft(gr) + table_.Columns[(Col + ColSpan - 1)].DrawedWidth(gr);
                float w1 = R - L;
                W = w1;
                return w1;
            }
            else
            {
                // Measured as one unbounded line, then padded on both sides.
                float w = WidthPadding * 2 + gr.MeasureString(text_, this.Style.Font).Width;

                if (widthPolicy_ == SizePolicy.Autosize)
                {
                    W = w;
                    return w;
                }
                else if (widthPolicy_ == SizePolicy.Grow)
                {
                    // Grow treats width_ as a minimum; for example, a measured 30 with a width of
                    // 50 gives 50.
                    W = Math.Max(w, width_);
                    return W.Value;
                }
                else
                {
                    throw (new Exception("unknown width policy of text"));
                }
            }
        }
        public override float DrawedHeight(Graphics gr)
        {
			if(H != null)
				return H.Value;
            if (table_ == null || heightPolicy_ == SizePolicy.Fixed)
            {
                H = height_;
                return height_;
            }

            if (heightPolicy_ == SizePolicy.ExtendByParent)
            {
                // ExtendByParent height comes straight from the cell rectangle, which spans every
                // row in RowSpan.
                float h1 = CellRectangle(gr).Height;
                H = h1;
                return h1;
            }
            else
            {
                // A zero layout height lets the text wrap to the drawn width with no height limit.
                float h = gr.MeasureString(text_, this.Style.Font, new SizeF(DrawedWidth(gr),0)).Height;

                if (heightPolicy_ == SizePolicy.Autosize)
                {
                    H = h;
                    return h;
                }
                else if (heightPolicy_ == SizePolicy.Grow)
                {
                    H = Math.Max(h, height_);
                    return H.Value;
                }
                else
                {
                    throw (new Exception("unknown height policy of text"));
                }
            }
        }

        public override List<PreparedPrint.Item> PrintItems(Graphics gr)
        {
            List<PreparedPrint.Item> ps = new List<PreparedPrint.Item>();
            ps.Add(PrintCellRect(gr));
            ps.Add(PrintRect(gr));

            PreparedPrint.Text pg = new PreparedPrint.Text(text_, this.Style);
            pg.AdjustFont = AdjustFont;
            pg.ZOrder = this.ZOrder;
            pg.Rectangle = DrawedRectangle(gr);

            ps.Add(pg);

            return ps;
        }
	};
}
