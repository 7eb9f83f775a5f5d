/*
 * Builds report layouts for the first engine. GetSize measures a styled string on the print page.
 * AddStandardHeader stacks a company's name, an address line and a phone/fax line in one column
 * inside one new row. RowElement lays its children out left to right, makes the row as tall as its
 * tallest child, and can draw divider lines and an outer border. RowElement's Print and HintSize
 * add up widths the same way, so a printed row matches its hinted size whenever the children
 * report the same sizes in both passes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using TELBELIA.Common;

namespace EVNENIA.Report.Tool1
{
    public class EVNENIAReportTool1 : EVNENIAReportEngine
    {
        public EVNENIAReportTool1(string name = "") : base(name)
        { }

        /// <summary>
        /// Measures the text as one unwrapped line in the font that the style string resolves to,
        /// using a default StringFormat placed at the origin.
        /// </summary>
        public static SizeF GetSize(PrintPageEventArgs e, string text, string style)
        {
            LineString element = new LineString(text, style);
            using (StringFormat format = new StringFormat())
                return  e.Graphics.MeasureString(element.Text, element.Font, new PointF(), format);
        }

        protected const string SHStyle_Title = "fontFamily:Arial;fontSize:18;fontStyle:bold";
        protected const string SHStyle_Address = "fontFamily:Arial;fontSize:14;fontStyle:bold";

        /// <summary>
        /// Adds one row that holds one column, so the three lines stack vertically in that column;
        /// the address line reads "Address City, State Zip".
        /// </summary>
        public void AddStandardHeader(BaseElement main, ServiceCompany company)
        {
            RowElement rw = new RowElement();
            ColumnElement cl = new ColumnElement();
            main.Add(rw);
            rw.Add(cl);
            cl.Add(company.Name, EVNENIAReportTool1.SHStyle_Title);
            cl.Add(string.Format("{0} {1}, {2} {3}", company.Address, company.City, company.State, company.Zip), EVNENIAReportTool1.SHStyle_Address);
            cl.Add(string.Format("Phone: {0}, Fax: {1}", company.Phone, company.Fax), EVNENIAReportTool1.SHStyle_Address);

        }
    }

    public class RowElement : BaseElement
    {
        /// <summary>
        /// Horizontal gap added after every child, including the last; each divider is drawn in the
        /// middle of a gap.
        /// </summary>
        public float space = 0.1F;
        public override void Print(Graphics  g, RectangleF rec, ref RectangleF real)
        {
            SizeF hinted = HintMaxSize(rec.Size);
            float h = 0, mH = 0, sumH = 0;
            float bw;

            List<float> dividers = new List<float>();
            // Each child is offered the space to the right of the children already printed. With
            // space 0.1 and children 2 and 3 wide, h becomes 2.1 and then 5.2, with dividers at
            // 2.05 and 5.15.
            foreach (BaseElement ch in children_)
            {
                RectangleF chRect = new RectangleF();
                ch.Print(g, new RectangleF(h + rec.X, sumH + rec.Y, rec.Width - h, rec.Height - sumH), ref chRect);
                h += chRect.Width + space;
                dividers.Add(h - space / 2);
                if (chRect.Height > mH)
                    mH = chRect.Height;
            }
            // minSize can only widen or heighten the row; it never makes the row smaller than its
            // children.
            if (minSize.Width > h)
                h = minSize.Width;
            if (minSize.Height > mH)
                mH = minSize.Height;

            real = new RectangleF(rec.Location, new SizeF(h, mH));

            bw = MiddleBorderWidth;
            if (bw > 0)
            {
                float x = real.Left;
                Pen pen = new Pen(DrawBrush, bw);
                // The last divider entry follows the final child, so the loop skips it and lines
                // appear only between children; entries are offsets added to real.Left.
                for (int i = 0; i < dividers.Count - 1; i++)
                {
                    float d = dividers[i];
                    g.DrawLine(pen, new PointF(x + d, real.Top), new PointF(x + d, real.Bottom));
                }
                pen.Dispose();
            }
            bw = OuterBorderWidth;
            if (bw > 0)
            {
                Pen pen = new Pen(DrawBrush, bw);
                g.DrawRectangle(pen, real.X, real.Y, real.Width, real.Height);
                pen.Dispose();
            }

        }
        /// <summary>
        /// Uses the same sum as Print without drawing, offering each child the hinted maximum width
        /// minus what earlier children used.
        /// </summary>
        public override SizeF HintSize(Graphics g, SizeF area)
        {
            SizeF hinted = HintMaxSize(area);
            float h = 0, mH = 0;
            foreach (BaseElement ch in children_)
            {
                SizeF chSize = ch.HintSize(g, new SizeF(hinted.Width - h, hinted.Height));
                h += chSize.Width + space;
                if (chSize.Height > mH)
                    mH = chSize.Height;
            }
            if (minSize.Width > h)
                h = minSize.Width;
            if (minSize.Height > mH)
                mH = minSize.Height;
            return new SizeF(h, mH);
        }
    }
}
