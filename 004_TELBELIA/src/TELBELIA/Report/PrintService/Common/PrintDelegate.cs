/*
 * Callback type that draws one numbered page onto a sized Graphics.
 */
using System.Drawing;

namespace TELBELIA.Report.PrintService.Common
{
    public delegate void PrintPageDelegate(int page, Graphics gr, int pageWidth, int pageHeight);
}
