/*
 * Collects report settings through chained setters, each of which returns the same builder, and
 * passes them to a ReportParam<T> in Build. The date bounds and the range flag are stored
 * separately, so AddDateRange leaves the flag unchanged and SetIsDateRange must also be called.
 * Any setter that is never called leaves its field at the default: a null printer name,
 * DateTime.MinValue for both dates, and false for the flag.
 */
namespace Freedom.SWForms.Builder
{
    using Freedom.SWForms.ReportHelper;

    public class ReportParamBuilder<T> where T : class
    {
        private string _printerName;
        private DateTime _dateSince;
        private DateTime _dateUntil;
        private bool _isDateRange;
        private List<T> _collection;

        public ReportParamBuilder()
        {
           // The list is created here so that the first AddCollection call has something to append
           // to.
           _collection = new List<T>();
        }

        public ReportParamBuilder<T> AddPrinterName(string printerName)
        {
            _printerName = printerName;
            return this;
        }

        public ReportParamBuilder<T> AddDateSince(DateTime dateSince)
        {
            _dateSince = dateSince;
            return this;
        }

        public ReportParamBuilder<T> AddDateUntil(DateTime dateUntil)
        {
            _dateUntil = dateUntil;
            return this;
        }

        public ReportParamBuilder<T> AddDateRange(DateTime dateSince, DateTime dateUntil)
        {
            _dateSince = dateSince;
            _dateUntil = dateUntil;
            return this;
        }

        public ReportParamBuilder<T> SetIsDateRange(bool isDateRange)
        {
            _isDateRange = isDateRange;
            return this;
        }

        public ReportParamBuilder<T> AddCollection(List<T> listItem)
        {
            // Items are appended, not replaced: two calls with three items each leave six items. A
            // null list makes AddRange throw ArgumentNullException.
            _collection.AddRange(listItem);
            return this;
        }

        public ReportParam<T> Build()
        {
            // Each call passes the list this builder holds, so later AddCollection calls change
            // the same list instance.
            return new ReportParam<T>(_printerName, _dateSince, _dateUntil, _isDateRange, _collection);
        }
    }
}
