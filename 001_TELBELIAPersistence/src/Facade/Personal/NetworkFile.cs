/*
 * Stores, lists, opens and deactivates the files of a package, meaning the files of one section
 * that share one GroupKey uid. NetworkFileParams names where new files go and writes them: first
 * the bytes through FileFacade.WriteFile, then the row through FileFacade.Instance.Save.
 * NetworkFilePackage loads the active files for one or many uids in a single query and groups them
 * by GroupKey. Its static AddWithDate chains a file dialog to NetworkFileParams.AddWithDate, which
 * asks for one date for the whole batch. NetworkFile wraps one row, to open a temporary copy of it
 * or to mark it inactive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DBMapper;
using TELBELIA.DomainModel.Personal;
using TELBELIA.Persistence.Facade.Common;
using TELBELIA.Persistence.Facade.Personal;
using File = TELBELIA.DomainModel.Personal.File;

namespace Database.Connection
{
    /// <summary>
    /// Where new files go: a section ("empchart") and the package's uid (the GroupKey of its files)
    /// </summary>
    public class NetworkFileParams
    {
        public string Section { get; private set; }
        public string UID { get; private set; }

        public NetworkFileParams(string section, string uid)
        {
            Section = section;
            UID = uid;
        }

        public FileSection FileSection
        {
            get
            {
                // Only the employee chart section is known; any other Section throws, so Add and
                // GetPackageList fail for it.
                if (Section == ChartItemFacade.FileSection)
                    return FileSection.EmployeeChart;
                throw new ArgumentException("Unknown file section: " + Section);
            }
        }

        /// <summary>
        /// Stores a file of the disk with its date: the bytes through FileFacade.WriteFile, the row through FileFacade
        /// </summary>
        public void Add(string path, DateTime date)
        {
            // The whole file is read into memory, and its length becomes Size.
            var data = System.IO.File.ReadAllBytes(path);
            var user = CommonUserService.Current == null ? null : CommonUserService.Current.Name;
            var file = new File()
            {
                UniqueId = Guid.NewGuid().ToString("N"),
                FileName = Path.GetFileName(path),
                Extension = Path.GetExtension(path),
                Title = Path.GetFileNameWithoutExtension(path),
                Size = data.Length,
                Compression = CompressionType.None,
                Encryption = EncryptionType.None,
                Date = date,
                IsActive = true,
                UserCreate = user,
                UserUpdate = user,
                DateCreate = DateTime.Now,
                DateUpdate = DateTime.Now,
                Section = FileSection,
                GroupKey = UID,
                Data = data
            };
            // The row is saved only after WriteFile succeeds, so when WriteFile returns false no
            // row is created.
            if (!FileFacade.WriteFile(file))
                throw new IOException("The file is not stored: " + path);
            FileFacade.Instance.Save(file);
        }

        /// <summary>
        /// Adds the files with one date asked from the user
        /// </summary>
        public bool AddWithDate(List<string> files, IWin32Window owner)
        {
            using (var fd = new Utils.Dialog.AskDate())
            {
                fd.Value = DateTime.Today;
                // An empty list returns false without showing the date dialog.
                if (files.Count == 0 || fd.ShowDialog(owner) != DialogResult.OK)
                    return false;
                try
                {
                    // Files are added in order, and the first exception stops the rest and shows
                    // its message. Files added before it stay stored, and the method still returns
                    // true, so callers such as the package form reload their list.
                    files.ForEach(x => Add(x, fd.Value));
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
                return true;
            }
        }
    }

    /// <summary>
    /// One stored file of a package
    /// </summary>
    public class NetworkFile
    {
        public static NetworkFilePage SelectedPage { get; } = new NetworkFilePage();

        public File File { get; private set; }

        public NetworkFile(File file)
        {
            File = file;
        }

        public DateTime? EffectiveDate
        {
            get { return File.Date; }
        }

        public string FullTitle
        {
            get { return File.Title + File.Extension; }
        }

        /// <summary>
        /// Copies the stored bytes to a temporary file and opens it with the system's program for it
        /// </summary>
        public void View()
        {
            // The UniqueId folder keeps same-named files apart in the temp directory; an earlier
            // copy is overwritten.
            var path = Path.Combine(Path.GetTempPath(), "telbelia", File.UniqueId, File.FileName);
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                System.IO.File.Copy(FileFacade.FilePath(File), path, true);
                // A '/' separator means a Unix-like system, where xdg-open opens the copy;
                // elsewhere the path goes straight to Process.Start.
                if (Path.DirectorySeparatorChar == '/')
                    System.Diagnostics.Process.Start("xdg-open", "\"" + path + "\"");
                else
                    System.Diagnostics.Process.Start(path);
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("{0} is not opened: {1}", path, e.Message));
            }
        }

        public void Deactivate()
        {
            // The row is kept and only marked inactive, which drops it from GetPackageList's
            // query.
            File.IsActive = false;
            File.UserUpdate = CommonUserService.Current == null ? null : CommonUserService.Current.Name;
            File.DateUpdate = DateTime.Now;
            FileFacade.Instance.Save(File);
        }
    }

    /// <summary>
    /// The page that takes the scanner's files
    /// </summary>
    public class NetworkFilePage
    {
        public bool AddFromScannerWithDate(List<string> files, NetworkFileParams p)
        {
            return p.AddWithDate(files, null);
        }
    }

    /// <summary>
    /// The active files of a section with one uid (telbelia_global.file, GroupKey = uid)
    /// </summary>
    public class NetworkFilePackage
    {
        private List<File> files_;

        private NetworkFilePackage(List<File> files)
        {
            // Files are ordered by date, with the id breaking ties between equal dates.
            files_ = files.OrderBy(x => x.Date).ThenBy(x => x.FileId).ToList();
        }

        public string[] UIDS
        {
            get { return files_.Select(x => x.UniqueId).ToArray(); }
        }

        public IEnumerable<NetworkFile> Files(Func<NetworkFile, bool> filter)
        {
            // A null filter keeps every file; each enumeration wraps the rows in new NetworkFile
            // objects.
            return files_.Select(x => new NetworkFile(x)).Where(x => filter == null || filter(x));
        }

        public string Info
        {
            get
            {
                // Gives the count with a plural s and the latest date, e.g. 1 file gives "1 file,
                // " followed by that date. A package comes only from a non-empty GetPackageList
                // group, so Max always has rows.
                return string.Format("{0} file{1}, {2}", files_.Count, files_.Count == 1 ? "" : "s",
                    DTime.ToMMddyyyy(files_.Max(x => x.Date), "/"));
            }
        }

        public static NetworkFilePackage Get(string section, string uid, IDbConnection conn)
        {
            // One query for the single uid; returns null when that uid has no active files.
            var list = GetPackageList(section, new[] { uid }, conn);
            return list.ContainsKey(uid) ? list[uid] : null;
        }

        /// <summary>
        /// The packages of the uids that have active files; conn null is the default connection
        /// </summary>
        public static Dictionary<string, NetworkFilePackage> GetPackageList(string section, string[] uids, IDbConnection conn)
        {
            // Only FileSection is needed here, so the uid is passed as null.
            var fs = new NetworkFileParams(section, null).FileSection;
            var q = BaseFacadeWC<File>.Instance.Query.Where(x => x.Section == fs && x.IsActive && uids.Contains(x.GroupKey));
            // Uids without active files get no entry, and each entry holds at least one file.
            return BaseFacadeWC<File>.Instance.List(conn, q).GroupBy(x => x.GroupKey)
                .ToDictionary(x => x.Key, x => new NetworkFilePackage(x.ToList()));
        }

        /// <summary>
        /// Asks for files and a date and adds them to the package
        /// </summary>
        public static bool AddWithDate(NetworkFileParams p, IWin32Window owner, bool multiselect)
        {
            var fd = new OpenFileDialog() { Multiselect = multiselect };
            // Cancelling the file dialog returns false before any date is asked.
            if (fd.ShowDialog(owner) != DialogResult.OK)
                return false;
            return p.AddWithDate(fd.FileNames.ToList(), owner);
        }
    }
}
