/*
 * Builds a text report item: cell rectangle, border rectangle, and the string drawn in the aligned
 * drawn area, passing the AdjustFont flag on to the print text. Width comes from the policy:
 * fixed, the span of parent columns, or the measured text plus padding. Height is measured with
 * wrapping at that drawn width, so width is resolved first. Both results are cached in W and H.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace TELBELIA.Report.PrintService.Bread
{
    public class Text : Item
    {
        public bool AdjustFont = false;
        private String text_ = "";
        public string InnerText { set { text_ = value; } get { return text_; } }
        public override List<PreparedPrint.Item> PrintItems(Graphics gr){
			List<PreparedPrint.Item> items = new List<PreparedPrint.Item>();

			items.Add(PrintCellRect(gr));
			items.Add(PrintRect(gr));
			PreparedPrint.Text txt = new PreparedPrint.Text(text_,this.Style);
            txt.AdjustFont = this.AdjustFont;
            txt.ZOrder = ZOrder;
            txt.Rectangle = DrawedRectangle(gr);
			items.Add(txt);
			return items;
		}

        public Text(string text, string style)
        {
			style_ = new Style(style);
			text_ = text;
		}
		public override SizeF TrimSize(Graphics gr){
			// Measured with wrapping inside the cell's size, then padded by WidthPadding on both
			// sides.
			SizeF size = gr.MeasureString(text_,this.Style.Font,CellRectangle(gr).Size);
            size.Width += WidthPadding * 2;

			return size;
		}

		public override float DrawedWidth(Graphics gr){
			if(W.HasValue) return W.Value;
		
			// With no table, the fixed width_ is used whatever the policy, so an unsized text item
			// is 0 wide.
			if(table_ == null || widthPolicy_ == SizePolicy.Fixed) {
				W = width_;
				return width_;
			}else if(widthPolicy_ == SizePolicy.ExtendByParent){
				// 表格宽度不为固定值表示，表格的宽度是可以伸展的
				float left = table_.Columns[Col].DrawedLeft(gr);
				// The width runs from the first spanned column's left edge to the right edge of
				// the last spanned column.
				float right = table_.Columns[Col+ColSpan-1].DrawedLeft(gr) + table_.Columns[Col+ColSpan-1].DrawedWidth(gr);
				float w = right-left;
				W = w;
				return w;
			}else{
				// Unwrapped text width plus padding. For example, 1.2 of text with the default
				// padding of 0.01 gives 1.22. Grow takes the larger of this and width_.
				float min = WidthPadding*2 + gr.MeasureString(text_,this.Style.Font).Width;
				if(widthPolicy_ == SizePolicy.Autosize) {
					W = min;
					return min;
				}else if(widthPolicy_ == SizePolicy.Grow){
					W = Math.Max(min , width_);
					return W.Value;
				}else{
					// Reached only for a value outside the four defined policies, since Fixed and
					// ExtendByParent are handled above.
					throw new Exception("unknown width policy of text");
				}
			}
		}
		public override float DrawedHeight(Graphics gr){
			if(H.HasValue) return H.Value;

			if(table_ == null || heightPolicy_ == SizePolicy.Fixed) {
				H = height_;
				return height_;
			}else if(heightPolicy_ == SizePolicy.ExtendByParent){
				float h = CellRectangle(gr).Height;
				H = h;
				return h;
			}else{
				// Wraps the text at DrawedWidth with a layout height of 100 and takes the
				// resulting height. Grow then keeps at least height_.
				float min = gr.MeasureString(text_,this.Style.Font,new SizeF(DrawedWidth(gr),100)).Height;
				if(heightPolicy_ == SizePolicy.Autosize) {
					H = min;
					return min;
				}else if(heightPolicy_ == SizePolicy.Grow){
					H = Math.Max(min , height_);
					return H.Value;
				}else{
					throw new Exception("unknown height policy of text");
				}
			}
		}
	}
}
