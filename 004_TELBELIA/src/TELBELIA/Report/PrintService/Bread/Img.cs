/*
 * Builds an image report item: cell rectangle, item border, and the image placed at the aligned
 * DrawedRectangle. The natural size is pixels divided by resolution. For example, 300 px at 150
 * dpi gives 2. Computed sizes are cached in W and H.
 */
using System.Drawing;
using System.Collections.Generic;

namespace TELBELIA.Report.PrintService.Bread
{
    public class Img : Item
    {
        public override List<PreparedPrint.Item> PrintItems(Graphics gr){
			List<PreparedPrint.Item> items = new List<PreparedPrint.Item>();
			items.Add(PrintCellRect(gr));
			items.Add(PrintRect(gr));

			PreparedPrint.Img img = new PreparedPrint.Img(image_);
            img.ZOrder = this.ZOrder;
            img.Rectangle = DrawedRectangle(gr); 
			items.Add(img);

			return items;
		}

		/// <summary>
		/// Must be non-null by the time Size, DrawedWidth or DrawedHeight reads its dimensions, or
		/// those calls throw NullReferenceException.
		/// </summary>
		private Image image_ = null;

		public Img(Image img){
			image_ = img;
		}

		private SizeF Size(Graphics gr){
			return new SizeF(image_.Width/image_.HorizontalResolution,image_.Height/image_.VerticalResolution);
		}
		public override SizeF TrimSize(Graphics gr){
			return Size(gr);
		}

		public override float DrawedWidth(Graphics gr){
			float w = 0;
			if(W.HasValue) return W.Value;
			
            if (widthPolicy_ == SizePolicy.ExtendByParent)
            {
                w = CellRectangle(gr).Width;
            }
			else if(widthPolicy_ == SizePolicy.Fixed) {
				w = this.width_;
			}
            else
            {
                // Both Autosize and Grow land here and take the image's natural width; Grow does
                // not consult width_.
                w = image_.Width / image_.HorizontalResolution;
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
			else if(heightPolicy_ == SizePolicy.Fixed) {
				h = this.height_;
			}else{
                // As with width, any policy other than ExtendByParent or Fixed uses the natural
                // height.
                h = image_.Height / image_.VerticalResolution;
            }
            H = h;
			
            return h;
		}
	}
}
