/*
 * Keeps prior-authorization (PA) records in a process-wide static cache, grouped by member id, and
 * answers billing lookups from it. The cache is filled either all at once by Load, or in
 * Id-ordered pages by LoadPartially. Until one of them runs, the cache is null, and the accessors
 * that read it directly cannot be used. FindDetail and FindLine narrow a member's PAs step by
 * step, by service date, provider or procedure, and modifier, and report through flags how far
 * each match got. ShowPA and the two HTML builders turn the stored PA text fields into tabbed HTML
 * tables in a modal WinForms window.
 */
using DBMapper;
using DBSql;
using TELBELIA.DomainModel;
using TELBELIA.DomainModel.Billing;
using TELBELIA.DomainModel.Visits;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utils;

namespace TELBELIA.Persistence.Billing
{
    /// <summary>
    /// Instances are used only for the inherited List and Query calls; the cached data is held in
    /// static fields and shared by every caller.
    /// </summary>
    public class PAProviderFacade : BaseFacadeWC<PAProvider>
    {
        private static PAProviderFacade instance_;

        /// <summary>
        /// Member id mapped to that member's PA records; null means nothing is loaded, and IsEmpty,
        /// ClientCount and PACount treat it that way.
        /// </summary>
        private static Dictionary<string, List<PAProvider>> all_ = null;
        
        /// <summary>
        /// Every read and write of all_ takes this lock, but each accessor locks separately, so
        /// sequences such as Has-then-Set are not atomic.
        /// </summary>
        private static object lock_ = new object();

        /// <summary>
        /// Loads the cache if needed and shows one tab per PA of the given member; nothing is shown
        /// when the member has no PAs.
        /// </summary>
        public static void ShowPA(string medicaid, IDbConnection conn)
        {
            Load(conn);

            var list = Find(medicaid);

            if (list.Any())
            {
                var frm = new Form();
                frm.Size = new Size(1500, 800);

                var tabControl = new TabControl();
                frm.Controls.Add(tabControl);
                tabControl.Dock = DockStyle.Fill;

                // Newest PA first; each tab is keyed by its PA number and titled with the number
                // and the date interval.
                foreach (var l in list.OrderByDescending(x => x.StartDate))
                {
                    tabControl.TabPages.Add(l.PANumber, String.Format("{0}, {1}", l.PANumber, DTime.IntervalText(l.StartDate, l.EndDate)));

                    var browser = new WebBrowser();

                    var page = tabControl.TabPages[l.PANumber];
                    page.Controls.Add(browser);
                    browser.Dock = DockStyle.Fill;

                    browser.Navigate("about:blank");
                    if (browser.Document != null)
                        browser.Document.Write(string.Empty);

                    // The page is a heading followed by four tables, built by CreateHtmlTable from
                    // the PA's procedure, provider, CPT and diagnosis text fields.
                    browser.DocumentText = String.Format("<h2>{0}, {1}<br/>{2} - {3} | {4}, {5}</h2>", l.PANumber, DTime.IntervalText(l.StartDate, l.EndDate), l.Ref, l.ProviderName, l.LastName, l.FirstName) +
                        "<h2>Procedure Codes:</h2>" +
                        PAProviderFacade.CreateHtmlTable(l.ProceduresInfo) +
                        "<h2>Providers:</h2>" + 
                        PAProviderFacade.CreateHtmlTable(l.ProvidersInfo) +
                        "<h2>Full Details:</h2>" +
                        PAProviderFacade.CreateHtmlTable(l.CPTInfo) +
                        "<h2>ICD:</h2>" +
                        PAProviderFacade.CreateHtmlTable(l.DiagnosisInfo);
                }

                // ShowDialog blocks until the user closes the window; the form is then disposed
                // along with its browsers.
                frm.ShowDialog();
                frm.Dispose();
            }
        }

        public static PAProviderFacade Instance
        {
            get { return instance_ ?? (instance_ = new PAProviderFacade()); }
        }

        public static void Reset()
        {
            lock (lock_)
            {
                all_ = null;
            }
        }

        public static Boolean IsEmpty
        {
            get
            {
                lock (lock_)
                {
                    return all_ == null;
                }
            }
        }

        /// <summary>
        /// Replaces any list already stored under the key.
        /// </summary>
        public static void Set(String key, List<PAProvider> list)
        {
            lock (lock_)
            {
                all_[key] = list;
            }
        }

        /// <summary>
        /// Returns a new filtered list; with onlyApproved false every record is kept, otherwise
        /// only those whose Status is APPROVED in any letter case. The key must exist, so callers
        /// check Has first.
        /// </summary>
        public static List<PAProvider> Get(String key, Boolean onlyApproved)
        {
            lock (lock_)
            {
                return all_[key].Where(x => !onlyApproved || x.Status.Equals("APPROVED", StringComparison.InvariantCultureIgnoreCase)).ToList();
            }
        }

        public static Boolean Has(String key)
        {
            lock (lock_)
            {
                return all_.ContainsKey(key);
            }
        }

        /// <summary>
        /// Appends to the list already stored, so the key must have been Set before.
        /// </summary>
        public static void Add(String key, IEnumerable<PAProvider> values)
        {
            lock (lock_)
            {
                all_[key].AddRange(values);
            }
        }

        /// <summary>
        /// Loads every PA only while the cache is null; once Load or LoadPartially has created it,
        /// later calls do nothing.
        /// </summary>
        public static void Load(IDbConnection conn)
        {
            if (IsEmpty)
            {
                var list = Instance.List(conn);
                lock (lock_)
                {
                    all_ = list.GroupBy(t => t.MemberId).ToDictionary(t => t.Key, t => t.ToList());
                }
            }
        }

        /// <summary>
        /// Fetches up to limit records whose Id is greater than startId, in ascending Id order, and
        /// merges them into the cache. It returns false once a page comes back empty. Callers loop
        /// on it: with startId 0 and limit 1000, a page holding Ids 1 to 1000 moves startId to 1000
        /// for the next call.
        /// </summary>
        public static Boolean LoadPartially(IDbConnection conn, ref int startId, int limit)
        {
            var minId = startId;
            var query = Instance.Query.Where(x => x.Id > minId);
            query.Limit = limit;
            query.Order = new SqlOrder<PAProvider>(x => x.Id, SqlOrderType.ASC);

            var loaded = Instance.List(conn, query);

            if (IsEmpty)
            {
                lock (lock_)
                {
                    all_ = new Dictionary<String, List<PAProvider>>();
                }
            }

            // Members already in the cache get the new records appended, and new members get a
            // fresh list first.
            foreach (var item in loaded.GroupBy(t => t.MemberId).ToDictionary(t => t.Key, t => t.ToList()))
            {
                if (!Has(item.Key))
                    Set(item.Key, new List<PAProvider>());

                Add(item.Key, item.Value);
            }

            if (loaded.Any())
            {
                startId = loaded.Max(x => x.Id);
                return true;
            }

            return false;
        }

        public static Int32 ClientCount
        {
            get
            {
                lock (lock_)
                {
                    return all_ == null ? 0 : all_.Count;
                }
            }
        }

        public static Int32 PACount
        {
            get
            {
                lock (lock_)
                {
                    return all_ == null ? 0 : all_.Sum(a => a.Value.Count);
                }
            }
        }

        /// <summary>
        /// Returns PAs across all members, optionally narrowed by member ids and by PA numbers.
        /// Both filter strings accept comma, space or semicolon separators.
        /// </summary>
        public static List<PAProvider> GetList(IDbConnection conn, string paNumberFilter = null, string memberIdFilter = null)
        {
            Load(conn);

            HashSet<string> medicaids = new HashSet<string>();
            if (!string.IsNullOrEmpty(memberIdFilter))
            {
                // Only tokens exactly 12 characters long count as member ids. For
                // "ABC;123456789012" only the second token is kept; if no token qualifies, the set
                // stays empty and every member passes.
                medicaids = new HashSet<string>(
                    memberIdFilter
                        .Split(new char[] { ',', ' ', ';' })
                        .Where(s => s.Length == 12)
                        .Distinct()
                );
            }

            var paList = new List<PAProvider>();
            lock (lock_)
            {
                // Flattened inside the lock so the returned list is independent of the dictionary.
                paList = all_
                        .Where(m => !medicaids.Any() || medicaids.Contains(m.Key))
                        .SelectMany(s => s.Value)
                        .ToList();
            }

            if (!string.IsNullOrEmpty(paNumberFilter))
            {
                var paNumToFind = new HashSet<string>(paNumberFilter
                    .Split(new char[] { ',', ' ', ';' })
                    .Where(s => s.Length > 0)
                    .Distinct()
                    );

                if (paNumToFind.Any())
                {
                    // Drops every PA whose number is not among the requested ones.
                    paList.RemoveAll(t => !paNumToFind.Contains(t.PANumber));
                }
            }

            return paList;
        }

        /// <summary>
        /// Text in the pipe-delimited layout goes to CreateHtmlTable. Any other text is parsed by
        /// PAProvider.ParseNew and laid out three "key: value" cells per row.
        /// </summary>
        public static string CreateLinesInfoHtmlTable(String text)
        {
            if (text.StartsWith("PA  Line Item|<>|"))
            {
                return CreateHtmlTable(text);
            }

            var table = PAProvider.ParseNew(text);
            var res = "<table>";
            foreach (var l in table)
            {
                var keys = l.Keys.ToList();

                res += "<tr>";
                // Counts cells in the current row. With 4 keys, the first row closes after 3
                // cells, the fourth key starts a new row, and two blank cells pad it. An exact
                // multiple of three keys ends with a row of three blank cells.
                var sum = 0;
                foreach (var key in keys)
                {
                    res += "<td>";

                    res += key + ": " + l[key].Trim();

                    res += "</td>";
                    sum++;
                    if (sum == 3)
                    {
                        res += "</tr><tr>";
                        sum = 0;
                    }
                }

                while (sum < 3)
                {
                    res += "<td>&nbsp;</td>";
                    sum++;
                }

                res += "</tr>";
            }

            res += "</table>";

            return res;
        }

        /// <summary>
        /// Rows are separated by "&lt;||&gt;" and cells by "|&lt;&gt;|"; cell text is placed into
        /// the td elements unchanged.
        /// </summary>
        public static string CreateHtmlTable(string text)
        {
            var rows = text.Split(new string[] { "<||>" }, StringSplitOptions.None);

            var result = "<table>";

            foreach (var row in rows)
            {
                result += "<tr>";

                var cols = row.Split(new string[] { "|<>|" }, StringSplitOptions.None);
                result += String.Join(string.Empty, cols.Select(c => "<td>" + c + "</td>"));

                result += "</tr>";
            }

            result += "</table>";

            return result;
        }

        /// <summary>
        /// Narrows the member's PAs covering serviceDate to detail lines for the provider, then to
        /// the procedure, then to lines whose own dates cover serviceDate. Each step that finds a
        /// match sets its flag and moves detail to its first match. Null comes back only when no
        /// PA, covering PA or provider line exists.
        /// </summary>
        public static PALine FindDetail(bool onlyApproved, DateTime serviceDate, String medicaid, String proc, String provider, out bool hasProvider, out bool hasCPT, out bool hasOnDate, out bool hasMultiply)
        {
            var hasPA = Has(medicaid);
            hasProvider = false;
            hasCPT = false;
            hasOnDate = false;
            hasMultiply = false;

            PALine detail = null;
            if (!hasPA)
                return detail;

            var pas = Get(medicaid, onlyApproved);
            var include = pas.Where(p => p.StartDate <= serviceDate && p.EndDate >= serviceDate).ToList();
            if (!include.Any())
                return detail;

            var withProv = include.SelectMany(s => s.Details).Where(p => p.ProviderId == provider).ToList();
            if (!withProv.Any())
                return detail;

            hasProvider = true;
            detail = withProv.First();

            var withCpt = withProv.Where(p => p.CPT == proc).ToList();
            if (!withCpt.Any())
                return detail;

            hasCPT = true;
            detail = withCpt.First();

            var onDate = withCpt.Where(p => p.StartDate <= serviceDate && p.EndDate >= serviceDate).ToList();
            if (!onDate.Any())
                return detail;

            hasOnDate = true;
            detail = onDate.First();

            // Counts lines for this procedure and date across Providers() of all covering PAs.
            // hasMultiply is set when that count differs from the provider's own matches, for
            // example 1 match for this provider against 2 in total.
            var multiply = include.SelectMany(s => s.Providers()).Count(s => s.CPT == proc && s.StartDate <= serviceDate && s.EndDate >= serviceDate);
            hasMultiply = onDate.Count != multiply;

            return detail;
        }

        /// <summary>
        /// Unlike FindDetail, only the first PA covering serviceDate is searched, and lines are
        /// matched on procedure and modifier instead of provider.
        /// </summary>
        public static PALine FindLine(bool onlyApproved, DateTime serviceDate, String medicaid, String proc, string modifier,
            out bool hasPA, out bool hasDate, out bool hasCPT, out bool hasModifier, out bool hasMultiply, out String error)
        {
            hasPA = Has(medicaid);
            hasDate = false;
            hasCPT = false;
            hasModifier = false;
            hasMultiply = false;
            error = string.Empty;

            if (!hasPA)
                return null;

            var pas = Get(medicaid, onlyApproved);
            var onDate = pas.Where(p => p.StartDate <= serviceDate && p.EndDate >= serviceDate).FirstOrDefault();

            if (onDate == null) 
                return null;

            hasDate = true;
            var details = onDate.Providers().Where(p => p.StartDate <= serviceDate && p.EndDate >= serviceDate && p.CPT == proc).ToList();
            // A non-empty InternalError on the PA makes the lookup return null with that error,
            // even when matching lines exist.
            if (!details.Any() || !string.IsNullOrEmpty(onDate.InternalError))
            {
                error = onDate.InternalError;
                return null;
            }

            hasCPT = true;
            var withModifier = details.Where(p => p.Modifier1 == modifier).ToList();
            // With no modifier match, the first procedure line is still returned, with hasModifier
            // left false.
            if (!withModifier.Any())
                return details.FirstOrDefault();

            hasModifier = true;
            hasMultiply = withModifier.Count > 1;
            return withModifier.First();
        }

        /// <summary>
        /// Returns the cached list itself, not a copy, or a new empty list for an unknown member;
        /// the cache must already be loaded.
        /// </summary>
        public static List<PAProvider> Find(String medicaid)
        {
            lock (lock_)
            {
                return all_.ContainsKey(medicaid) ? all_[medicaid] : new List<PAProvider>();
            }
        }
    }
}
