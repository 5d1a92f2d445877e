/*
 * Holds one payment schedule entry as plain auto-properties. Unlike the other models, it has no
 * base class and reports no property changes.
 */
using Freedom.Frontend.Models.BaseBindableInterface;
using System;

namespace Freedom.Frontend.Models.AllPurpose { 
	public class PaymentSchedule : IPaymentSchedule
	{
		#region IPaymentSchedule

		public int Fee { get; set; }
		public DateTime Expire { get; set; }
		public int DaysLate { get; set; }
		public decimal Amount { get; set; }
		public decimal Interest { get; set; }
		public decimal Balance { get; set; }
		public string Money { get; set; }

		#endregion
	}
}
