/*
 * Contract with a single parameterless barcode printing method.
 */
namespace Freedom.Report.ReportInterface
{
    public interface ITSPLPrintService
    {
        void PrintBarcodeTlps();
    }
}
