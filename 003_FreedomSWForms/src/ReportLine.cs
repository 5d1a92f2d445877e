/*
 * Lists markers for the start and end of reports and groups, plus None.
 */
namespace Freedom.SWForms
{
    public enum ReportLine
    {
        None = 0,
        StartReport = 1,
        StartGroup = 2,
        EndReport = 3,
        EndGroup = 4
    }
}
