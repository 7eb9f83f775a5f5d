/*
 * Abstract base for report items placed in table cells. It resolves an item's cell from its row,
 * column and spans, and takes the drawn position from the column and row offsets plus its own
 * location. It then aligns the rectangle inside the cell according to its Style, and builds the
 * background and border rectangles that subclasses put before their own print items. Subclasses
 * supply DrawedWidth and DrawedHeight and cache them in W and H. Table must be assigned before Col
 * or Row are set, because those setters grow the table to fit the span.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace TELBELIA.Report.PrintService.Common
{
	public abstract class Item
	{
        /// <summary>
        /// Cached drawn width; null means it has not been computed yet.
        /// </summary>
        public System.Nullable<float> W = null;
        public System.Nullable<float> H = null;
        public System.Nullable<float> L = null;
        public System.Nullable<float> T = null;
        /// <summary>
        /// Text adds this padding on each side of its measured width.
        /// </summary>
        public float WidthPadding = 0.01f;
        int zorder_ = 0;
        public RectangleStyle ItemBorders = new RectangleStyle();

        Table.Row row_ = null;
        Table.Column col_ = null;
		/// <summary>
		/// Fixed starts at 1, so a default zero value matches no member.
		/// </summary>
		public enum SizePolicy {Fixed = 1, Grow, Autosize,ExtendByParent};

        protected int colSpan_ = 1, rowSpan_ = 1;
        protected Table table_ = null;
        protected float width_ = 0, height_ = 0;
        protected SizePolicy widthPolicy_ = SizePolicy.Autosize, heightPolicy_ = SizePolicy.Autosize;
        protected Style style_ = new Style();

        protected PointF location_ = new PointF(0,0);

        protected Item()
        { 
        }

        public abstract float DrawedWidth(Graphics gr);
        public abstract float DrawedHeight(Graphics gr);
        public virtual SizeF TrimSize(Graphics gr)
        {
            return new SizeF(DrawedWidth(gr),DrawedHeight(gr));
        }
        public RectangleF CellRectangle(Graphics gr)
        {
            // The span covers columns Col through Col+ColSpan-1; for example, Col 2 with ColSpan 3
            // asks for columns 2 to 4. Without a table, an empty rectangle is returned.
            return (table_ != null) ? table_.GetCellRectangle(Col, Row, Col + colSpan_ - 1, Row + rowSpan_ - 1, gr) : new RectangleF();
        }
        public RectangleF DrawedRectangle(Graphics gr)
        {
            RectangleF rect = new RectangleF(new PointF(DrawedLeft(gr), DrawedTop(gr)), new SizeF(DrawedWidth(gr), DrawedHeight(gr)));
            if (table_ != null)
            {
                RectangleF rectcell = CellRectangle(gr);
                // Right alignment moves the rectangle so its right edge meets the cell's right
                // edge, which cancels any location offset. Center alignment moves it half that
                // distance; for example, cell right 100 and item right 80 shift it by 10.
                if (this.Style.Align == Style.GAlignment.Right)
                {
                    rect.X += rectcell.Right - rect.Right;
                }
                else if (this.Style.Align == Style.GAlignment.Center)
                {
                    rect.X += (rectcell.Right - rect.Right) / 2f;
                }

                // Vertical alignment applies the same rule against the cell's bottom edge.
                if (this.Style.VAlign == Style.VAlignment.Bottom)
                {
                    rect.Y += rectcell.Bottom - rect.Bottom;
                }
                else if (this.Style.VAlign == Style.VAlignment.Center)
                {
                    rect.Y += (rectcell.Bottom - rect.Bottom) / 2f;
                }
            }
            return rect;
        }
        public abstract List<PreparedPrint.Item> PrintItems(Graphics gr);
    
        public int ZOrder
        {
            get
            {
                // Zero counts as unset, so setting zero also falls back to the table's z-order.
                if (zorder_ == 0 && table_ != null)
                {
                    return table_.ZOrder;
                }
                else
                    return zorder_;
            }
            set
            {
                zorder_ = value;
            }
        }
        public RectangleStyle CellStyle
        {
            get
            {
                // Starts from the table's style for the item's top-left cell and replaces its
                // background when the item's Style names a cell back color.
                if (table_ == null)
                    return null;
                RectangleStyle rs = table_.GetCellStyle(Col, Row);
                if (style_.CellBackColor != Color.Empty)
                {
                    rs.backColor_ = style_.CellBackColor;
                }
                return rs;
            }
        }
        public int Col
        {
            get
            {
                // -1 signals that the item has not been placed in a column.
                return col_ == null ? -1 : col_.Index;
            }
            set
            {
                // Grows the table to cover the last spanned column before looking up the column,
                // so a ColSpan set earlier is taken into account.
                table_.AddColumns(value + ColSpan - 1);
                col_ = table_.Columns[value];
            }
        }
        public int Row
        {
            get
            {
                return row_ == null ? -1 : row_.Index;
            }
            set
            {
                table_.AddRows(value + RowSpan - 1);
                row_ = table_.Rows[value];
            }
        }
        public int ColSpan
        {
            get
            {
                return colSpan_;
            }
            set
            {
                // While no column is set, Col is -1, so the table is grown only to index
                // ColSpan-2.
                colSpan_ = value;
                if (table_ != null)
                    table_.AddColumns(Col + ColSpan - 1);
            }
        }
        public int RowSpan
        {
            get
            {
                return rowSpan_;
            }
            set
            {
                rowSpan_ = value;
                if (table_ != null)
                    table_.AddRows(Row + RowSpan - 1);
            }
        }
        public Table Table
        {
            get
            {
                return table_;
            }
            set
            {
                table_ = value;
            }
        }
        public SizePolicy WidthPolicy
        {
            get
            {
                return widthPolicy_;
            }
            set
            {
                widthPolicy_ = value;
            }
        }
        public SizePolicy HeightPolicy
        {
            get
            {
                return heightPolicy_;
            }
            set
            {
                heightPolicy_ = value;
            }
        }
        public float Width
        {
            get { return width_; }
            set
            {
                width_ = value;
                // Assigning a width switches the policy to Fixed, replacing Autosize, Grow or
                // ExtendByParent.
                widthPolicy_ = SizePolicy.Fixed;
            }
        }
        public float Height
        {
            get { return height_; }
            set
            {
                height_ = value;
                heightPolicy_ = SizePolicy.Fixed;
            }
        }

        public Style Style
        {
            get { return style_; }
        }

        /// <summary>
        /// The left edge is the item's own X offset plus, inside a table, the left of its starting
        /// column.
        /// </summary>
        public virtual float DrawedLeft(Graphics gr)
        {
            float f = location_.X;
            if (table_ != null)
            {
                f += table_.Columns[Col].DrawedLeft(gr);
            }
            return f;
        }
        public virtual float DrawedTop(Graphics gr)
        {
            float f = location_.Y;
            if (table_ != null)
            {
                f += table_.Rows[Row].DrawedTop(gr);
            }
            return f;
        }
        public PreparedPrint.Rect PrintRect(Graphics gr)
        {
            PreparedPrint.Rect r = new PreparedPrint.Rect();
            r.Rectangle = DrawedRectangle(gr);
            // Copies every border setting from ItemBorders onto a rectangle matching the item's
            // drawn bounds.
            r.ellipceBorder = ItemBorders.ellipceBorder;

            r.outerBorderWidth_ = ItemBorders.outerBorderWidth_;
            r.leftBorderWidth_ = ItemBorders.leftBorderWidth_;
            r.topBorderWidth_ = ItemBorders.topBorderWidth_;
            r.rightBorderWidth_ = ItemBorders.rightBorderWidth_;
            r.bottomBorderWidth_ = ItemBorders.bottomBorderWidth_;
            r.color_ = ItemBorders.lineColor_;
            r.backColor_ = ItemBorders.backColor_;
            r.ZOrder = this.ZOrder;
            return r;
        }
        public PreparedPrint.Rect PrintCellRect(Graphics gr)
        {
            // Stays null without a table; subclasses add this result to their lists without
            // checking, so those lists can hold a null entry.
            PreparedPrint.Rect r = null;
            if (table_ != null)
            {
                r = new PreparedPrint.Rect();
                r.Rectangle = CellRectangle(gr);

                // Each read of CellStyle calls the table again and reapplies the back color
                // override.
                r.outerBorderWidth_ = CellStyle.outerBorderWidth_;
                r.leftBorderWidth_ = CellStyle.leftBorderWidth_;
                r.topBorderWidth_ = CellStyle.topBorderWidth_;
                r.rightBorderWidth_ = CellStyle.rightBorderWidth_;
                r.bottomBorderWidth_ = CellStyle.bottomBorderWidth_;
                r.color_ = CellStyle.lineColor_;

                r.backColor_ = CellStyle.backColor_;
                r.ZOrder = this.ZOrder;
            }
            return r;
        }
	};
}
