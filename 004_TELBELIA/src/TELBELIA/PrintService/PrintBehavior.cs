/*
 * Drives a two-pass print pipeline around one PrintDocument. A preview run calls the PrintPage
 * delegate to render every page into cached bitmaps. A later real run replays those bitmaps,
 * limited to a user-chosen page range and overlaid with signature images. When the real run ends,
 * OnEndPrint cuts the cached pages into one PDF per CreateFileRequest in PdfInfoList, may pass
 * them to a chart handler or upload and register them in the cloud, and then writes them to disk.
 * Public flags such as Print, UploadToCloud, SaveDialog and OpenPdf, usually set through SetType,
 * steer these steps, and the static helpers do the FTP upload and chart registration for callers
 * that already hold PDF data.
 */
using System;
using Utils;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;
using System.IO;
using TELBELIA.Persistence.Facade.Cloud;
using TELBELIA.DomainModel.Cloud;
using UtilsReport;
using TELBELIA.Persistence.Facade.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using Utils.UI;
        
namespace TELBELIA.PrintService {
    /// <summary>
    /// Print Behavior
    /// </summary>
    public class PrintBehavior
    {
        /// <summary>
        /// Created in OnEndPrint after a preview when signatures are pending. It is hidden at the
        /// start of every print run and shown again at the end of a run that is not cut short.
        /// </summary>
        private ReportToolsForm ToolsForm;
        /// <summary>
        /// List of pdf files for save and upload to cloud
        /// </summary>
        public List<CreateFileRequest> PdfInfoList = new List<CreateFileRequest>();
        /// <summary>
        /// Upload pdf to the cloud when print
        /// </summary>
        public bool UploadToCloud = false;
        /// <summary>
        /// Ask for the file name or folder with a dialog
        /// </summary>
        public bool SaveDialog = false;
        /// <summary>
        /// Folder to save pdf files
        /// </summary>
        public string SaveToFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Northwind Documents";
        /// <summary>
        /// Open folder after creating a pdf files
        /// </summary>
        public bool OpenFolder = false;
        /// <summary>
        /// Open a newly created pdf file
        /// </summary>
        public bool OpenPdf = false;
        /// <summary>
        /// Print
        /// </summary>
        public bool Print = true;
        
        
        /// <summary>
        /// Choose printer dialog
        /// </summary>
        public bool ChoosePrinter = false;
        
        /// <summary>
        /// Choose printer pages
        /// </summary>
        public bool AskPage = false;
        
        /// <summary>
        /// Page bounds
        /// </summary>
        protected RectangleF page = new RectangleF();
        
        /// <summary>
        /// Page range
        /// </summary>
        public List<int[]> PageRange = new List<int[]>();

        /// <summary>
        /// Page numbers here are absolute and 1-based across all cached pages. While printing they
        /// are matched against currentPage_, and while building PDFs against pageIndex + i.
        /// </summary>
        public List<PrintSignatureInfo> Signatures = new List<PrintSignatureInfo>();

        /// <summary>
        /// Passed to PdfService.ProducePdfData together with the page images when each PDF is
        /// built.
        /// </summary>
        public int DPI = 72;
        
        /// <summary>
        /// Cache of the bitmaps rendered during preview, where page N is stored at index N-1. The
        /// real print run and PDF building read only this cache, so a preview must have filled it
        /// first.
        /// </summary>
        private List<Image> pageImages_ = new List<Image>();

        /// <summary>
        /// Current print page
        /// </summary>
        protected int currentPage_ = 0;

        /// <summary>
        /// Print document
        /// </summary>
        public PrintDocument Document = new PrintDocument();

        /// <summary>
        /// When set, OnEndPrint does not create the tools form after a preview and gives this
        /// handler the first chance to consume the produced PDFs.
        /// </summary>
        public CloudChartBehavior Chart { get; set; }
        
        /// <summary>
        /// Together with TracePath, switches the Trace log on; both must be set for anything to be
        /// written.
        /// </summary>
        public static bool UseTrace { get; set; }
        
        public static string TracePath { get; set; }
        
        /// <summary>
        /// Registers already-uploaded PDFs with the cloud one file at a time, attaching the
        /// caller's form and definition details to each request. It stops at the first failed
        /// response after showing that response to the user.
        /// </summary>
        public static void AddToChart(
            string formCaption,
            List<CreateFileRequest> PdfInfoList,
            List<PrintSignatureInfo> signatures,
            int? packageId,
            string formCode,
            int? newDefinitionId,
            string newDefinitionCaption)
        {

            var p = new ProgressForm();
            // The progress counter advances once per file, so the range is the number of requests
            // rather than the number of pages.
            p.Range(0, PdfInfoList.Count);
            p.Title(@"Creating documents on the cloud");
            p.Show();

            var index = 0;
            var pageIndex = 0;

            Trace("Send data to cloud database");
            foreach (var pdf in PdfInfoList)
            {
                p.Progress(index++);
                Trace("Prepare pdf signatures, file #"+index);
                // Files own consecutive page slices in list order. For example, with files of 3
                // and 2 pages, the second file takes signatures on pages 4–5, and pageIndex 3 is
                // passed to GetForCloud.
                var list = signatures.Where(x => x.Page >= pageIndex + 1 && x.Page <= pageIndex + pdf.PageCount).ToList();
                pdf.Signatures = list.Select(x => x.GetForCloud(pageIndex)).ToList();
                // Each converted signature's PageNumber is then lowered by one.
                pdf.Signatures.ForEach(d => d.PageNumber--);
                pageIndex += pdf.PageCount;

                Trace("Send Request");

                var company = ClientApplicationService.Current.Company;
                pdf.OverrideUrl = !string.IsNullOrEmpty(company.Domain) 
                    ? string.Format("https://{0}/Remote", company.Domain) 
                    : null;

                pdf.FormCode = formCode;
                pdf.DataFormId = packageId;
                pdf.NewDefinitionId = newDefinitionId;
                pdf.NewDefinitionCaption = newDefinitionCaption;
                pdf.Caption = formCaption;
                
                var response = RemoteFileFacade.Instance.AddToChart(pdf);
                Trace(response.Ok ? "Success" : "Failed");
                if (!response.Ok)
                {
                    p.Abort();
                    MessageBox.Show(response.Response);
                    Trace("Response: "+response.Response);
                    break;
                }
            }

            Trace("End of work with cloud");
        
            p.Stop();

        }

        /// <summary>
        /// Uploads each byte array to /ftpinbox/ under its request's UID. If the FTP connection
        /// cannot be opened, no file is sent and only the progress form is stopped.
        /// </summary>
        public static void SendToFTP(Dictionary<CreateFileRequest, byte[]> pages)
        {
            var p = new ProgressForm();
            p.Show();

            Trace("Connect to FTP");

            var service = new CloudFTPService();

            if (service.Open())
            {
                Trace("FTP Connected");

                p.Range(0, pages.Count);
                p.Title("Sending pdf files to the cloud");

                int i = 0;
                Trace("Upload files: " + pages.Count);
                // The finally block closes the FTP connection even when a Send throws. The
                // exception itself still propagates to the caller.
                try
                {
                    foreach (var item in pages.Keys)
                    {
                        p.Progress(i++);
                        service.Send(pages[item], "/ftpinbox/" + item.UID, item.GZip);
                        Trace("Uploaded #"+i);
                    }
                }
                finally
                {
                    service.Close();
                }
                Trace("FTP Disconnected");
            }
            p.Stop();

        }

        /// <summary>
        /// Set print Behavior
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public PrintBehavior SetType(PrintBehaviorType type)
        {
            // Only the flags named in each case are assigned; SaveDialog, ChoosePrinter and the
            // rest keep their current values. Unknown types change nothing, and the method returns
            // this so calls can be chained.
            switch (type)
            {
                case PrintBehaviorType.CloudPdfSingle:
                    UploadToCloud = true;
                    Print = false;
                    OpenPdf = true;
                    break;
                case PrintBehaviorType.CloudPdfList:
                    UploadToCloud = true;
                    Print = false;
                    OpenFolder = true;
                    break;
                case PrintBehaviorType.LocalPdfSingle:
                    UploadToCloud = false;
                    Print = false;
                    OpenPdf = true;
                    break;
                case PrintBehaviorType.LocalPdfList:
                    UploadToCloud = false;
                    Print = false;
                    OpenFolder = true;
                    break;
                default:
                    break;
            }
            return this;
        }

        /// <summary>
        /// Get value that page in page range
        /// </summary>
        /// <param name="pg">Page number</param>
        /// <returns>True - in range, false - not</returns>
        public bool InRange(int pg)
        {
            // An empty range list means every page is printed.
            if (PageRange.Count == 0)
                return true;
            // A start or end of zero or less is open-ended. For example, {3,5} accepts pages 3–5,
            // {12,-1} accepts page 12 and above, and {7,7} accepts only page 7; a page passes if
            // any one range accepts it.
            foreach (var p in PageRange)
                if ((p[0] <= 0 || p[0] >= 1 && pg >= p[0]) && (p[1] <= 0 || p[1] >= 1 && pg <= p[1]))
                    return true;
            return false;
        }
        
        /// <summary>
        /// Landscape orientation (false - portrait)
        /// </summary>
        public bool Landscape
        {
            get
            {
                // Reads and writes the document's default page settings directly, so the value
                // applies to later print runs.
                return Document.DefaultPageSettings.Landscape;
            }
            set
            {
                Document.DefaultPageSettings.Landscape = value;
            }
        }

        /// <summary>
        /// Duplex
        /// </summary>
        public Duplex Duplex
        {
            get
            {
                return Document.DefaultPageSettings.PrinterSettings.Duplex;
            }
            set
            {
                Document.DefaultPageSettings.PrinterSettings.Duplex = value;
            }
        }


        /// <summary>
        /// Current page (== 0 - document end, == 1 - begin new document)
        /// </summary>
        public int CurrentPage
        {
            get
            {
                // Zero before the first page of a run; it counts up as pages are rendered or
                // replayed.
                return currentPage_;
            }
        }

        /// <summary>
        /// Page Bounds
        /// </summary>
        public RectangleF PageBounds
        {
            get
            {
                return page;
            }
            set
            {
                page = value;
            }
        }


        /// <summary>
        /// Selects signed signatures by currentPage_ and draws each one onto the given graphics.
        /// </summary>
        public void DrawSignatures(int page, Graphics gr)
        {
            foreach (var x in Signatures.Where(x => x.IsSigned && x.Page == currentPage_))
                DrawSignature(x, gr);
        }

        /// <summary>
        /// The signature image is always drawn first, then the time, name and initials stamps in
        /// that order, each only when its flag is set.
        /// </summary>
        private void DrawSignature(PrintSignatureInfo sign, Graphics gr)
        {
            sign.DrawSign(gr);
            if (sign.PrintTimeStamp)
            {
                sign.DrawTimeStamp(gr);
            }
            if (sign.PrintName)
            {
                sign.DrawNameStamp(gr);
            }
            if (sign.PrintInitials)
            {
                sign.DrawInitialsStamp(gr);
            }
        }

        public PrintBehavior() {

            // Margins are in hundredths of an inch, so 50 gives half-inch margins on every side.
            Document.DefaultPageSettings.Margins.Left = 50;
            Document.DefaultPageSettings.Margins.Top = 50;
            Document.DefaultPageSettings.Margins.Right = 50;
            Document.DefaultPageSettings.Margins.Bottom = 50;

            // These handlers carry the whole pipeline: BeginPrint resets state and asks for
            // options, PrintPage renders or replays, and EndPrint builds and distributes the PDFs.
            Document.PrintPage += OnPrintPage;
            Document.BeginPrint += OnBeginPrint;
            Document.EndPrint += OnEndPrint;
            Document.DefaultPageSettings.PrinterSettings.Duplex = Duplex.Simplex;

            var role = "PRINT_TO_KDCDATA";
            // For users holding the role checked here, the default save folder becomes a per-user
            // folder. The user name is taken as the last segment of the profile path.
            if (RemoteUserService.HasRemoteRole(new string[] { role }))
            {
                var username = Path.GetFileNameWithoutExtension(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
                SaveToFolder = @"c:\kdcdata\" + username + @"\Northwind Documents";
            }
        }

        /// <summary>
        /// PreparePages is called once per run, on the first page, with the page graphics and the
        /// margin rectangle in inches.
        /// </summary>
        public delegate void PreparePagesDelegate(Graphics g, RectangleF bounds);
        /// <summary>
        /// PrintPage renders one page during preview and is called with no null check, so it must
        /// be assigned before a preview run.
        /// </summary>
        public delegate void PrintPageDelegate(PrintPageEventArgs e, Graphics g);

        public PreparePagesDelegate PreparePages { get; set; }

        public PrintPageDelegate PrintPage { get; set; }

        /// <summary>
        /// GetPreviewDialog supplies the form passed to ReportToolsForm, or null when the delegate
        /// is unset.
        /// </summary>
        public delegate Form GetPreviewDialogDelegate();

        public GetPreviewDialogDelegate GetPreviewDialog { get; set; }

        /// <summary>
        /// BeforeEndPrint runs at the end of a real print run, before any PDF is produced.
        /// </summary>
        public delegate void BeforeEndDelegate();

        public BeforeEndDelegate BeforeEndPrint { get; set; }

        public void OnBeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            if (ToolsForm != null)
            {
                ToolsForm.Hide();
            }
            
            // Resetting the counter marks a new run; OnPrintPage uses currentPage_ == 0 to clear
            // the cache and call PreparePages.
            currentPage_ = 0;
            // The printer and page-range dialogs appear only for real printing, never for preview.
            if(!Document.PrintController.IsPreview)
            {
                if(ChoosePrinter)
                {
                    // The current printer is listed first, followed by every other installed
                    // printer. Closing the dialog without OK cancels the whole print run.
                    var pp = new List<string>() { Document.PrinterSettings.PrinterName };
                    foreach (string p in PrinterSettings.InstalledPrinters)
                        if (Document.PrinterSettings.PrinterName == p)
                            continue;
                        else
                            pp.Add(p);

                    var f = new Dialog.AskItem(pp.ToArray());
                    if (f.ShowDialog() == DialogResult.OK)
                        Document.PrinterSettings.PrinterName = f.Value as string;
                    else
                        e.Cancel = true;

                }
                if (AskPage)
                {
                    var f = new Dialog.AskText();
                    f.Text = "Choose Page to print (for ex. 1,3-5,12-) or left the field blank";
                    // Pre-fills the box from the current ranges. For example, {3,5} becomes "3 -
                    // 5", {12,-1} becomes "12 - " and {7,7} becomes "7", so the text parses back
                    // to the same ranges.
                    if (PageRange.Count > 0)
                    {
                        string s = "";
                        foreach (var pp in PageRange)
                        {
                            if (s.Length > 0)
                                s += ", ";
                            if (pp[0] == pp[1])
                                s += ((pp[0]).ToString());
                            else
                                s += (((pp[0] <= 0) ? "" : pp[0].ToString()) + " - " + ((pp[1] <= 0) ? "" : pp[1].ToString()));
                        }
                        f.Value = s;
                    }

                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        // Ranges are cleared before parsing, so leaving the field blank and
                        // pressing OK prints every page.
                        PageRange.Clear();
                        if (f.Value.Length > 0)
                        {
                            // Entries may be separated by commas or semicolons, and each entry is
                            // split on '-' into a start and an end.
                            string[] pp = f.Value.Trim().Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string p in pp)
                            {
                                string[] ppp = p.Trim().Split('-');
                                if (ppp.Length > 0)
                                {
                                    // -1 marks an open side. TryParse is skipped for an empty
                                    // side, so "-5" yields {-1,5} and "12-" yields {12,-1}.
                                    int start = -1, end = -1;
                                    if (ppp[0].Trim().Length > 0 && !int.TryParse(ppp[0], out start)
                                        || ppp.Length > 1 && ppp[1].Trim().Length > 0 && !int.TryParse(ppp[1], out end))
                                    {
                                        // On the first bad entry the run is cancelled. Ranges
                                        // already parsed stay in PageRange.
                                        MessageBox.Show("Wrong page range: " + p);
                                        e.Cancel = true;
                                        break;
                                    }
                                    // A single number such as "7" becomes {7,7}.
                                    int[] pi = { start, start };
                                    if (ppp.Length > 1)
                                        pi[1] = end;
                                    PageRange.Add(pi);
                                }
                            }
                        }

                    }
                    else
                        e.Cancel = true;

                }
            }
        }

        public void OnPrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Returns at once when the event arrives already cancelled.
            if (e.Cancel)
                return;
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Inch;
            // MarginBounds are in hundredths of an inch, and dividing by 100 matches the inch page
            // unit. On a Letter page, 850×1100, with the default margins this gives (0.5, 0.5,
            // 7.5, 10).
            page = new RectangleF( e.MarginBounds.Left / 100F, e.MarginBounds.Top / 100F, e.MarginBounds.Width / 100F, e.MarginBounds.Height / 100F);

            // A new preview run disposes and drops the bitmaps from the previous preview before
            // rendering again.
            if(currentPage_ == 0 && Document.PrintController.IsPreview)
            {
                pageImages_.ForEach(x => x.Dispose());
                pageImages_.Clear();
            }
            if (currentPage_ == 0 && PreparePages != null)
            {
                PreparePages(g, page);
            }

            currentPage_++;

            if (Document.PrintController.IsPreview)
            {
                // PageBounds are in hundredths of an inch, so with a 100 DPI resolution the bitmap
                // has the physical page size, for example 850×1100 pixels for Letter.
                Bitmap bitmap = new Bitmap(e.PageBounds.Width, e.PageBounds.Height, e.Graphics);
                bitmap.SetResolution(100F, 100F);
                
                Graphics pgx = Graphics.FromImage(bitmap);
                pgx.PageUnit = GraphicsUnit.Inch;
                
                pgx.Clear(Color.White);

                // Callers draw into the bitmap rather than onto the preview surface, so the cached
                // image holds exactly what the preview shows.
                PrintPage(e, pgx);

                pgx.Save();
                pgx.Dispose();

                pageImages_.Add(bitmap);

                g = e.Graphics;

                // The cached bitmap is then copied onto the preview page.
                g.DrawImage(bitmap, new Point(0,0));
            
                g.Save();
            }
            else
            {
                Graphics pgx = e.Graphics;
                // During real printing, pages outside PageRange are skipped, and the next in-range
                // cached page is drawn with its signatures. If the cache is empty, nothing is
                // drawn.
                for (; currentPage_ <= pageImages_.Count; )
                {
                    if(!InRange(currentPage_))
                    {
                        currentPage_++;
                    }
                    else
                    {
                        var f = pageImages_[currentPage_ - 1];
                        pgx.DrawImage(f, new Point(0, 0));

                        DrawSignatures(currentPage_, pgx);

                        pgx.Save();
                        break;
                    }
                }
                // Continues while any later cached page is in range. For example, with 5 cached
                // pages and range 2–3, page 2 reports more pages and page 3 reports none.
                e.HasMorePages = Enumerable.Range(1, pageImages_.Count).Any(x => x > currentPage_ && InRange(x));
            }

        }
        
        /// <summary>
        /// Appends a timestamped line when tracing is on. Any write error is swallowed so that
        /// tracing never interrupts printing.
        /// </summary>
        public static void Trace(string text)
        {
            if (UseTrace && !string.IsNullOrEmpty(TracePath))
            {
                try
                {
                    File.AppendAllText(TracePath, $"{DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")}: {text}\r\n");
                }
                catch (Exception)
                {

                }
            }
        }

        public static string[] UseInChartPrinting = new string[] { };

        public void OnEndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            Trace(Document.PrintController.IsPreview ? "PREVIEW" : "PRINT");

            // The tools form for pending signatures appears only after a preview, for a user who
            // has a signature, when signatures exist and no chart handler is set.
            if (Document.PrintController.IsPreview
                && RemoteUserFacade.CurrentUserSignature != null 
                && Signatures.Any() 
                && Chart == null)
            {
                ToolsForm = new ReportToolsForm(GetPreviewDialog == null ? null : GetPreviewDialog(), this);
                ToolsForm.Show();
            }

            if (!Document.PrintController.IsPreview)
            {
                // With Print off, the event is cancelled and logged, but the PDF steps below still
                // run on the cached pages.
                if (!Print)
                {
                    e.Cancel = true;
                    Trace("Real printer not used");
                    
                }

                if (BeforeEndPrint != null)
                {
                    Trace("Custom action before print");
                    BeforeEndPrint();
                }
                
                // pages maps each request to its PDF bytes, and PdfInfoListName maps each request
                // to its target file name, later its full path.
                Dictionary<CreateFileRequest, byte[]> pages = new Dictionary<CreateFileRequest, byte[]>();
                Dictionary<CreateFileRequest, string> PdfInfoListName = new Dictionary<CreateFileRequest, string>();

                if (PdfInfoList.Any())
                {
                    Trace("Have pages for print: " + pageImages_.Count);

                    var cur = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;

                    var p = new ProgressForm();
                    p.Range(0, pageImages_.Count);
                    p.Title("Produce pdf file(s)");
                    p.Show();

                    int pageIndex = 0;

                    // A single request always takes every cached page. With several requests,
                    // their PageCount values choose how the pages are split.
                    if (PdfInfoList.Count == 1)
                        PdfInfoList[0].PageCount = pageImages_.Count;

                    foreach (var pdf in PdfInfoList)
                    {
                        Trace("Pdf file preparing - " + pdf.PageCount + " pages");
                        p.Progress(pageIndex);

                        List<Image> images = new List<Image>();

                        // Pages are taken in order: request k covers the pages after those of
                        // earlier requests, at absolute numbers pageIndex + 1 to pageIndex +
                        // PageCount.
                        for (int i = 1; i <= pdf.PageCount; i++)
                        {
                            Trace("Page #" + i);

                            var image = pageImages_[pageIndex + i - 1];
                            // Only signatures that carry an image and sit on this absolute page
                            // are drawn into the PDF, whether or not they are marked signed.
                            var signs = Signatures.Where(x => x.Signature != null && x.Page == pageIndex + i).ToList();

                            if (signs.Any())
                            {
                                Trace("Draw signatures");
                                // Signatures are drawn on a clone so the cached page stays
                                // unsigned for later runs.
                                var im = image.Clone() as Image;
                                var gr = Graphics.FromImage(im);
                                foreach (var sign in signs)
                                    DrawSignature(sign, gr);
                                gr.Save();
                                gr.Dispose();
                                images.Add(im);
                                Trace("Done with signatures");
                            }
                            else
                            {
                                images.Add(image);
                            }
                            
                        }
                        Trace("Produce Pdf - Start");

                        try {
                            // Result bytes are stored per request and reused by the FTP upload and
                            // the disk save.
                            pages[pdf] = (PdfService.ProducePdfData(images, DPI));

                            // This is for attached pdf - we need size information
                            // only in case, when pdf goes to the cloud
                            pdf.Pages = images.Select(x => x.Size).ToList();
                        }
                        catch (Exception ex)
                        {
                            // On failure the run is cancelled and the user is told. The cursor is
                            // restored, and the method returns before any upload, save or
                            // re-showing of the tools form.
                            Trace("Error:" + ex.Message);
                            e.Cancel = true;
                            MessageBox.Show("Unexpected error while print into pdf file.\nPlease, try to print again.\nError:" + ex.Message);
                            p.Stop();
                            Cursor.Current = cur;
                            return;
                        }
                        // Disposes only the signed clones; the cached pages stay in pageImages_.
                        images.Where(x => !pageImages_.Contains(x)).ToList().ForEach(x => x.Dispose());
                        pageIndex += pdf.PageCount;
                        Trace("Produce Pdf - End");
                    }

                    p.Stop();

                    // A handler that returns true takes over, and the upload, disk save and
                    // tools-form step below are skipped.
                    if (Chart != null)
                    {
                        if (Chart.Handle(pages, PdfInfoList, Signatures))
                            return;
                    }

                    // Uploading sends each PDF by FTP and then creates a cloud file record for it.
                    // The records are skipped when the connection cannot be opened.
                    if (UploadToCloud)
                    {
                        p = new ProgressForm();
                        p.Show();

                        Trace("Connect to FTP");

                        var service = new CloudFTPService();
                        
                        if (service.Open())
                        {
                            Trace("FTP Connected");

                            p.Range(0, PdfInfoList.Count);
                            p.Title("Sending pdf files to the cloud");

                            int i = 0;
                            Trace("Upload files: " + PdfInfoList.Count);

                            try
                            {
                                foreach (var pdf in PdfInfoList)
                                {
                                    p.Progress(i++);
                                    service.Send(pages[pdf], "/ftpinbox/" + pdf.UID, pdf.GZip);
                                    Trace("Uploaded #" + i);
                                }
                            }
                            finally
                            {
                                service.Close();
                            }
                            Trace("FTP Disconnected");

                            p.Range(0, PdfInfoList.Count);
                            p.Title("Creating documents on the cloud");

                            i = 0;
                            pageIndex = 0;

                            Trace("Send data to cloud database");

                            foreach (var pdf in PdfInfoList)
                            {
                                p.Progress(i++);
                                Trace("Prepare pdf signatures, file #" + i);
                                // Signature slices use the same page accounting as AddToChart, but
                                // each request goes to CreateFile instead.
                                var list = Signatures.Where(x => x.Page >= pageIndex + 1 && x.Page <= pageIndex + pdf.PageCount).ToList();
                                pdf.Signatures = list.Select(x => x.GetForCloud(pageIndex)).ToList();
                                pdf.Signatures.ForEach(d => d.PageNumber--);
                                pageIndex += pdf.PageCount;

                                Trace("Send Request");

                                var company = ClientApplicationService.Current.Company;
                                pdf.OverrideUrl = !string.IsNullOrEmpty(company.Domain) 
                                    ? string.Format("https://{0}/Remote", company.Domain) 
                                    : null;

                                var response = RemoteFileFacade.Instance.CreateFile(pdf);
                                Trace(response.Ok ? "Success" : "Failed");
                                // The first failed response aborts the progress form, is shown to
                                // the user and ends the loop; later files get no record.
                                if (!response.Ok)
                                {
                                    p.Abort();
                                    MessageBox.Show(response.Response);
                                    Trace("Response: "+response.Response);
                                    break;
                                }
                            }
                        }

                        Trace("End of work with cloud");
                        p.Stop();

                    }
                    Trace("Prepare pdf for save on the disk");
                    Cursor.Current = cur;
                    foreach (var data in PdfInfoList)
                    {
                        // The file name comes from Title, with characters that are invalid in file
                        // names replaced by spaces. A missing title gives a new GUID, and slashes
                        // become dashes before the extension is added.
                        string name = data.Title;
                        if (!string.IsNullOrEmpty(name))
                        {
                            Path.GetInvalidFileNameChars().ToList().ForEach(x => name = name.Replace(x, ' '));
                        }
                        else
                        {
                            name = Guid.NewGuid().ToString();
                        }
                        name = name.Replace("\\", "-").Replace("/", "-");
                        name = name + "." + data.Ext;
                        PdfInfoListName[data] = name;
                    }

                    bool isCanceled = false;
                    // One file is named through a save dialog, and several files through a folder
                    // dialog. Cancelling either one skips the disk save.
                    if (SaveDialog)
                    {
                        if (PdfInfoList.Count == 1)
                        {
                            var f = PdfInfoList.First();
                            var sd = new SaveFileDialog();
                            sd.Filter = "PDF files | *.pdf";
                            sd.FileName = PdfInfoListName[f];
                            isCanceled = sd.ShowDialog() != DialogResult.OK;
                            if (!isCanceled)
                                PdfInfoListName[f] = sd.FileName;
                        }
                        else
                        {
                            var sd = new FolderBrowserDialog();
                            // The default folder is created first so the browser can open in it.
                            if (!string.IsNullOrEmpty(SaveToFolder))
                            {
                                Directory.CreateDirectory(SaveToFolder);
                                sd.SelectedPath = SaveToFolder;
                            }
                            isCanceled = sd.ShowDialog() != DialogResult.OK;
                            if (!isCanceled)
                            {
                                foreach (var data in PdfInfoList)
                                    PdfInfoListName[data] = Path.Combine(sd.SelectedPath, PdfInfoListName[data]);
                            }
                        }
                    }
                    else
                    {
                        // Without a dialog, files go to SaveToFolder; an empty folder setting
                        // skips saving entirely.
                        isCanceled = string.IsNullOrEmpty(SaveToFolder);
                        if (!isCanceled)
                        {
                            Trace("Prepare folder: " + SaveToFolder);
                            Directory.CreateDirectory(SaveToFolder);
                            foreach (var data in PdfInfoList)
                                PdfInfoListName[data] = Path.Combine(SaveToFolder, PdfInfoListName[data]);
                            Trace("Folder created: " + SaveToFolder);
                        }
                    }
                    if (!isCanceled)
                    {
                        Trace("Save files: " + PdfInfoList.Count);
                        foreach (var file in PdfInfoList)
                        {
                            Trace("Save file '" + PdfInfoListName[file] + "'");
                            // An existing file is not overwritten. A space and a MMddyyyyHHmmss
                            // stamp are inserted before the extension, so Report.pdf becomes
                            // "Report <stamp>.pdf".
                            if (File.Exists(PdfInfoListName[file]))
                                PdfInfoListName[file] = Path.Combine(Path.GetDirectoryName(PdfInfoListName[file]), Path.GetFileName(PdfInfoListName[file]).Replace("." + file.Ext, DateTime.Now.ToString(" MMddyyyyHHmmss") + "." + file.Ext));
                            File.WriteAllBytes(PdfInfoListName[file], pages[file]);
                            Trace("Saved '" + PdfInfoListName[file] + "'");
                        }

                        // Opens the folder of the first saved file.
                        if (OpenFolder)
                            System.Diagnostics.Process.Start(Path.GetDirectoryName(PdfInfoListName.First().Value));

                        // A PDF is opened only when exactly one file was produced.
                        if (OpenPdf && PdfInfoList.Count == 1)
                        {
                            Trace("Open Pdf");
                            System.Diagnostics.Process.Start(PdfInfoListName.First().Value);
                        }
                    }

                }
            }
            // Re-shows the tools form hidden in OnBeginPrint, or the one just created after a
            // preview.
            if (ToolsForm != null)
            {
                ToolsForm.Show();
            }
        }

    }

    /// <summary>
    /// Class that contains PrintBehavior
    /// </summary>
    public abstract class PrintBehaviorHolder
    {
        /// <summary>
        /// Behavior
        /// </summary>
        public PrintBehavior Behavior = new PrintBehavior();
        /// <summary>
        /// Landscape orientation (false - portrait)
        /// </summary>
        public bool Landscape
        {
            get
            {
                // Forwards to the same page settings that PrintBehavior.Landscape uses, so both
                // views always agree.
                return Behavior.Document.DefaultPageSettings.Landscape;
            }
            set
            {
                Behavior.Document.DefaultPageSettings.Landscape = value;
            }
        }

        /// <summary>
        /// Duplex
        /// </summary>
        public Duplex Duplex
        {
            get
            {
                // Reads and writes the duplex mode on the wrapped behavior's document.
                return Behavior.Document.DefaultPageSettings.PrinterSettings.Duplex;
            }
            set
            {
                Behavior.Document.DefaultPageSettings.PrinterSettings.Duplex = value;
            }
        }
        /// <summary>
        /// Current page (== 0 - document end, == 1 - begin new document)
        /// </summary>
        public int CurrentPage { 
            get
            {
                // Reports the wrapped behavior's running page counter, which is read-only here.
                return Behavior.CurrentPage;
            }
        }
        /// <summary>
        /// Page Bounds
        /// </summary>
        public RectangleF PageBounds
        {
            get
            {
                // Gets and sets the margin rectangle in inches that OnPrintPage recomputes on each
                // page.
                return Behavior.PageBounds;
            }
            set
            {
                Behavior.PageBounds = value;
            }
        }
    }
}
