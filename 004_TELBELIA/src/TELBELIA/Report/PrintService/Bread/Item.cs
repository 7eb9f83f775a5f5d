/*
 * Base for report items that sit in table cells. Subclasses size themselves through DrawedWidth
 * and DrawedHeight. This class places them at their column's left and row's top plus location_,
 * and shifts them inside the spanned cell according to Style alignment. It also builds the print
 * rectangles for the item border and the cell. Table must be assigned before Col or Row is set,
 * because those setters use table_ directly.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace TELBELIA.Report.PrintService.Bread
{
	public abstract class Item {
		public enum SizePolicy {Fixed = 1, Grow = 2, Autosize = 3, ExtendByParent = 4} ;
		/// <summary>
		/// W and H cache the drawn width and height. Once filled, the subclasses' DrawedWidth and
		/// DrawedHeight return them without recomputing.
		/// </summary>
		public System.Nullable<float> W = null;
		public System.Nullable<float> H = null;
		public System.Nullable<float> L = null;
		public System.Nullable<float> T = null;

		private Table.Row row_ = null;
		private Table.Column col_ = null;
		protected int colSpan_ = 1;
		protected int rowSpan_ = 1;

		public float WidthPadding = 0.01f;

		private int zorder_ = 0;

		public RectangleStyle ItemBorders = new RectangleStyle();

		
		protected Table table_ = null;

		protected float width_ = 0;
		protected float height_ = 0;
		protected SizePolicy widthPolicy_ = SizePolicy.Autosize;
		protected SizePolicy heightPolicy_ = SizePolicy.Autosize;

		protected Style style_ = new Style();
		protected PointF location_ = new PointF(0,0);

		public abstract float DrawedWidth(Graphics gr);
		public abstract float DrawedHeight(Graphics gr);
		public virtual SizeF TrimSize(Graphics gr){
			return new SizeF(DrawedWidth(gr),DrawedHeight(gr));
		}
	
		public abstract List<PreparedPrint.Item> PrintItems(Graphics gr);
		public RectangleF CellRectangle(Graphics gr){
			// Span ends are inclusive: Col 2 with colSpan_ 3 covers columns 2 through 4.
			if(table_ != null) return table_.GetCellRectangle(Col,Row,Col+colSpan_-1,Row+rowSpan_-1,gr);
			// Without a table, the cell is an empty rectangle at the origin.
			return new RectangleF();
		}
		public RectangleF DrawedRectangle(Graphics gr){
			RectangleF rect = new RectangleF(new PointF(DrawedLeft(gr),DrawedTop(gr)),new SizeF(DrawedWidth(gr),DrawedHeight(gr)));
			
			if(table_ != null){
				RectangleF masterRect = CellRectangle(gr);
				
				if(Style.Align == Style.GAlignment.Right){
					// Right alignment moves the rect so its right edge meets the cell's. For
					// example, cell right 5 and rect right 3 gives X += 2; centering would add 1.
					rect.X += masterRect.Right - rect.Right;
				}else if(Style.Align == Style.GAlignment.Center){
					rect.X += (masterRect.Right - rect.Right)/2;
				}
				if(Style.VAlign == Style.VAlignment.Bottom){
					rect.Y += masterRect.Bottom-rect.Bottom;
				}else if(Style.VAlign == Style.VAlignment.Center){
					rect.Y += (masterRect.Bottom-rect.Bottom)/2;
				}
			}
			return rect;
		}
	
		public int ZOrder {
			set {zorder_ = value;} 
			get {
				// A zorder of 0 means "inherit": the table's ZOrder is used when a table is set.
				if(zorder_ == 0 && table_ != null) {
					return table_.ZOrder;
				}

				return zorder_;
			}
		}

		public RectangleStyle CellStyle{
			get{
				if(table_ == null) return null;
				
				// The item's own CellBackColor, when not Empty, replaces the back color on the
				// style object the table returned.
				RectangleStyle style  = table_.GetCellStyle(Col,Row);
				if(style_.CellBackColor != System.Drawing.Color.Empty){
					style.backColor_ = style_.CellBackColor;
				}
				return style;
			}
		}

		/// <summary>
		/// Setting Col first grows the table so the last spanned column exists, then binds that
		/// column. The getter returns -1 until a column is bound.
		/// </summary>
		public int Col {set {table_.AddColumns(value+ColSpan-1);col_ = table_.Columns[value];} get{return col_ == null ? -1 : col_.Index;}}
		public int Row {set {table_.AddRows(value+RowSpan-1);row_ = table_.Rows[value];} get{return row_ == null ? -1 : row_.Index;}}
		public int ColSpan{
			set {colSpan_ = value;
				// The table is extended so the enlarged span still has columns to cover.
				if(table_ != null)
					table_.AddColumns(Col+ColSpan-1);
				}
			get {return colSpan_;}
		}
		public int RowSpan{
			set {rowSpan_ = value;
				if(table_ != null)
					table_.AddRows(Row+RowSpan-1);
				}
			get {return rowSpan_;}
		}


		public Table Table {get{return table_;} set{table_ = value;}}
		
		public SizePolicy WidthPolicy {set{widthPolicy_ = value;} get{return widthPolicy_;}}
		public SizePolicy HeightPolicy {set{heightPolicy_ = value;} get{return heightPolicy_;}}
		/// <summary>
		/// Assigning an explicit Width or Height also switches that axis to the Fixed policy.
		/// </summary>
		public float Width {set{width_ = value ; widthPolicy_ = SizePolicy.Fixed;} get{return width_;}}
		public float Height {set{height_ = value; heightPolicy_ = SizePolicy.Fixed;} get{return height_;}}
		
		public Style Style {get{return style_;}}
		
		/// <summary>
		/// Left is the item's own offset plus its column's drawn left. Alignment is applied later,
		/// in DrawedRectangle.
		/// </summary>
		public virtual float DrawedLeft(Graphics gr){
            float left = location_.X;
			if(table_ != null){
				left += table_.Columns[Col].DrawedLeft(gr);
			}
			return left;
		}
		public virtual float DrawedTop(Graphics gr){
            float top = location_.Y;
            if (table_ != null)
            {
				top += table_.Rows[Row].DrawedTop(gr);
			}
			return top;
		}


		public PreparedPrint.Rect PrintRect(Graphics gr){
			PreparedPrint.Rect rect = new PreparedPrint.Rect();
			rect.Rectangle = DrawedRectangle(gr);

			// Copies every border setting from ItemBorders onto a fresh print rect positioned at
			// the aligned drawn rectangle.
			rect.ellipceBorder = ItemBorders.ellipceBorder;

			rect.outerBorderWidth_ = ItemBorders.outerBorderWidth_;

			rect.leftBorderWidth_ = ItemBorders.leftBorderWidth_;
			rect.topBorderWidth_ = ItemBorders.topBorderWidth_;
			rect.rightBorderWidth_ = ItemBorders.rightBorderWidth_;
			rect.bottomBorderWidth_ = ItemBorders.bottomBorderWidth_;
			rect.color_ = ItemBorders.lineColor_;
			rect.backColor_ = ItemBorders.backColor_;
			rect.ZOrder = ZOrder;
			return rect;
		}
		public PreparedPrint.Rect PrintCellRect(Graphics gr){
			// Returns null when there is no table, and the subclasses add that result to their
			// item lists unchanged.
			PreparedPrint.Rect rect = null;
            if (table_ != null)
            {
				rect = new PreparedPrint.Rect();
				rect.Rectangle = CellRectangle(gr);
				// Each CellStyle read calls GetCellStyle again and reapplies the back color
				// override.
				rect.outerBorderWidth_ = CellStyle.outerBorderWidth_;
				rect.leftBorderWidth_ = CellStyle.leftBorderWidth_;
				rect.topBorderWidth_ = CellStyle.topBorderWidth_;
				rect.rightBorderWidth_ = CellStyle.rightBorderWidth_;
				rect.bottomBorderWidth_ = CellStyle.bottomBorderWidth_;
				rect.color_ = CellStyle.lineColor_;
				rect.backColor_ = CellStyle.backColor_;
				rect.ZOrder = ZOrder;
			}
			return rect;
		}
	
	}
}
