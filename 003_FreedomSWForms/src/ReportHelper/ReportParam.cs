namespace Freedom.SWForms.ReportHelper
{
    /// <summary>
    /// What a report prints: its rows, the printer and the date range shown in its header when
    /// IsDateRange is set.
    /// </summary>
    public class ReportParam<T> where T : class
    {
        public ReportParam(string printerName, DateTime dateSince, DateTime dateUntil, bool isDateRange, List<T> collection)
        {
            PrinterName = printerName;
            DateSince = dateSince;
            DateUntil = dateUntil;
            IsDateRange = isDateRange;
            Collection = collection;
        }

        public string PrinterName { get; }
        public DateTime DateSince { get; }
        public DateTime DateUntil { get; }
        public bool IsDateRange { get; }
        public List<T> Collection { get; }
    }
}
