using System.Windows.Forms;

namespace TELBELIA.Report.Filter
{
    /// <summary>
    /// Each filter supplies a WinForms control that the report places among its inputs.
    /// </summary>
    public interface IReportFilter
    {
        Control Control { get; }
        void Load(bool force = false);
    }

    /// <summary>
    /// Интерфейс, регламентирующий механизм включения в отчет дополнительных контролов (фильтров)
    /// </summary>
    public interface IReportWithFilters
    {
        IReportFilter[] Filters { get; }
        string Name { get; }
        /// <summary>
        /// The connection parameter is optional and defaults to null.
        /// </summary>
        bool PreloadData(System.Data.IDbConnection conn = null);
        bool IsExternalExport();
        void Export();
        void Preview();

        /// <summary>
        /// Этот метод необходимо вызвать до первого использования.
        /// </summary>
        void InitFilters();
        void Reset();
        bool IsSavePdf();
    }
}
