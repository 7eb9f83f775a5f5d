/*
 * Base for a printable document: a subclass fills pages in Create, which Preview and DirectPrint
 * run once on first use before handing the document to a new PrintEngine with the current
 * Landscape and Duplex settings. PreparePrintPages turns each page into a prepared page once and
 * caches the list until ClearPrintPages drops it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace TELBELIA.Report.PrintService.Bread
{
	public abstract class Document
	{
		public List<int[]> PageRange = new List<int[]>();

		public bool AskPage = false;
		public bool Landscape = false;
		public Duplex Duplex = Duplex.Default;
		public bool ChoosePrinter = false;
		private bool created_ = false;
		private PrintEngine eng_ = null;
        private List<TELBELIA.Report.PrintService.Bread.PreparedPrint.Page> printPages_ = null;
		private List<Page> splitPages_ = null;
        public abstract string Name
        {
            get;
        }

		/// <summary>
		/// Each range is a pair {from, to} where a bound of 0 or less is open, so {3,0} matches
		/// pages 3 and up; an empty list matches every page.
		/// </summary>
		public bool InRange(int pg)
		{
			if (PageRange.Count == 0) return true;
			foreach (int[] range in this.PageRange)
			{
                if (((range[0] <= 0 || (range[0] >= 1 && pg >= range[0])) &&
                (range[1] <= 0 || (range[1] >= 1 && pg <= range[1]))))
                    return true;
			}
			return false;
		}


		private List<Page> pages_ = new List<Page>();

		public virtual void Preview()
		{
			if (! created_)
			{
				this.Create();
				created_ = true;
			}
			eng_ = new PrintEngine(this);
			eng_.Landscape = Landscape;
			eng_.Duplex = Duplex;
			eng_.Preview();
		}
		public void DirectPrint()
		{
			if (!created_)
			{
				this.Create();
				created_ = true;
			}
			eng_ = new PrintEngine(this);
			eng_.Landscape = Landscape;
			eng_.Duplex = Duplex;
			eng_.DirectPrint();
		}
		
		public virtual void Create()
		{ }

		public List<Page> Pages
		{
			get
			{
				return pages_;
			}
		}

		public Page AddPage()
		{
			Page p = new Page();
			pages_.Add(p);
			return p;
		}

        public void ClearPrintPages()
        {
            printPages_ = null;
            splitPages_ = null;
        }

		public List<PreparedPrint.Page> PrintPages
		{
			get
			{
				// Before preparation this returns a fresh empty list that is not stored.
				return printPages_ != null ? printPages_ : new List<PreparedPrint.Page>();
			}
		}

		public void PreparePrintPages(Graphics gr, RectangleF bounds)
		{
			if (printPages_ == null)
			{
				printPages_ = new List<PreparedPrint.Page>();
				int n = 0;
				foreach (Page p in pages_)
				{
					n++;
					// Every page gets the shared bounds, but a positive DefaultBounds X or Y
					// overrides that coordinate.
					p.Bounds = bounds;
					if (p.DefaultBounds.Y > 0)
						p.Bounds.Y = p.DefaultBounds.Y;
					if (p.DefaultBounds.X > 0)
						p.Bounds.X = p.DefaultBounds.X;
					PreparedPrint.Page pp = p.PrintPage(gr);
					printPages_.Add(pp);
				}
			}
		}
	}
}
