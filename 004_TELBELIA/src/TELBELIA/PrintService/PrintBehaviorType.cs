/*
 * Two enums: how a print job outputs its PDFs, and which kinds of signature field exist.
 */
namespace TELBELIA.PrintService
{
    public enum PrintBehaviorType { CloudPdfSingle, CloudPdfList, LocalPdfSingle, LocalPdfList };
    public enum SignaturePlaceType { 
        Signature, 
        TimeStamp,
        Name,
        Initials, 
        Note,
        MultilineNote,
        Date
    };
}
