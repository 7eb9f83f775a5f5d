/*
 * Draws a boolean as a square box that holds a symbol character when checked and a blank when not.
 * The box is sized from the symbol's height in the item's font. PrintItems returns the cell
 * background, a thin item border and the centered character as prepared print items.
 */
using System.Collections.Generic;
using System.Drawing;

namespace TELBELIA.Report.PrintService.Common
{
	/* checkbox item */
	public class Checkbox : Item
	{
		bool checked_ = false;
		char symbol_ = 'V';
		public Checkbox(bool check, string style)
		{
			style_ = new Style(style);
			checked_ = check;
		}

		/// <summary>
		/// Measures the symbol in the item's font, with the layout area bounded by the size of the
		/// spanned cell.
		/// </summary>
		SizeF Size(Graphics gr)
		{
            return gr.MeasureString(symbol_.ToString(),this.Style.Font, CellRectangle(gr).Size);
		}

        /// <summary>
        /// The trimmed size is a square whose side is the measured symbol height.
        /// </summary>
        public override SizeF TrimSize(Graphics gr)
		{
            float d = Size(gr).Height;
			return new SizeF(d,d);
		}
        public override float DrawedWidth(Graphics gr)
        {
            float w = 0;
			// The first computed width is cached in W and returned until W is set back to null.
			if(W != null)
				return W.Value;
            if (widthPolicy_ == SizePolicy.ExtendByParent)
            {
                w = CellRectangle(gr).Width;
            }
            else
            {
                // Every policy other than ExtendByParent, Fixed included, uses the symbol height,
                // which keeps the box square.
                w = gr.MeasureString(symbol_.ToString(), this.Style.Font).Height;
            }
            W = w;
            return w;
        }
        public override float DrawedHeight(Graphics gr)
        {
            float h = 0;
			if(H != null)
				return H.Value;
            if (heightPolicy_ == SizePolicy.ExtendByParent)
            {
                h = CellRectangle(gr).Height;
            }
            else
            {
                h = gr.MeasureString(this.symbol_.ToString(), this.Style.Font).Height;
            }
            H = h;
            return h;
        }
        public override List<PreparedPrint.Item> PrintItems(Graphics gr)
        {
            List<PreparedPrint.Item> ps = new List<PreparedPrint.Item>();
            PreparedPrint.Item pi = PrintCellRect(gr);
            ps.Add(pi);
            PreparedPrint.Rect r = PrintRect(gr);
            // Sets a thin outline width in place of whatever ItemBorders supplied.
            r.outerBorderWidth_ = 0.01f;
            ps.Add(r);

            PreparedPrint.Text pt = new PreparedPrint.Text((checked_ ? symbol_ : ' ').ToString(), this.Style);
            pt.Format.Alignment = StringAlignment.Center;
            pt.ZOrder = this.ZOrder;
            RectangleF rect_ = DrawedRectangle(gr);
            SizeF size_ = Size(gr);
            // Shifts the text right by half the gap between the symbol's height and width; for
            // example, height 12 and width 8 move it 2 units.
            rect_.X += (size_.Height - size_.Width) / 2f;

            pt.Rectangle = rect_;

            ps.Add(pt);

            return ps;
        }
	}
}
