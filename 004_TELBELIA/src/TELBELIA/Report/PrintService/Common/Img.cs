/*
 * Places an image in a report cell and sizes it from its pixel dimensions divided by its
 * resolution, unless a fixed size or the cell's size is requested. PrintItems returns the cell
 * background, the item border and the image, with the drawn rectangle as the image's bounds.
 */
using System.Collections.Generic;
using System.Drawing;

namespace TELBELIA.Report.PrintService.Common
{
	/* image item */
	public class Img : Item
	{
		Image image_ = null;

		public Img(Image img)
		{
			image_ = img;
		}

		/// <summary>
		/// The natural size is pixels over dots per inch; for example, 300 px at 150 dpi gives 2.
		/// </summary>
		SizeF Size(Graphics gr)
		{
			return new SizeF(image_.Width / image_.HorizontalResolution, image_.Height / image_.VerticalResolution);
		}

        public override SizeF TrimSize(Graphics gr)
        {
            return Size(gr);
        }
        public override float DrawedWidth(Graphics gr)
        {
            float w = 0;
			// The first computed width is cached in W, and later calls return it even if the
			// policy changes, until W is reset to null.
			if(W != null)
				return W.Value;
            if (widthPolicy_ == SizePolicy.ExtendByParent)
            {
                w = CellRectangle(gr).Width;
            }
            else if (widthPolicy_ == SizePolicy.Fixed)
            {
                w = width_;
            }
            else
            {
                // Autosize and Grow both fall back to the natural width here.
                w = image_.Width / image_.HorizontalResolution;
            }
            W = w;
            return w;
        }
        public override float DrawedHeight(Graphics gr)
        {
            float h = 0;
			// Uses the same caching as the width, through H.
			if(H != null)
				return H.Value;
            if (heightPolicy_ == SizePolicy.ExtendByParent)
            {
                h = CellRectangle(gr).Height;
            }
            else if (heightPolicy_ == SizePolicy.Fixed)
            {
                h = height_;
            }
            else
            {
                h = image_.Height / image_.VerticalResolution;
            }
            H = h;
            return h;
        }
        public override List<PreparedPrint.Item> PrintItems(Graphics gr)
        {
            List<PreparedPrint.Item> ps = new List<PreparedPrint.Item>();
            ps.Add(PrintCellRect(gr));
            ps.Add(PrintRect(gr));

            PreparedPrint.Img pg = new PreparedPrint.Img(image_);
            pg.ZOrder = this.ZOrder;
            pg.Rectangle = DrawedRectangle(gr);

            ps.Add(pg);

            return ps;
        }
    }
}
