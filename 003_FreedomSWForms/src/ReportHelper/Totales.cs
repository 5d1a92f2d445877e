namespace Freedom.SWForms.ReportHelper
{
    /// <summary>
    /// Sums of a block of pending invoices in one money.
    /// </summary>
    public class Totales
    {
        public Totales(decimal amount, decimal balance, decimal interest, decimal partialPayment, string money)
        {
            Amount = amount;
            Balance = balance;
            Interest = interest;
            PartialPayment = partialPayment;
            Money = money;
        }

        public decimal Amount { get; }
        public decimal Balance { get; }
        public decimal Interest { get; }
        public decimal PartialPayment { get; }
        public string Money { get; }
    }
}
