namespace TELBELIA.DomainModel.Common
{
    /// <summary>
    /// Record of a printed document (PrintRecordFacade names it; nothing reads or writes it yet)
    /// </summary>
    public class PrintRecord
    {
    }
}
