namespace Freedom.SWForms.ReportHelper
{
    /// <summary>
    /// Subtotal of one transaction type block of an account, printed under its caption.
    /// </summary>
    public class FooterTransactions : Totales
    {
        public FooterTransactions(string caption, decimal amount, decimal balance, decimal interest, decimal partialPayment, string money)
            : base(amount, balance, interest, partialPayment, money)
        {
            FooterCaption = caption;
        }

        public string FooterCaption { get; }
    }
}
