/*
 * Works out loan figures: the length of a loan in months from its installment count and term type,
 * simple or compound interest over that length, and the first installment date for a term type.
 * CalculateTimeInMonth picks a fixed number of days per installment for the term type and passes
 * it to CalculateMonth, and the months it returns can be given as timeInMonth to either interest
 * method. Both interest methods treat interestRate as an annual percentage and split it into
 * twelve equal monthly rates.
 */
using Freedom.Utility;
using Freedom.Utility.Enums;
using System;

namespace Freedom.UICore.ViewModels.ProcessViews
{
    public static class LoanHelper
    {
        /// <summary>
        /// The result always equals numberInstallment * days / 30, with every month counted as 30
        /// days; for example, 6 weekly installments give 42 days and 1.4 months.
        /// </summary>
        public static double CalculateMonth(this DateTime transactionDate, int numberInstallment, int days)
        {
            DateTime currentTime = transactionDate.AddDays(numberInstallment * days);
            TimeSpan diffOfDates = currentTime.Subtract(transactionDate);

            double timeInMonth = diffOfDates.TotalDays;
            return timeInMonth / 30;

        }
        /// <summary>
        /// Returns only the interest, not amount plus interest; for example, 1000 at 12% over 3
        /// months gives 1000 * 0.01 * 3 = 30.
        /// </summary>
        public static double GetInteresSimple(this decimal amount, decimal interestRate, double timeInMonth) => (double)amount * ((double)(interestRate / 100) / 12) * timeInMonth;

        /// <summary>
        /// Returns only the interest earned by monthly compounding, so the principal is subtracted
        /// at the end; for example, 1000 at 12% over 2 months gives 1000 * 1.01^2 - 1000 = 20.1.
        /// </summary>
        public static double GetInteresCompound(this decimal amount, decimal interestRate, double timeInMonth)
        {
            var interest = (double)(interestRate / 100) / 12;
            var amountLoan = (double)amount;
            var timeInMonthLoan = timeInMonth;
            // Math.Pow also accepts fractional months, such as the 1.4 from a weekly term.
            var x = 1 + interest;
            return amountLoan * Math.Pow(x, timeInMonthLoan) - (amountLoan);
        }

        /// <summary>
        /// termType is compared with the enum's integer values, and any value that matches none of
        /// them leaves the result at 0 months.
        /// </summary>
        public static double CalculateTimeInMonth(int termType, int numberInstallment, DateTime transactionDate)
        {
            double timeInMonths = 0;
            if (termType == (int)TimeIntervalEnum.Daily)
            {
                timeInMonths = CalculateMonth(transactionDate, numberInstallment,1);

            }else if (termType == (int)TimeIntervalEnum.Weekly)
            {
                timeInMonths = CalculateMonth(transactionDate, numberInstallment, 7);

            }else if (termType == (int)TimeIntervalEnum.Fortnightly)
            {
                timeInMonths = CalculateMonth(transactionDate, numberInstallment,14);

            }else if (termType == (int)TimeIntervalEnum.MiddleMonth)
            {
                timeInMonths = CalculateMonth(transactionDate, numberInstallment, 15);

            }else if (termType == (int)TimeIntervalEnum.Monthly)
            {
                timeInMonths = CalculateMonth(transactionDate, numberInstallment, 30);

            }else if (termType == (int)TimeIntervalEnum.EndOfMonth)
            {
                timeInMonths = CalculateMonth(transactionDate, numberInstallment, 30);

            }else if (termType == (int)TimeIntervalEnum.Half)
            {
                timeInMonths = CalculateMonth(transactionDate, numberInstallment, 45);

            }else if (termType == (int)TimeIntervalEnum.Bimonthly)
            {
                timeInMonths = CalculateMonth(transactionDate, numberInstallment, 60);

            }else if (termType == (int)TimeIntervalEnum.Quartely)
            {
                timeInMonths = CalculateMonth(transactionDate, numberInstallment, 90);

            }else if (termType == (int)TimeIntervalEnum.SemiAnnually)
            {
                timeInMonths = CalculateMonth(transactionDate, numberInstallment,180);

            }else if (termType == (int)TimeIntervalEnum.Yearly)
            {
                // 365 days per installment gives about 12.17 months per year instead of exactly
                // 12.
                timeInMonths = CalculateMonth(transactionDate, numberInstallment, 365);

            }

            return timeInMonths;
        }

        public static DateTime CalculateInstallmentDate(TimeIntervalEnum termType, DateTime transactionDate)
        {
            // AddMonths clamps the day to the target month's length, so Jan 31 plus one month
            // lands on the last day of February, and any unmatched term type returns
            // transactionDate unchanged.
            return termType switch
            {
                TimeIntervalEnum.Daily => transactionDate.AddDays(1),
                TimeIntervalEnum.Weekly => transactionDate.AddDays(7),
                TimeIntervalEnum.Fortnightly => transactionDate.AddDays(14),
                TimeIntervalEnum.MiddleMonth => transactionDate.AddDays(DatetimeHelper.GetLastDayOfMonth(transactionDate).Subtract(DatetimeHelper.GetFirstDayOfMonth(transactionDate)).TotalDays / 2),
                TimeIntervalEnum.Monthly => transactionDate.AddMonths(1),
                TimeIntervalEnum.EndOfMonth => DatetimeHelper.GetLastDayOfMonth(transactionDate.AddMonths(1)),
                TimeIntervalEnum.Half => transactionDate.AddMonths(1).AddDays(15),
                TimeIntervalEnum.Bimonthly => transactionDate.AddMonths(2),
                TimeIntervalEnum.Quartely => transactionDate.AddMonths(3),
                TimeIntervalEnum.SemiAnnually => transactionDate.AddMonths(6),
                TimeIntervalEnum.Yearly => transactionDate.AddYears(1),
                _ => transactionDate,
            };
        }
    }
}
