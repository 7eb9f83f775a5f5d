/*
 * Lays out a grid of cells for printing. Each cell holds a Text, Checkbox or nested Table element
 * and is stored under a "col_row" key, while Column and Row objects hold the widths and heights
 * from which each cell's rectangle is computed. Adding a cell at any position first creates every
 * column and row up to that position. Print sizes the grid before drawing: columns with no width
 * share what is left of the table width, automatic rows grow to their tallest cell (nested tables
 * are sized first), and printing is refused while any row has no height. Print then prints each
 * cell's element and draws the table borders and per-cell borders.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Collections.Generic;
using System.Linq;
using TELBELIA.PrintService;

namespace EVNENIA.Report.Tool2
{
    public class Table : Element
    {
        /// <summary>
        /// The Column constructor adds itself to this table, so the returned column must not be
        /// added again; AddRow works the same way for rows.
        /// </summary>
        public Column AddColumn()
        {
            return new Column(this);
        }
        public Row AddRow()
        {
            return new Row(this);
        }
        /// <summary>
        /// Adds a new row whose only cell is a single space in column 0, then fixes that row's
        /// height; AdjustRows grows only rows of height 0 or less, so this height stays as set.
        /// </summary>
        public void AddRowSpace(float height)
        {
            Add(0, Rows.Count, " ", "");
            Rows[Rows.Count - 1].Height = height;
        }
        /// <summary>
        /// With no row index given, the cell goes into a new row after the last existing one.
        /// </summary>
        public Text Add(int col, string text, string style)
        {
            return Add(col, rows_.Count, 	text, style);
        }
        /// <summary>
        /// Adding a second element at the same column and row makes the dictionary throw; the
        /// message is shown in a box and the exception is rethrown.
        /// </summary>
        public Text Add(int col, int row, string text, string style)
        {
            AddColumns(col);
            AddRows(row);
            Text element = new Text(text, style);
            Cell cell = new Cell(this, col, row, element);
            element.Parent = cell;
            try
            {
                cells_.Add(CellKey(col, row), cell);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                throw;
            }
            return element;
        }
        public Text Add(int col, SignaturePlace sign, string style)
        {
            return Add(col, rows_.Count, sign, style);
        }
        /// <summary>
        /// The cell shows the signature's text and keeps the SignaturePlace, which Text.Print later
        /// fills with the cell's position, font, brush and format.
        /// </summary>
        public Text Add(int col, int row, SignaturePlace sign, string style)
        {
            AddColumns(col);
            AddRows(row);
            Text element = new Text(sign.Text, style);
            element.Signature = sign;
            Cell cell = new Cell(this, col, row, element);
            element.Parent = cell;
            try
            {
                cells_.Add(CellKey(col, row), cell);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                throw;
            }
            return element;
        }        
        public Checkbox Add(int col, bool check, string style)
        {
            return Add(col, rows_.Count, check, style);
        }
        /// <summary>
        /// Same as the text overload, except that a duplicate position throws without showing a
        /// message box.
        /// </summary>
        public Checkbox Add(int col, int row, bool check, string style)
        {

            AddColumns(col);
            AddRows(row);
            Checkbox element = new Checkbox(check, style);
            Cell cell = new Cell(this, col, row, element);
            element.Parent = cell;
            cells_.Add(CellKey(col, row), cell);
            return element;
        }
        /// <summary>
        /// Grows the row list until index row exists; with 2 rows, AddRows(4) adds rows 2, 3 and 4.
        /// </summary>
        private void AddRows(int row)
        {
            while (rows_.Count < row + 1)
                AddRow();
        }
        private void AddColumns(int col)
        {
            while (columns_.Count < col + 1)
                AddColumn();
        }
        public Table AddTable(int col, int colCount, int rowCount)
        {
            return AddTable(col, rows_.Count, colCount, rowCount);

        }
        /// <summary>
        /// The nested table is pre-filled with rowCount rows and colCount columns, because
        /// AddRows(n - 1) creates indices 0 to n - 1; its width is left at 0 for the caller to set.
        /// </summary>
        public Table AddTable(int col, int row, int colCount, int rowCount)
        {
            AddColumns(col);
            AddRows(row);
            Table element = new Table();
            element.AddRows(rowCount - 1);
            element.AddColumns(colCount - 1);
            Cell cell = new Cell(this, col, row, element);
            element.Parent = cell;
            cells_.Add(CellKey(col, row), cell);
            return element;
        }
        /// <summary>
        /// An existing table is placed as it is, without changing its rows or columns.
        /// </summary>
        public Table AddTable(int col, int row, Table tbl)
        {
            AddColumns(col);
            AddRows(row);
            Cell cell = new Cell(this, col, row, tbl);
            tbl.Parent = cell;
            cells_.Add(CellKey(col, row), cell);
            return tbl;
        }
        // Adding table by row
        public Table AddObjectRow(int col, int row, object[] data, Graphics g)
        {
            return AddObjectRow(col, row, data, g, false);
        }
        /// <summary>
        /// data holds pairs of value and style: even entries are values and odd entries are style
        /// strings. {"Name", s1, true, s2} gives a one-row nested table with a text cell and then a
        /// checkbox. A null value becomes a space, a SignaturePlace contributes its text and is
        /// attached to the cell, and any other type leaves its column empty.
        /// </summary>
        public Table AddObjectRow(int col, int row, object[] data, Graphics g, bool AdjustTextColumns)
        {
            Table tbl = AddTable(col, row, data.Length / 2, 1);
            // The nested table takes the target column's width if it has one, otherwise this
            // table's width.
            tbl.Width = columns_[col].Width > 0 ? columns_[col].Width : Width;
            int i = 0;
            for (int c = 0; c < data.Length; c += 2)
            {
                if (data[c] == null) data[c] = " ";
                string style = data[c+1] as string;
                SignaturePlace sign = data[c] is SignaturePlace ? data[c] as SignaturePlace : null;
                object o = data[c] is SignaturePlace ? (data[c] as SignaturePlace).Text : data[c] ;
                // Exact type checks, so only string and bool values produce cells.
                if (o.GetType() == typeof(string))
                {
                    Text cell = tbl.Add(i++, 0, o as string, style);
                    // Optionally widens the new column to the text's one-line width.
                    if (AdjustTextColumns) tbl.Columns[i - 1].AdjustWidthByCell(0 , g);
                    if (sign != null) cell.Signature = sign;
                }
                else if (o.GetType() == typeof(bool))
                {
                    tbl.Add(i++, 0, (bool)o, style);
                }
                else
                {                    
                     i++;
                }
            }
            return tbl;
        }

        /// <summary>
        /// Builds keys such as "2_5" for column 2, row 5; every lookup and add depends on this
        /// format.
        /// </summary>
        private string CellKey(int col, int row)
        {
            return string.Format("{0}_{1}", col, row);
        }
        /// <summary>
        /// Removes the row and its cells, then moves every later row and cell up by one. The
        /// dictionary is rebuilt because the keys contain row numbers; removing row 1 moves a cell
        /// stored under "0_3" to "0_2".
        /// </summary>
        public void RemoveRow(int row)
        {
            if (Rows.Count > row)
                Rows.RemoveAt(row);
            for (int c = 0; c < Columns.Count; c++)
            {
                string key = CellKey(c, row);
                if (cells_.ContainsKey(key))
                    cells_.Remove(key);
            }
            for (int r = row; r < rows_.Count; r++)
                rows_[r].index_ = r;
            foreach (Cell cell in cells_.Values)
                if (cell.row_ > row)
                    cell.row_--;
            cells_ = cells_.Values.ToDictionary(x => CellKey(x.col_, x.row_));
        }
        /// <summary>
        /// Returns null for a position that has no cell, including a position beyond the grid.
        /// </summary>
        public Cell GetCell(int col, int row)
        {
            string key = CellKey(col, row);
            return cells_.ContainsKey(key) ? cells_[key] : null;
        }
        /// <summary>
        /// Widens each column to fit that column's cell in the given row; columns only grow.
        /// </summary>
        public void AdjustAllColumns(int row, Graphics g)
        {
            for (int c = 0; c < Columns.Count; c++)
            {
                Columns[c].AdjustWidthByCell(row, g);
            }
            
        }
        /// <summary>
        /// Splits the width left after the fixed columns evenly among the columns with width 0 or
        /// less. A table 10 wide with columns 4, 0 and 0 gives each unset column 3; columns that
        /// already have a width are not changed.
        /// </summary>
        public void AdjustColumns()
        {
            float width = Width;
            int empty = 0;
            foreach (Column col in columns_)
            {
                if (col.Width <= 0)
                    empty++;
                else
                    width -= col.Width;
            }
            if (empty > 0)
            {
                float colWidth = width / empty;
                foreach (Column col in columns_)
                {
                    if (col.Width <= 0)
                        col.Width = colWidth;
                }
            }
        }
        /// <summary>
        /// Nested tables are sized first, because a row that holds one takes the sum of the inner
        /// table's row heights. Only automatic rows with no height grow, to their tallest cell
        /// across all columns.
        /// </summary>
        public void AdjustRows(Graphics g)
        {
            foreach (Cell c in cells_.Values)
            {
                if (c.Element != null && c.Element.GetType() == typeof(Table))
                {
                    Table tb = c.Element as Table;
                    tb.AdjustRows(g);
                }
            }
            foreach (Row r in rows_)
            {
                if (r.Height <= 0 && r.AutoHeight)
                {
                    for (int c = 0; c < columns_.Count; c++)
                    {
                        r.AdjustHeightByCell(c, g);
                    }
                    // The margin is added even when no cell was measured; with the default margin,
                    // a tallest cell of 0.3 gives a row height of 0.35.
                    r.Height += margin;
                }
            }
        }
        /// <summary>
        /// Only a row still at height 0 or less fails, such as a row with AutoHeight turned off and
        /// no height set.
        /// </summary>
        public bool CheckRows()
        {
            foreach (Row r in rows_)
            {
                if (r.Height <= 0)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Prints starting from an empty rectangle and discards the resulting bounds.
        /// </summary>
        public bool Print(Graphics g)
        {
            
            RectangleF r = new RectangleF();
            return Print(g, ref r);
        }
        /// <summary>
        /// Border widths for the whole table; a width of 0 or less draws nothing.
        /// </summary>
        public float outerBorderWidth = 0;
        public float innerBorderWidth = 0;
        public float bottomBorderWidth = 0;
        public float leftBorderWidth = 0;
        public float rightBorderWidth = 0;

        /// <summary>
        /// Added to each automatic row after its height is measured.
        /// </summary>
        public  float margin = 0.05f;
         
        /// <summary>
        /// Layout runs on every print, but unset widths and heights get values on the first print
        /// and are kept after that.
        /// </summary>
        public override bool Print(Graphics g, ref RectangleF rf)
        {
            AdjustColumns();
            AdjustRows(g);
            if (!CheckRows()) return false;
            RectangleF parentRec = new RectangleF();
            if (parent_ != null)
            {
                parentRec = parent_.Rectangle;
            }
            // rf is placed at the table's Location offset by the parent's rectangle. It keeps the
            // size passed in, which is zero from Print(g) and from a parent table's cell loop, and
            // it then grows to cover each printed element.
            rf.Location = new PointF(Location.X + parentRec.Left, Location.Y + parentRec.Top);
            foreach (Cell c in cells_.Values)
            {
                RectangleF r1 = new RectangleF();
                c.Element.Print(g, ref r1);
                if (rf.Bottom < r1.Bottom)
                    rf.Height += r1.Bottom - rf.Bottom;
                if (rf.Right < r1.Right)
                    rf.Width += r1.Right - rf.Right;
            }

            if (outerBorderWidth > 0)
            {
                using (Pen pen = new Pen(Brushes.Black, outerBorderWidth))
                    g.DrawRectangle(pen, rf.X, rf.Y, rf.Width, rf.Height);
            }
            // Inner lines start at the second column and the second row, at their Left and Top,
            // and span the table's printed bounds.
            if (innerBorderWidth > 0)
            {
                Pen pen = new Pen(Brushes.Black, innerBorderWidth);
                for (int i = 1; i < columns_.Count; i++)
                {
                    g.DrawLine(pen, columns_[i].Left, rf.Top, columns_[i].Left, rf.Bottom);
                }
                for (int i = 1; i < rows_.Count; i++)
                {
                    g.DrawLine(pen, rf.Left, rows_[i].Top, rf.Right, rows_[i].Top);
                }
                pen.Dispose();
            }
            if (bottomBorderWidth > 0)
            {
                Pen pen = new Pen(Brushes.Black, bottomBorderWidth);
                g.DrawLine(pen, rf.Left, rf.Bottom, rf.Right, rf.Bottom);
                pen.Dispose();
            }
            if (leftBorderWidth > 0)
            {
                Pen pen = new Pen(Brushes.Black, leftBorderWidth);
                g.DrawLine(pen, rf.Left, rows_[rows_.Count - 1].Top, rf.Left, rows_[rows_.Count - 1].Top + rows_[rows_.Count - 1].Height);
                pen.Dispose();
            }
            if (rightBorderWidth > 0)
            {
                Pen pen = new Pen(Brushes.Black, rightBorderWidth);
                g.DrawLine(pen, rf.Right, rows_[rows_.Count - 1].Top, rf.Right, rows_[rows_.Count - 1].Top + rows_[rows_.Count - 1].Height);
                pen.Dispose();
            }

            // Per-cell borders are drawn after the table borders, on each cell's computed
            // rectangle, which covers its column and row spans.
            foreach (Cell c in cells_.Values)
            {
                if (c.topBorderWidth > 0)
                {
                    RectangleF r = c.Rectangle;
                    Pen pen = new Pen(Brushes.Black, c.topBorderWidth);
                    g.DrawLine(pen, r.Left, r.Top, r.Right, r.Top);
                    pen.Dispose();
                }
                if (c.bottomBorderWidth > 0)
                {
                    RectangleF r = c.Rectangle;
                    Pen pen = new Pen(Brushes.Black, c.bottomBorderWidth);
                    g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom);
                    pen.Dispose();
                }
                if (c.rightBorderWidth > 0)
                {
                    RectangleF r = c.Rectangle;
                    Pen pen = new Pen(Brushes.Black, c.rightBorderWidth);
                    g.DrawLine(pen, r.Right, r.Bottom, r.Right, r.Top);
                    pen.Dispose();
                }
                if (c.leftBorderWidth > 0)
                {
                    RectangleF r = c.Rectangle;
                    Pen pen = new Pen(Brushes.Black, c.leftBorderWidth);
                    g.DrawLine(pen, r.Left, r.Bottom, r.Left, r.Top);
                    pen.Dispose();
                }
                if (c.outerBorderWidth > 0)
                {
                    RectangleF r = c.Rectangle;
                    Pen pen = new Pen(Brushes.Black, c.outerBorderWidth);
                    g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                    pen.Dispose();
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the live list, so changes made by callers affect the layout directly.
        /// </summary>
        public List<Column> Columns
        {
            get
            {
                return columns_;
            }
        }
        public List<Row> Rows
        {
            get
            {
                return rows_;
            }
        }
        public float Width
        {
            get
            {
                return width_;
            }
            set
            {
                width_ = value;
            }
        }
        /// <summary>
        /// A row does not store its position; Top adds up the heights of the rows before it and
        /// adds the table's Top.
        /// </summary>
        public class Row
        {
            public int Index
            {
                get
                {
                    return index_;
                }
            }
            bool autoHeight_ = true;
            public bool AutoHeight
            {
                get
                {
                    return autoHeight_;
                }
                set
                {
                    autoHeight_ = value;
                }
            }
            public float Height
            {
                get
                {
                    return height_;
                }
                set
                {
                    height_ = value;
                }
            }
            /// <summary>
            /// With earlier row heights of 0.3 and 0.4, row 2 starts at the table's Top plus 0.7.
            /// </summary>
            public float Top
            {
                get
                {
                    float t = 0;
                    for (int c = 0; c< index_ ; c++)
                    {
                        t += parent_.Rows[c].Height; 
                    }
                    t += parent_.Top;
                    return t;
                }
            }
            private Table parent_ = null;
            private SizeType sizeType_ = SizeType.AutoSize;
            public SizeType SizeType
            {
                get
                {
                    return sizeType_;
                }
            }
            /// <summary>
            /// Set at creation to the row's position in the table's row list, and renumbered by
            /// RemoveRow.
            /// </summary>
            internal int index_ = -1;
            private float height_ = 0;
            public Row(Table parent)
            {
                parent_ = parent;
                index_ = parent_.rows_.Count;
                parent_.rows_.Add(this);
            }
            /// <summary>
            /// Height only grows, to the larger of the current height and what the cell needs. Text
            /// is measured wrapped to the cell's width within a layout height of 100, a checkbox
            /// uses its glyph height, and a nested table uses the sum of its row heights; other
            /// element types are ignored.
            /// </summary>
            public void AdjustHeightByCell(int col, Graphics g) // adjust row height of texts in column col
            { 
                if (parent_ != null)
                {
                    Cell cell = parent_.GetCell(col, index_);
                    if (cell != null)
                    {
                        Element element = cell.Element;
                        if (element != null)
                        {
                            if (element.GetType() == typeof(Text))
                            {
                                float h = (element as Text).LineSize(g, new SizeF(cell.Rectangle.Width, 100)).Height;
                                if (h > height_)
                                    height_ = h;
                             }
                            if (element.GetType() == typeof(Checkbox))
                            {
                                float h = (element as Checkbox).GetSize(g);
                                if (h > height_)
                                    height_ = h;
                            }
                            if (element.GetType() == typeof(Table))
                            {
                                float h = 0;
                                Table table = element as Table;
                                foreach (Row r in table.Rows)
                                {
                                    h += r.Height;
                                }
                                if (h > height_)
                                    height_ = h;
                                
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A column does not store its position; Left adds up the widths of the earlier columns and
        /// adds the table's Left.
        /// </summary>
        public class Column
        {
            public float Width
            {
                get
                {
                    return width_;
                }
                set
                {
                    width_ = value;
                }
            }
            public int Index
            {
                get
                {
                    return index_;
                }
            }
            public float Left
            {
                get
                {
                    float l = 0;
                    for (int c = 0; c < index_; c++)
                    {
                        l += parent_.Columns[c].Width;
                    }
                    l += parent_.Left;
                    return l;
                }
            }
            private Table parent_ = null;
            private float width_ = 0;
            private int index_ = -1;
            /// <summary>
            /// Registers itself with the parent table and takes the next index, as Row does.
            /// </summary>
            public Column(Table parent)
            {                
                parent_ = parent;
                index_ = parent_.columns_.Count;
                parent_.columns_.Add(this);
                
            }
            /// <summary>
            /// Width only grows, to the widest of the text on one line, the checkbox glyph size or
            /// the nested table's width. Cells whose style is marked Separator are skipped, so they
            /// do not widen the column.
            /// </summary>
            public void AdjustWidthByCell(int row, Graphics g) // adjusts width of column by texts of row column
            {
                if (parent_ != null)
                {
                    Cell cell = parent_.GetCell(index_, row);
                    if (cell != null)
                    {
                        Element e = cell.Element;
                        
                        if (e != null && !e.Style.Separator)
                        {
                            if (e.GetType() == typeof(Text))
                            {
                                float w = (e as Text).OneLineSize(g).Width;
                                if (w > width_)
                                    width_ = w;
                            }
                            if (e.GetType() == typeof(Checkbox))
                            {
                                float w = (e as Checkbox).GetSize(g);
                                if (w > width_)
                                    width_ = w;
                            }
                            if (e.GetType() == typeof(Table))
                            {
                                float w = (e as Table).Width;
                                if (w > width_)
                                    width_ = w;
                            }
                        
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A cell records its column, row, spans and element; spans default to 1, and its rectangle
        /// is always derived from the current column and row sizes.
        /// </summary>
        public class Cell
        {
            private int colSpan_ = 1;
            public int ColSpan
            {
                get
                {
                    return colSpan_;
                }
                set
                {
                    colSpan_ = value;
                }
            }
            private int rowSpan_ = 1;
            public int RowSpan
            {
                get
                {
                    return rowSpan_;
                }
                set
                {
                    rowSpan_ = value;
                }
            }
            public float topBorderWidth = 0;
            public float bottomBorderWidth = 0;
            public float outerBorderWidth = 0;
            public float leftBorderWidth = 0;
            public float rightBorderWidth = 0;
            internal int row_ = -1;
            internal int col_ = -1;
            private Element element_ = null;
            public Element Element
            {
                get
                {
                    return element_;
                }
            }
            /// <summary>
            /// The rectangle runs from the first column's Left to the right edge of the last
            /// spanned column, and likewise for rows. In column 1 with ColSpan 2 and widths 2, 3
            /// and 4, left is the table's Left plus 2 and width is 7. A span that reaches past the
            /// last column or row makes the list indexer throw.
            /// </summary>
            public RectangleF Rectangle
            {
                get
                {
                    float left = parent_.Columns[col_].Left;
                    float width = parent_.Columns[col_ + colSpan_ - 1].Left +
                        parent_.Columns[col_ + ColSpan - 1].Width - left;
                    float top = parent_.Rows[row_].Top;
                    float height = parent_.Rows[row_ + rowSpan_ - 1].Top +
                        parent_.Rows[row_ + rowSpan_ - 1].Height - top;
                    RectangleF rec = new RectangleF(left, top, width, height);
                    return rec;
                }
            }
            private Table parent_ = null;
            public Cell(Table table, int col, int row, Element el)
            {
                element_ = el;
                row_ = row;
                col_ = col;
                parent_ = table;
            }
        }
        private float width_ = 0;
        private List<Column> columns_ = new List<Column>();
        private List<Row> rows_ = new List<Row>();
        /// <summary>
        /// One cell per "col_row" key; RemoveRow replaces this dictionary with a rebuilt one.
        /// </summary>
        Dictionary<string, Cell> cells_ = new Dictionary<string, Cell>();
    }
}
