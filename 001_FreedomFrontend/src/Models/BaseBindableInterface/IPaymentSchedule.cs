/*
 * One entry of a payment schedule: instalment number, expiry, days late, amount, interest, balance
 * and currency.
 */
using System;

namespace Freedom.Frontend.Models.BaseBindableInterface {
	public interface IPaymentSchedule
	{
		int Fee { get; set; }
		DateTime Expire { get; set; }
		int DaysLate { get; set; }
		decimal Amount { get; set; }
		decimal Interest { get; set; }
		decimal Balance { get; set; }
		string Money { get; set; }
	}
}
