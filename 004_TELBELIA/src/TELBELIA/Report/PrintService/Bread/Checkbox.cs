/*
 * Builds a checkbox report item: a cell background and border, a thin square outline, and a
 * centered symbol that is printed only when the box is checked. The box is sized from the symbol's
 * measured line height, so TrimSize is square. DrawedWidth and DrawedHeight cache their result in
 * W and H, so later calls reuse the first value.
 */
using System.Drawing;
using System.Collections.Generic;

namespace TELBELIA.Report.PrintService.Bread
{
    public class Checkbox : Item
    {
        public override List<PreparedPrint.Item> PrintItems(Graphics gr){
			List<PreparedPrint.Item> items = new List<PreparedPrint.Item>();

			PreparedPrint.Item it = PrintCellRect(gr);
            items.Add(it);

			PreparedPrint.Rect rect = PrintRect(gr);
			// The outline width is forced to 0.01 here, replacing whatever outer width ItemBorders
			// supplied through PrintRect.
			rect.outerBorderWidth_ = 0.01f;
			items.Add(rect);

			// An unchecked box still emits a text item, holding a space, so the output list has
			// the same three entries either way.
			PreparedPrint.Text txt = new PreparedPrint.Text((checked_?symbol_:' ').ToString(),this.Style);
			txt.Format.Alignment = System.Drawing.StringAlignment.Center;
            txt.ZOrder = ZOrder;
			RectangleF rect2 = DrawedRectangle(gr);
			SizeF size = Size(gr);
			// Shifts the glyph right by half the gap between its measured height and width. For
			// example, height 0.2 and width 0.1 move it 0.05.
			rect2.X += (size.Height-size.Width)/2;
			txt.Rectangle = rect2;
			items.Add(txt);

			return items;
		}
		
		private bool checked_ = false;
		private char symbol_ = 'V';

		public Checkbox(bool check,string style){
			style_ = new Style(style);
			checked_ = check;
		}

		private SizeF Size(Graphics gr){
			
			// Measured inside the cell's size, so the reported height can reflect wrapping within
			// that area.
			return gr.MeasureString(symbol_.ToString(),this.Style.Font,this.CellRectangle(gr).Size);
		}
		public override SizeF TrimSize(Graphics gr){
			float s = Size(gr).Height;
			return new SizeF(s,s);
		}
	

		public override float DrawedWidth(Graphics gr){
			float w = 0;
			if(W.HasValue) return W.Value;

            if (widthPolicy_ == SizePolicy.ExtendByParent)
            {
                w = CellRectangle(gr).Width;
            }
            else
            {
                // The width deliberately uses the symbol's height, which keeps the box square
                // under non-parent policies.
                w = gr.MeasureString(symbol_.ToString(),this.Style.Font).Height;
            }
            W = w;
			
            return w;
		}
		public override float DrawedHeight(Graphics gr){
			float h = 0;
			if(H.HasValue) return H.Value;

            if (heightPolicy_ == SizePolicy.ExtendByParent)
            {
                h = CellRectangle(gr).Height;
            }
			else {
				h = gr.MeasureString(symbol_.ToString(),this.Style.Font).Height;
			}
            H = h;
			
            return h;
		}
	}
}
