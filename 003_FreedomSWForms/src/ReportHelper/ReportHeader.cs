namespace Freedom.SWForms.ReportHelper
{
    /// <summary>
    /// Company lines and title printed at the top of every page of a report.
    /// </summary>
    public class ReportHeader
    {
        public ReportHeader(string companyName, string companyRuc, string companyAddress, string date, string hour, string title, string dateInfoTitle)
        {
            CompanyName = companyName;
            CompanyRuc = companyRuc;
            CompanyAddress = companyAddress;
            Date = date;
            Hour = hour;
            Title = title;
            DateInfoTitle = dateInfoTitle;
        }

        public string CompanyName { get; }
        public string CompanyRuc { get; }
        public string CompanyAddress { get; }
        public string Date { get; }
        public string Hour { get; }
        public string Title { get; }
        public string DateInfoTitle { get; set; }
    }
}
