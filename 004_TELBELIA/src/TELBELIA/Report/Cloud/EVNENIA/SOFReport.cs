/*
 * Builds a printable transport order form with one page per shift of each SOFModel, on top of the
 * Document base class. The constructor chooses a local single-PDF or per-model PDF behavior and
 * asks for a save dialog. Create clears the pages, walks every model and shift, fills each page
 * through the static PrintShift, and records the PDF file requests. PrintShift builds the page
 * section by section, each section being a heading plus a table nested in the page's root table,
 * all styled with the shared static styles st1, st and sd.
 */
using Common.Report.Tool3;
using TELBELIA.DomainModel.Cloud.EVNENIA;
using TELBELIA.Persistence.Facade.Cloud.Common;
using TELBELIA.PrintService;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace TELBELIA.Report.Cloud.EVNENIA
{
    public class SOFReport : Document
    {
        public override string Name => "SOF Report";
        /// <summary>
        /// Models to print; each contributes one page per entry in its Shifts, so a model with no
        /// shifts adds neither a page nor a file request.
        /// </summary>
        private List<SOFModel> list_;
        /// <summary>
        /// True merges every page into one PDF; false gives one PDF per model.
        /// </summary>
        private bool single_;

        private Pen pen = new Pen(Brushes.Black, 0.01f);
        public SOFReport(List<SOFModel> sofList, bool singlePdf)
        {
            list_ = sofList;
            single_ = singlePdf;
            // Always a local PDF behavior; single versus list follows singlePdf, the same flag
            // kept in single_.
            Behavior.SetType(singlePdf ? PrintBehaviorType.LocalPdfSingle : PrintBehaviorType.LocalPdfList);
            Behavior.SaveDialog = true;
        }

        public override void Create()
        {
            // Clearing first lets Create run again without duplicating pages.
            Pages.Clear();
            foreach (var sof in list_)
            {
                foreach (var shift in sof.Shifts)
                {
                    Page p = AddPage();
                    PrintShift(p, sof, shift);
                    // In single mode only the first page overall adds a request, with PageCount 0
                    // and no client name in the title. In list mode the first shift of each model
                    // adds one whose PageCount is that model's shift count. E.g. models with 3 and
                    // 2 shifts give one request in single mode, or two requests of 3 and 2 pages
                    // in list mode. Trim drops the trailing space left in the title when the name
                    // part is empty.
                    if (single_ ? !Behavior.PdfInfoList.Any() : shift == sof.Shifts[0])
                        Behavior.PdfInfoList.Add(new CreateFileRequest
                        {
                            FormCode = "SOFReport",
                            Title = $"SOF Report {DateTime.Now.ToString("MM-dd-yyyy")} {(single_ ? "" : sof.ClientName)}".Trim(),
                            PageCount = single_ ? 0 : sof.Shifts.Count
                        });
                }
            }
        }

        /// <summary>
        /// The style strings are semicolon-separated key:value pairs passed to Style: st1 is the
        /// bold centred heading, st the small label text, sd the bold italic data text.
        /// </summary>
        static string styleTitle = "fontSize:12;fontStyle:bold;align:center", style = "fontSize:9";
        static string styleData = "fontSize:10;fontStyle:bold,italic";
        static Style st1 = new Style(styleTitle), st = new Style(style), sd = new Style(styleData);

        /// <summary>
        /// Every value comes from sof except the Treatment Information dates, times and weekdays,
        /// which come from shift, so the pages of one model differ only in that section.
        /// </summary>
        static void PrintShift(Page page, SOFModel sof, SOFShiftModel shift)
        {
            Table table = page.Table;
            //  Внимание.  Для увеличения вертикального отступа заголовка от верха листа неиспользую в стиле параметр MarginTop, потому что заголовков может быть много, например  в шапке + Medicaid Waiver Information + Treatment Information
            table.Location = new PointF(table.Location.X, -0.5f);// С этой целью уменьшаю верхнее поле таблицы 

            // Skipped when empty so that a bare pair of quotes is never printed.
            if (!string.IsNullOrEmpty(sof.TransportProvider)) table.Append(("\"" + sof.TransportProvider + "\""), st1.Right.Resize(-2)); // This is in the upper right.  It shows the Transport Provider group to which the patient is assigned.
            table.Append(0, "Southeastrans  Standing  Order  Form", st1);
            table.Append(0, "This form MUST be completed IN FULL and returned to Southeastrans within 5 business days of the first transport. Please FAX this form\nto Southeastrans, Inc. Standing Order Representative ________________________ at (678) 510-1344 or (678) 510-1345.", st.Resize(-1));
            var t = table.AppendTable();
            t.WidthPolicy = Item.SizePolicy.ExtendByParent;
            t.Append("Submitted By", st1.Left, 2, "Date:", st1.Right, sof.DateSigned.ToString("MM/dd/yyyy"), sd);
            t.Append("Name of Healthcare Worker\nCompleting Form", st, sof.ManagerName, sd, "Phone and Fax\nNumber", st.Right, sof.ManagerPhone + "\n" + sof.ManagerFax, sd);
            t.Append("Healthcare Worker's E-Mail", st, sof.Email, sd, "Healthcare Title", st.Right, "Manager", sd);
            t.CellStyle.outerBorderWidth_ = 0.01f;
            // Row 0 holds the Submitted By heading, so starting at 1 boxes only the rows below it.
            for (int i = 1; i < t.Rows.Count; i++)
            {
                t.SetBorder(i, RectangleStyle.Border.All, 0.01f);
            }
            table.Append("Attestation of Need for Transportation", st1.Left);
            t = table.AppendTable();
            t.WidthPolicy = Item.SizePolicy.ExtendByParent;
            t.Append("I do hereby that i have no other means of transportation available within my household to attend the facility/program\nidentified on this form. I understand that falsification or misrepresentation of any information may result in denial of\nMedicaid Non-Emergency Transportation Services or termination of current transportation services.", st.Resize(-1));
            t.Append("Medicaid Member or Legal Representative Signature (required):\n ");
            t.SetBorder(RectangleStyle.Border.All, 0);
            table.Append("Member's Information", st1.Left);
            var phone = sof.ClientPhone1 + ",\n" + sof.ClientPhone2; // doubtful
            // Strips the separator when either phone is missing, e.g. "" and "555-1234" give
            // ",\n555-1234", which becomes "555-1234". A newline that survives means two numbers,
            // and the font is shrunk by one wherever phone is printed.
            phone = phone.Trim(' ', ',', '\n');
            t = table.AppendTable();
            t.DefaultColumnSizePolicy = Table.Column.SizePolicy.Autosize;
            t.Add(0, 0, "Member's Name", st, sof.ClientName, sd, 2, "Telephone number", st, 2, phone, sd.Resize(phone.Contains('\n') ? -1 : 0), 4);
            t.Add(0, 1, "Street Address", st, sof.ClientAddress, sd, 2, "Apartment Number/\nApartment Name", st, 2, sof.ClientRoom, sd, 4);
            t.Add(0, 2, "City", st, sof.ClientCity, sd, sof.ClientState, sd, "Zip Code", st, 2, sof.ClientZip, sd, 4);
            t.Add(0, 3, "Medicaid Number", st, sof.ClientMedicaid, sd, "Date of Birth", st.Right, sof.ClientBirthday, st.Center, "Male", st.Right, sof.ClientSex == "M", st.Size(6) + "valign:center", "Female", st.Right, sof.ClientSex == "F", st.Size(6) + "valign:center");
            t.SetColumnWidth(1, Table.Column.SizePolicy.Fixed, 3);
            string phone2 = sof.EmergencyPhoneH + "; " + sof.EmergencyPhoneC; // doubtful
            // Same trimming with "; ", e.g. home "555-1" and empty cell give "555-1; ", which
            // becomes "555-1".
            phone2 = phone2.Trim(';', ' ');
            t.Add(0, 4, "Emergency Contact\nName", st, sof.EmergencyName, "Emergency Contact\nPhone Number", st.Right, 2, phone2, sd, 5);
            // Three boolean cells where at most one is true, the one matching sof.Type; any other
            // type leaves all three false.
            t.Add(0, 5, sof.Type == SOFType.New, st.Right.VCenter, "   New", st.VCenter,
                            sof.Type == SOFType.Renewal, st.Right.VCenter, "   Renewal", st.VCenter,
                            sof.Type == SOFType.Change, st.Right.VCenter, "   Change", st.VCenter);
            t.Rows[5].Height = 0.25f;
            t.Columns[1].WidthPolicy = Table.Column.SizePolicy.Percent;
            t.ItemBorders.outerBorderWidth_ = 0.01f;
            // Boxes every cell except row 3 from column 4 on (the Male and Female marks) and the
            // whole request-type row 5.
            foreach (var item in t.GetItems()) if (!(item.Row == 3 && item.Col >= 4) && item.Row != 5) item.CellStyle.outerBorderWidth_ = 0.01f;

            table.Append("Transport Information", st1.Left);// Transport information Table
            string address = sof.ClientRealAddress + ", #" + sof.ClientRealRoom;
            // Removes the room suffix when the room is empty, e.g. "12 Oak St, #" becomes "12 Oak
            // St".
            address = address.Trim('#', ',', ' ');
            t = table.AppendTable();
            t.Add(0, 0, "Pick-up From\n(Facility Name)", st, "Home", sd, "Address", st, 2, address, sd, 3);
            t.Add(0, 1, "City", st, sof.ClientRealCity, sd, sof.ClientRealState, sd, "Zip", st, sof.ClientRealZip, sd, "Telephone\nNumber", st, phone, sd.Resize(phone.Contains('\n') ? -1 : 0));
            // Pick-up is always labelled Home and the destination Adult Care; only the destination
            // address comes from sof.Location.
            t.Add(0, 2, "Transport To\n(Facility Name)", st, "Adult Care", sd, "Address", st, 2, sof.Location.Address, sd, 3);
            t.Add(0, 3, "City", st, sof.Location.City, sd, sof.Location.State, sd, "Zip", st, sof.Location.Zip, sd, "Telephone\nNumber", st, sof.Location.Phone, sd);
            // The two trip-type booleans are complements, so exactly one is true.
            t.Add(0, 4, !sof.RoundTrip, st.Right + "valign:center", "  One Way Transport", st + "valign:center", sof.RoundTrip, st.Right + "valign:center", "  Round Trip Transport", st + "valign:center", 4);
            t.ItemBorders.outerBorderWidth_ = 0.01f;
            t.SetColumnWidth(Table.Column.SizePolicy.Autosize, 0, 1, 2, 3, 5, 6);
            t.SetRowHeight(0.23f, Table.Row.SizePolicy.Fixed, 4);
            // Row 4, the trip-type row, stays without cell borders.
            foreach (var item in t.GetItems()) if (item.Row != 4) item.CellStyle.outerBorderWidth_ = 0.01f;

            table.Append("Medicaid Waiver Information", st1.Left);
            t = table.AppendTable();
            bool ccsp = sof.IsCCSP, source = sof.IsSource;
            // Null case manager fields become empty strings before printing.
            var manageName = sof.CaseManagerName ?? "";
            string managePhone = sof.CaseManagerPhone ?? "";
            Style styleVCenter = st.VCenter;
            // The No/Yes pair is fixed to Yes, and COMP, ICWP and NOW are fixed to false; only
            // CCSP and SOURCE follow the model.
            t.Append("Medicaid Waiver Program", styleVCenter, false, styleVCenter.Right, "No", styleVCenter, true, styleVCenter.Right, "Yes", styleVCenter,
               "  If Yes, ", styleVCenter, ccsp, styleVCenter.Right, "CCSP", styleVCenter, source, styleVCenter.Right, "SOURCE", styleVCenter, false, styleVCenter.Right, "COMP", styleVCenter, false, styleVCenter.Right, "ICWP", styleVCenter, false, styleVCenter.Right, "NOW", styleVCenter, "\n\n");
            t.Append("Case Manager Name: ", manageName, st.Bold, 7, "CM Phone#: ", 2, managePhone, st.Bold, 7);
            t.CellStyle.outerBorderWidth_ = 0.01f;
            t.SetBorder(0, RectangleStyle.Border.Bottom, 0.01f);
            t.SetColumnWidth(Table.Column.SizePolicy.Autosize, 0, 2, 4, 5, 7, 9, 11, 13, 15);

            table.Append("Treatment Information", st1.Left);
            t = table.AppendTable();
            // Part-day models print s5101, all others s5102.
            string hCPT = sof.IsPartDay ? "s5101" : "s5102";
            t.Add(0, 0, "Purpose of Appointment and CPT Codes\n(Please be specific)", st, 3, hCPT, sd.Center, "EVNENIA", sd.Center, 6);
            // Duration is always printed as 6 with Months marked, for every shift.
            t.Add(0, 1, "First Date\nof Service", st, shift.FirstDay.ToString("MM/dd/yyyy"), sd, "Duration\nof Treatment", st.Right, "6", st1.Size(24), false, st.Right + "valign:center", " Weeks", st + "valign:center", true, st.Right + "valign:center", " Months", st + "valign:center");
            // Adding the TimeSpan to today's date only serves 12-hour formatting, e.g. 13:30
            // prints as 01:30 PM.
            t.Add(0, 2, "Appointment Time", st, DateTime.Today.Add(shift.Apointment).ToString("hh:mm tt"), sd, 2, "Return Pickup Time", st.Right, 2, DateTime.Today.Add(shift.Return).ToString("hh:mm tt"), sd, 5);
            t.Add(0, 3, "Appointment\nDays", st);
            // This nested table holds the weekday names inside the Appointment Days row.
            var t1 = t.AddTable(1, 3);
            t1.ColSpan = 4;
            t1.WidthPolicy = Item.SizePolicy.ExtendByParent;
            t1.DefaultRowSizePolicy = Table.Row.SizePolicy.Percent;
            t.SetColumnWidth(1.5f, Table.Column.SizePolicy.Fixed, 0);// Apointment Days
            t.SetColumnWidth(1, Table.Column.SizePolicy.Fixed, 1, 2, 3);
            // Blank cells in rows 0 and 2 give the weekday row a row above and below it.
            t1.Add(0, 0, " ");
            t1.Add(0, 2, " ");
            t1.Height = 0.4f;
            // i is cast to DayOfWeek, where Sunday is 0; sending 0 to column 6 and every other i
            // to i-1 puts Monday first and Sunday last, e.g. i=1 lands in column 0.
            for (var i = 0; i < 7; i++)
            {
                // Values.ToList()[0] takes the first item the Add call created, so its border can
                // be changed.
                var item = t1.Add(i == 0 ? 6 : i - 1, 1, " " + DTime.WeekDayNames3[i] + " ", sd + "valign:center").Values.ToList()[0];
                // Days the shift runs on get a thicker ellipse border, which circles them as the
                // printed note asks.
                if (shift.WeekDays.Contains((DayOfWeek)i))
                {
                    item.ItemBorders.outerBorderWidth_ = 0.02f;
                    item.ItemBorders.ellipceBorder = true;
                }
            }
            t.Add(5, 3, "(Circle All That Apply)", 5);
            t.ItemBorders.outerBorderWidth_ = 0.01f;
            t.SetColumnWidth(Table.Column.SizePolicy.Autosize, 5, 7);
            // Skips row 1 from column 4 on, the Weeks and Months marks.
            foreach (var item in t.GetItems(false)) if (!(item.Row == 1 && item.Col >= 4)) item.CellStyle.outerBorderWidth_ = 0.01f;

            table.Append("Mobility", st1.Left);
            t = table.AppendTable();
            int index = 0;
            foreach (var pair in SOFModel.Mobilities)
            {
                // Each entry takes two columns, a boolean set when its flag key is present in the
                // Mobility bit mask and then its label; e.g. the third entry fills columns 4 and
                // 5.
                t.Add(index * 2, 0, (sof.Mobility & pair.Key) != 0, st.Right + "valign:center");
                // Spaces in the label become line breaks to keep the autosized columns narrow.
                t.Add(index * 2 + 1, 0, pair.Value.Replace(" ", "\n"), st + "valign:center", Table.Column.SizePolicy.Autosize);
                ++index;
            }
            t.ItemBorders.outerBorderWidth_ = 0.01f;

            t = table.AppendTable();
            // Yes and No are complements of UsePublic; the reason text fills the last column.
            t.Add(0, 0, "Can this Member use\npublic Transportation?", st + "valign:center", Table.Column.SizePolicy.Autosize, " ", sof.UsePublic, st.Right + "valign:center", " Yes", st + "valign:center", Table.Column.SizePolicy.Autosize, " ",
                !sof.UsePublic, st.Right + "valign:center", " No", st + "valign:center", Table.Column.SizePolicy.Autosize, sof.WhyNotUsePublic, sd.Center + "valign:center");
            t.SetColumnWidth(Table.Column.SizePolicy.Autosize, 0, 1, 2, 3, 4, 5, 6);
            foreach (var item in t.GetItems(false))
            {
                // Only a divider to the right of the question and one to the left of the reason
                // column are drawn between cells.
                if (item.Col == 0) item.CellStyle.rightBorderWidth_ = 0.01f;
                if (item.Col == t.Columns.Count - 1) item.CellStyle.leftBorderWidth_ = 0.01f;
            }
            t.ItemBorders.outerBorderWidth_ = 0.01f;

            table.Append(0, "Comments:", st);
            // Comment must not be null; an empty one prints two blank lines so the boxed area
            // keeps its height.
            var item_ = table.Append(sof.Comment.Length == 0 ? "\n\n" : sof.Comment,
                sd)[0];
            item_.CellStyle.outerBorderWidth_ = 0.01f;
            item_.WidthPolicy = Item.SizePolicy.ExtendByParent;
            // Footer text in size 7, stretched to the full page width.
            item_ = table.Append(0,
                "Under contract with the Georgia Department of Community Health, Southeastrans, Inc. is the Georgia Medicaid Non-Emergency Transportation Broker for the member referenced. The purpose of this form is to gather information to insure that the requested services being provided to the Medicaid Members of Georgia are within the guidelines established by both Federal and State Medicaid Agencies. STATEMENTS ON THIS DOCUMENT ARE MADE UNDER THE PENALTY OF STATE AND FEDERAL MEDICAID FRAUD GUIDELINES. Southeastrans reserves the right to verify the information provided on this form by site visits, patient and employee interviews, and other methods. Any discrepancies found will be reported to the appropriate State and Federal Medicaid Fraud Controls Units. This form, together with any attachments, is intended only for the use of the individual or entity to which it is addresses. It may contain information that is confidential and prohibited from disclosure. If you are not the intended recepient, you are herebly notified that any dissemination or copying of this form or any attachment is strictly prohibited. If you have received this message in error, please notify the original sender immediately by telephone or by returning this form.",
                st.Size(7).Left)[0];
            item_.WidthPolicy = Item.SizePolicy.ExtendByParent;
        }
    }
}
