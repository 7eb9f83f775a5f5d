using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TELBELIA.Report.PrintService.ChildCare.RepTable
{
    /// <summary>
    /// A grid of cells keyed by column and row, where each cell holds one Text, Checkbox or nested
    /// Table. Column widths and row heights left at zero are filled in when printing.
    /// </summary>
    public class Table: Element
    {
        /// <summary>
        /// Adjust widht all columns by row cells
        /// </summary>
        public void AdjustAllColumns(int row, System.Drawing.Graphics g)
        {
            // Widths only grow here, so calling this for several rows leaves each column as wide
            // as its widest cell among them.
            for (int i = 0; i < Columns.Count; i++)
                Columns[i].AdjustWidthByCell(row, g);
        }

        /// <summary>
        /// Adjust columns
        /// </summary>
        public void AdjustColumns()
        {
            // Columns with no width share what is left of the table width equally. Example: Width
            // 10 with columns 3, 0, 0 gives 3.5 to each of the last two. If the fixed widths
            // exceed Width, the shared width is negative.
            float wid = Width;
            int count = 0;
            foreach (Column c in columns_)
            {
                if (c.Width <= 0) count++;
                else            wid -= c.Width;
            }
            if (count > 0)
            {
                float w = wid / count;
                foreach (Column c in columns_)
                    if (c.Width <= 0) c.Width = w;
            }
        }

        /// <summary>
        /// Adjust Rows
        /// </summary>
        public void AdjustRows(System.Drawing.Graphics g)
        {
            // Nested tables get their row heights first, because the parent row takes a nested
            // table's height as the sum of its rows.
            foreach (KeyValuePair<string, Cell> p in cells_)
            {
                Cell c = p.Value;
                if (c.Element != null && c.Element.GetType() == typeof(Table))
                {
                    Table tb = c.Element as Table;
                    tb.AdjustRows(g);
                }
            }
            foreach (Row r in rows_)
            {
                // Only rows still without a height are measured. A fixed height, as from
                // AddRowSpace, is kept, and printing again does not add the margin twice.
                if (r.Height <= 0 && r.AutoHeight)
                {
                    for (int col = 0; col < this.columns_.Count; col++)
                    {
                        r.AdjustHeightByCell(col, g);
                    }
                    // The margin is added once on top of the tallest cell; for example, 0.4
                    // becomes 0.45 with the default margin.
                    r.Height += margin;
                }
            }
        }

        /// <summary>
        /// A row left at zero height, such as one with AutoHeight off or no measurable cell, stops
        /// the whole table from printing.
        /// </summary>
        public bool CheckRows()
        {
            foreach (Row r in rows_)
            {
                if (r.Height <= 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Print
        /// </summary>
        public bool Print(System.Drawing.Graphics g)
        {
            // Starting from an empty rectangle lets the cells alone define the table bounds.
            System.Drawing.RectangleF rect;
            rect = new System.Drawing.RectangleF();
            return Print(g, ref rect);
        }
        /// <summary>
        /// Print
        /// </summary>
        public override bool Print(System.Drawing.Graphics g, ref System.Drawing.RectangleF rf)
        {
            // Columns must be sized before rows, since text height is measured against the cell
            // width.
            AdjustColumns();
            AdjustRows(g);
            if (!CheckRows())return false;
            
            // check rows
            System.Drawing.RectangleF r;
            r = new System.Drawing.RectangleF();
            if (parent_ != null)
            {
                r = parent_.Rectangle;
            }
            // The table origin is its Location offset by the parent cell; a top-level table is
            // placed by Location alone.
            rf.Location = new System.Drawing.PointF(Location.X + r.Left, Location.Y + r.Top);

            // print cells
            foreach (KeyValuePair<string, Cell> p in cells_)
            {
                System.Drawing.RectangleF r0;
                r0 = new System.Drawing.RectangleF();
                // Each element draws itself in its own cell rectangle. Only elements that fill r0,
                // as Text does, extend the table bounds.
                p.Value.Element.Print(g, ref r0);
                // Bounds only grow to the right and downward from the origin.
                if (rf.Bottom < r0.Bottom) rf.Height += r0.Bottom - rf.Bottom;
                if (rf.Right < r0.Right) rf.Width += r0.Right - rf.Right;
            }

            // borders
            if (outerBorderWidth > 0)
            {
                using (System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.Black, outerBorderWidth))
                    g.DrawRectangle(pen, rf.X, rf.Y, rf.Width, rf.Height);
            }
            if (innerBorderWidth > 0)
            {
                System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.Black, innerBorderWidth);
                // Index 0 is skipped because the outer border covers the left and top edges. Inner
                // lines also run across spanned cells.
                for (int i = 1; i < this.columns_.Count; i++)
                {
                    g.DrawLine(pen, columns_[i].Left, rf.Top, columns_[i].Left, rf.Bottom);
                }
                for (int i = 1; i < this.rows_.Count; i++)
                {
                    g.DrawLine(pen, rf.Left, rows_[i].Top, rf.Right, rows_[i].Top);
                }
                pen.Dispose();
            }

            // print cell borders
            if (bottomBorderWidth > 0)
            {
                System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.Black, bottomBorderWidth);
                g.DrawLine(pen, rf.Left, rf.Bottom, rf.Right, rf.Bottom);
                pen.Dispose();
            }

            // The side borders cover only the height of the last row, from its top to its bottom.
            if (leftBorderWidth > 0)
            {
                System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.Black, leftBorderWidth);
                g.DrawLine(pen, rf.Left, rows_[rows_.Count - 1].Top, rf.Left, rows_[rows_.Count - 1].Top +
                   rows_[rows_.Count - 1].Height);
                pen.Dispose();
            }
            if (rightBorderWidth > 0)
            {
                System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.Black, rightBorderWidth);
                g.DrawLine(pen, rf.Right, rows_[rows_.Count - 1].Top, rf.Right, rows_[rows_.Count - 1].Top +
                   rows_[rows_.Count - 1].Height);
                pen.Dispose();
            }

            // Cell borders are drawn after the table borders, so they lie on top of them.
            foreach (Cell c in cells_.Values)
            {
                if (c.topBorderWidth > 0)
                {
                    System.Drawing.RectangleF r2 = c.Rectangle;
                    System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.Black, c.topBorderWidth);
                    g.DrawLine(pen, r2.Left, r2.Top, r2.Right, r2.Top);
                    pen.Dispose();
                }
                if (c.bottomBorderWidth > 0)
                {
                    System.Drawing.RectangleF r2 = c.Rectangle;
                    System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.Black, c.bottomBorderWidth);
                    g.DrawLine(pen, r2.Left, r2.Bottom, r2.Right, r2.Bottom);
                    pen.Dispose();
                }
                if (c.rightBorderWidth > 0)
                {
                    System.Drawing.RectangleF r2 = c.Rectangle;
                    System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.Black, c.rightBorderWidth);
                    g.DrawLine(pen, r2.Right, r2.Bottom, r2.Right, r2.Top);
                    pen.Dispose();
                }
                if (c.leftBorderWidth > 0)
                {
                    System.Drawing.RectangleF r2 = c.Rectangle;
                    System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.Black, c.leftBorderWidth);
                    g.DrawLine(pen, r2.Left, r2.Bottom, r2.Left, r2.Top);
                    pen.Dispose();
                }
                if (c.outerBorderWidth > 0)
                {
                    System.Drawing.RectangleF r2 = c.Rectangle;
                    System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.Black, c.outerBorderWidth);
                    g.DrawRectangle(pen, r2.X, r2.Y, r2.Width, r2.Height);
                    pen.Dispose();
                }
            }

            return true;
        }

        #region class Table.Cell
        /// <summary>
        /// Class of the Table Cell
        /// </summary>
        public class Cell
        {
            #region Properties of table cell
            /// <summary>
            /// cells rectangle
            /// </summary>
            public System.Drawing.RectangleF Rectangle
            {
                get
                {
                    // The rectangle runs from the first spanned column and row to the right and
                    // bottom edges of the last. Example: col 1 with ColSpan 2 spans from the left
                    // of column 1 to the right of column 2. A span reaching past the last column
                    // or row throws.
                    float left = parent_.Columns[col_].Left;
                    float width = parent_.Columns[col_ + colSpan_ - 1].Left +
                        parent_.Columns[col_ + this.ColSpan - 1].Width - left;
                    if (RowSpan > 1) { }
                    
                    float top = parent_.Rows[row_].Top;
        
                    float height = parent_.Rows[row_ + rowSpan_- 1].Top +
                        parent_.Rows[row_ + rowSpan_ - 1 ].Height - top;

                    System.Drawing.RectangleF r =
                        new System.Drawing.RectangleF(left, top, width, height);
                    return r;
                }
            }

            /// <summary>
            /// ColsPAN atribute
            /// </summary>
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
            /// <summary>
            /// RowsPAN atribute
            /// </summary>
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
            /// <summary>
            /// Element that takes all cell space
            /// </summary>
            public Element Element
            {
                get
                {
                    return element_;
                }
            }
            #endregion

            #region Private members of Cell
            /// <summary>
            /// width of top cell border
            /// </summary>
            public float topBorderWidth = 0;
            /// <summary>
            /// width of bottom cell border
            /// </summary>
            public float bottomBorderWidth = 0;
            /// <summary>
            /// width of outer border
            /// </summary>
            public float outerBorderWidth = 0;
            /// <summary>
            /// left border width
            /// </summary>
            public float leftBorderWidth = 0;
            /// <summary>
            /// right border width
            /// </summary>
            public float rightBorderWidth = 0;


            /// <summary>
            /// colspan value
            /// </summary>
            private int colSpan_ = 1;
            /// <summary>
            ///rowspan value
            /// </summary>
            private int rowSpan_ = 1;
            /// <summary>
            ///bounding row of cell 
            /// </summary>
           private int row_ = -1;
            /// <summary>
            ///bounding col of cell 
            /// </summary>
            private int col_ = -1;
            /// <summary>
            ///element that will be in a cell
            /// </summary>
            private Element element_ = null;
            /// <summary>
            /// parent table
            /// </summary>
            private Table parent_ = null;
            #endregion

            #region Constructor
            /// <summary>
            /// Constructor of the cell
            /// </summary>
            /// <param name="table">parent table</param>
            /// <param name="col">col of the cell</param>
            /// <param name="row">row of the cell</param>
            /// <param name="el">element in the cell</param>
            public Cell(Table table, int col, int row, Element el)
            {
                // The cell does not register itself; callers add it to the table's dictionary.
                element_ = el;
                row_ = row;
                col_ = col;
                parent_ = table;
            }
            #endregion
        }
        #endregion

        #region class Table.Row
        /// <summary>
        /// Class for the one row of the table
        /// </summary>
        public class Row
        {
            /// <summary>
            /// Sets or gets autoheight
            /// </summary>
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
            /// <summary>
            /// tries to adjust height of the cell
            /// </summary>
            public void AdjustHeightByCell(int col, System.Drawing.Graphics g)
            {
                // Only the cell whose top-left corner is in this row is looked up, so a
                // row-spanning cell adds its whole height to its first row. Types are matched
                // exactly, so subclasses are ignored. The height only grows.
                if (parent_ != null)
                {
                    Table.Cell c = parent_.GetCell(col, this.index_);
                    if (c != null)
                    {
                        Element e = c.Element;
                        if (e != null)
                        {
                            if (e.GetType() == typeof(Text))
                            {
                                // Text is wrapped to the cell width with a layout height of 100
                                // units.
                                float h = (e as Text).LineSize(g,
                                    new System.Drawing.SizeF(c.Rectangle.Width, 100.0f)).Height;
                                if (h > height_)
                                    height_ = h;
                            }
                            else if (e.GetType() == typeof(Checkbox))
                            {
                                float h = (e as Checkbox).GetSize(g);
                                if (h > height_)
                                    height_ = h;
                            }
                            else if (e.GetType() == typeof(Table))
                            {
                                float hs = 0;
                                Table tbl = e as Table;
                                // Relies on the nested table's rows having been sized already,
                                // which AdjustRows does first.
                                foreach (Table.Row r in tbl.Rows)
                                {
                                    hs += r.Height;
                                }
                                if (hs > height_)
                                    height_ = hs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Autoheight set by defaul to true
            /// </summary>
            private bool autoHeight_ = true;
            /// <summary>
            /// parent table
            /// </summary>
            private Table parent_ = null;
            /// <summary>
            /// sizetype
            /// </summary>
            private SizeType sizeType_ = new SizeType();
            /// <summary>
            /// index of the row
            /// </summary>
            private int index_ = -1;
            /// <summary>
            /// height
            /// </summary>
            private float height_ = 0;
            /// <summary>
            /// Constructor of the Row
            /// </summary>
            /// <param name="parent"></param>
            public Row(Table parent)
            {
                parent_ = parent;
                // Index is the list position at creation; Top depends on it matching the row's
                // place in Rows.
                index_ = parent_.rows_.Count;
                parent_.rows_.Add(this);
            }
            /// <summary>
            /// Gets the sizetype
            /// </summary>
            public SizeType SizeType
            {
                get
                {
                    return sizeType_;
                }
            }
            /// <summary>
            /// gets the index of the row
            /// </summary>
            public int Index
            {
                get
                {
                    return index_;
                }
            }
            /// <summary>
            /// gets or sets the height of row
            /// </summary>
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
            /// gets top of the row
            /// </summary>
            public float Top
            {
                get
                {
                    // Top is the table's Top plus the heights of all rows above, recomputed on
                    // every call.
                    float y = 0.0f;
                    for (int i = 0; i < index_ ; i++)
                    {
                        y += parent_.Rows[i].Height;
                    }
                    y += parent_.Top;
                    return y;
                }
            }
        }
        #endregion

        #region class Table.Column
        /// <summary>
        /// class for Column
        /// </summary>
        public class Column
        {
            /// <summary>
            /// parent table
            /// </summary>
            private Table parent_ = null;
            /// <summary>
            /// width of the column
            /// </summary>
            private float width_ = 0;
            /// <summary>
            /// index of the column
            /// </summary>
            private int index_ = -1;
            /// <summary>
            /// constructor of the column
            /// </summary>
            /// <param name="parent"></param>
            public Column(Table parent)
            { 
                parent_ = parent;
                // As with Row, the index is the list position at creation, and Left depends on it.
                index_ = parent_.columns_.Count;
                parent_.columns_.Add(this);
            }
            /// <summary>
            /// adjust all cells
            /// </summary>
            /// <param name="row"></param>
            public void AdjustWidthByCell(int row, System.Drawing.Graphics g)
            {
                // Separator-styled elements never widen the column. Text uses its unwrapped
                // one-line width, and a nested table uses its declared Width.
                if (parent_ != null)
                {
                    Table.Cell c = parent_.GetCell(index_, row);
                    if (c != null)
                    {
                        Element e = c.Element;
                        if (e!= null && e.Style.Separator)
                        {
                        }
                        if (e != null && !e.Style.Separator)
                        {
                            if (e.GetType() == typeof(Text))
                            {
                                float w = (e as Text).OneLineSize(g).Width;
                                if (w > width_) width_ = w;
                            }
                            else if (e.GetType() == typeof(Checkbox))
                            {
                                float w = (e as Checkbox).GetSize(g);
                                if (w > width_)
                                    width_ = w;
                            }
                            else if (e.GetType() == typeof(Table))
                            {
                                float w = (e as Table).Width;
                                if (w > width_)
                                    width_ = w;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// gets or sets the width of column
            /// </summary>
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
            /// gets the index of the column
            /// </summary>
            public int Index
            {
                get
                {
                    return index_;
                }
            }
            /// <summary>
            /// gets left of the column
            /// </summary>
            public float Left
            {
                get
                {
                    // Left is the table's Left plus the widths of all columns to the left,
                    // recomputed on every call.
                    float x = 0.0f;
                    for (int i = 0; i < index_ ; i++)
                    {
                        x += parent_.Columns[i].Width;
                    }
                    x += parent_.Left;
                    return x;
                }
            }
        }
        #endregion

        #region Poles_of_Table
        /// <summary>
        /// Adds new row
        /// </summary>
        public Row AddRow()
        {
            return new Row(this);
        }
        /// <summary>
        /// Adds new column
        /// </summary>
        public Column AddColumn()
        {
            return new Column(this);
        }
        /// <summary>
        /// Outer border width
        /// </summary>
        public float outerBorderWidth = 0;
        /// <summary>
        /// Inner border width
        /// </summary>
        public float innerBorderWidth = 0;
        /// <summary>
        /// width of bottom border
        /// </summary>
        public float bottomBorderWidth = 0;
        /// <summary>
        /// left border width
        /// </summary>
        public float leftBorderWidth = 0;
        /// <summary>
        /// right border width
        /// </summary>
        public float rightBorderWidth = 0;
        /// <summary>
        /// margin of the table
        /// </summary>
        public float margin = 0.05f;
        /// <summary>
        /// Columns
        /// </summary>
        private List<Column> columns_ = new List<Column>();
        /// <summary>
        /// gets columns
        /// </summary>
        public List<Table.Column> Columns
        {
            get
            {
                return columns_;
            }
        }
        /// <summary>
        /// Rows
        /// </summary>
        private List<Row> rows_ = new List<Row>();

        /// <summary>
        /// gets rows
        /// </summary>
        public List<Table.Row> Rows
        {
            get
            {
                return rows_;
            }
        }
        /// <summary>
        /// Cells
        /// </summary>
        private Dictionary<string, Cell> cells_ = new Dictionary<string, Cell>();
        /// <summary>
        /// Adds new text cell
        /// </summary>
        public Text Add(int col, string text, string style)
        {
            // Without a row, the text goes into a new row appended at the end.
            return Add(col, rows_.Count, text, style);
        }
        /// <summary>
        /// adds new row space
        /// </summary>
        /// <param name="height"></param>
        public void AddRowSpace(float height)
        {
            // A blank text in column 0 with a fixed height, which AdjustRows then leaves as is.
            this.Add(0, this.Rows.Count, " ", "");
            this.Rows[this.Rows.Count - 1].Height = height;
        }
        /// <summary>
        /// Adds new text cell to specified position
        /// </summary>
        public Text Add(int col, int row, string text, string style)
        {
            // The grid grows to include the position. A second cell at the same position makes the
            // dictionary throw; the message is shown and the exception rethrown.
            AddRows(row);
            AddColumns(col);
            Text t = new Text(text, style);
            Cell cell = new Cell(this, col, row, t);
            t.Parent = cell;
            try
            {
                cells_.Add(CellKey(col, row), cell);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                throw;
            }
            return t;
        }
        /// <summary>
        /// Width of a table
        /// </summary>
        private float width_ = 0;
        /// <summary>
        /// Sets or gets width of the table
        /// </summary>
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
        /// Adds new Cell with Checkbox
        /// </summary>
        /// <param name="col"></param>
        /// <param name="check"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        public Checkbox Add(int col, bool check, string style)
        {
            return Add(col, rows_.Count, check, style);
        }
        /// <summary>
        /// Adds checkbox at specified position
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <param name="check"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        public Checkbox Add(int col, int row, bool check, string style)
        {
            AddRows(row);
            AddColumns(col);
            Checkbox c = new Checkbox(check, style);
            Cell cell = new Cell(this, col, row, c);
            c.Parent = cell;
            // Unlike text cells, a duplicate position throws here without a message box.
            cells_.Add(CellKey(col, row), cell);
            return c;
        }
        /// <summary>
        /// Adds rows
        /// </summary>
        /// <param name="row"></param>
        private void AddRows(int row)
        {
            while (rows_.Count < row + 1) AddRow();
        }
        /// <summary>
        /// Adds columns
        /// </summary>
        /// <param name="col"></param>
        private void AddColumns(int col)
        {
            while (columns_.Count < col + 1) AddColumn();
        }
        /// <summary>
        /// Adds new table to the cell
        /// </summary>
        public Table AddTable(int col, int colCount, int rowCount)
        {
            return AddTable(col, rows_.Count, colCount, rowCount);
        }
        /// <summary>
        /// Adds new table to the cell 
        /// </summary>
        public Table AddTable(int col, int row, int colCount, int rowCount)
        {
            // The nested table starts with rowCount rows and colCount columns; counts below 1
            // create none.
            AddRows(row);
            AddColumns(col);
            Table t = new Table();
            t.AddRows(rowCount - 1);
            t.AddColumns(colCount - 1);
            Cell cell = new Cell(this, col, row, t);
            t.Parent = cell;
            cells_.Add(CellKey(col, row), cell);
            return t;
        }
        /// <summary>
        /// Adds new object row (obtain one row from array of key/values elements (obj1,obj2,...))
        /// </summary>
        public Table AddObjectRow(int col, int row, object[] data, System.Drawing.Graphics g)
        {
            return AddObjectRow(col, row, data, g, false);
        }
        /// <summary>
        /// Adds new object row with adjust option
        /// </summary>
        public Table AddObjectRow(int col, int row, object[] data, System.Drawing.Graphics g, bool AdjustTextColumns)
        {
            // data holds pairs of value and style, one column per pair. A string becomes a text
            // cell and a bool a checkbox; any other value leaves its column empty. Example:
            // {"Name", "s", true, "s"} gives two columns, text then checkbox.
            Table t = AddTable(col, row, data.Length / 2, 1);
            // The nested table takes the host column's width if set, else the whole table width.
            t.Width = (columns_[col].Width > 0) ? columns_[col].Width : Width;
            int cols = 0;
            for (int i = 0; i < data.Length; i += 2)
            {
                if (data[i].GetType() == typeof(string))
                {
                    Text text = t.Add(cols++, 0, data[i] as string, data[i + 1] as string);
                    float width = text.OneLineSize(g).Height;
                    if (AdjustTextColumns)
                        t.Columns[cols - 1].AdjustWidthByCell(0, g);

                }
                else if (data[i].GetType() == typeof(bool))
                {
                    Checkbox chb = t.Add(cols++, 0, (bool)data[i], data[i + 1] as string);
                    float width = chb.GetSize(g);
                }
                else cols++;
            }
            return t;
        }
        /// <summary>
        /// Generates a secific key for dictionary of cells
        /// </summary>
        private string CellKey(int col, int row)
        {
            // Example: column 2, row 10 gives "2_10"; the underscore keeps (1, 11) and (11, 1)
            // apart.
            return string.Format("{0}_{1}", col, row);
        }
        /// <summary>
        /// Gets cell of a table
        /// </summary>
        public Cell GetCell(int col, int row)
        {
            // Returns null where no cell starts, including positions covered by another cell's
            // span.
            string key = CellKey(col, row);
            return cells_.ContainsKey(key) ? cells_[key] : null;
        }
        #endregion       
    }
}
