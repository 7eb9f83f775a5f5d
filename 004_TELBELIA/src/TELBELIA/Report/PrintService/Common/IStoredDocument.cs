namespace TELBELIA.Report.PrintService.Common
{
    /// <summary>
    /// Stored document symbols are stored along with a document. 
    /// System will initialize documents stored symbols as new fields are being added to the system.
    /// </summary>
    public interface IStoredDocument
    {
        /// <summary>
        /// PageCount, Type and Dep are unsigned, so negative values cannot be stored.
        /// </summary>
        uint PageCount { get; set; }
        string Extension { get; set; }
        string Author { get; set; }
        DTime DateFrom { get; set; }
        DTime DateTo { get; set; }
        DTime Received { get; set; }
        DTime Created { get; set; }
        string UID { get; set; }
        string Provider { get; set; }
        string Region { get; set; }
        string Medicaid { get; set; }
        string SSN { get; set; }
        uint Type { get; set; }
        uint Dep { get; set; }
        /// <summary>
        /// Title has only a getter, unlike the other metadata, so callers cannot assign it.
        /// </summary>
        string Title { get; }
        void Add(string path, bool delete);
        void Add(string path);
    }
}
