/*
 * Holds the filter for a bank statement query: tenant, date range, bank account, paging, and
 * display names for the bank, holder and currency. It matches the extraction filter minus
 * operation type and check number range. Each setter hands its value and property name to
 * SetProperty.
 */
using Freedom.Utility.Bindable;
using Freedom.Frontend.Models.AllPurpose;

namespace Freedom.Frontend.Models.BindableRequestModels { 
	public class BankStatementRequestBind: BindableBase
	{
		int _tenantId;
		public int TenantId
		{
			get
			{
				return _tenantId;
			}
			set
			{
				SetProperty(ref _tenantId, value, "TenantId");
			}
		}

		/// <summary>
		/// Dates are stored as bound text and are not parsed here, so a reversed or malformed range
		/// is kept as given.
		/// </summary>
		string _sinceDate;
		public string SinceDate
		{
			get
			{
				return _sinceDate;
			}
			set
			{
				SetProperty(ref _sinceDate, value, "SinceDate");
			}
		}

		string _untilDate;
		public string UntilDate
		{
			get
			{
				return _untilDate;
			}
			set
			{
				SetProperty(ref _untilDate, value, "UntilDate");
			}
		}

		/// <summary>
		/// An unset account id reads as 0, since int cannot be null.
		/// </summary>
		int _bankAccountId;
		public int BankAccountId
		{
			get
			{
				return _bankAccountId;
			}
			set
			{
				SetProperty(ref _bankAccountId, value, "BankAccountId");
			}
		}

		string _bankAccountNumber;
		public string BankAccountNumber
		{
			get
			{
				return _bankAccountNumber;
			}
			set
			{
				SetProperty(ref _bankAccountNumber, value, "BankAccountNumber");
			}
		}
		/// <summary>
		/// OffSet and Limit are strings, so a null or blank value stays null or blank here rather
		/// than becoming 0.
		/// </summary>
		string _offSet;
		public string OffSet
		{
			get
			{
				return _offSet;
			}
			set
			{
				SetProperty(ref _offSet, value, "OffSet");
			}
		}

		string _limit;
		public string Limit
		{
			get
			{
				return _limit;
			}
			set
			{
				SetProperty(ref _limit, value, "Limit");
			}
		}

		string _bankName;
		public string BankName
		{
			get
			{
				return _bankName;
			}
			set
			{
				SetProperty(ref _bankName, value, "BankName");
			}
		}

		string _accountHolder;
		public string AccountHolder
		{
			get
			{
				return _accountHolder;
			}
			set
			{
				SetProperty(ref _accountHolder, value, "AccountHolder");
			}
		}

		string _moneyName;
		public string MoneyName
		{
			get
			{
				return _moneyName;
			}
			set
			{
				SetProperty(ref _moneyName, value, "MoneyName");
			}
		}



	}
}
