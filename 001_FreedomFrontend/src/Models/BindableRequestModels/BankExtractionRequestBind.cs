/*
 * Holds the filter for a bank extraction query: tenant, date range, operation type, bank account,
 * paging and a check number range. It also holds display names for the bank, holder, currency and
 * operation type. Every setter passes its value and property name to SetProperty, so a bound
 * filter form and this object stay in step.
 */
using Freedom.Utility.Bindable;
using Freedom.Frontend.Models.AllPurpose;

namespace Freedom.Frontend.Models.BindableRequestModels { 
	public class BankExtractionRequestBind: BindableBase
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
		/// The date bounds are strings rather than DateTime, so whatever text a view binds in is
		/// stored as given. Nothing here parses the dates or checks that SinceDate comes before
		/// UntilDate.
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

		int _operationTypeId;
		public int OperationTypeId
		{
			get
			{
				return _operationTypeId;
			}
			set
			{
				SetProperty(ref _operationTypeId, value, "OperationTypeId");
			}
		}

		/// <summary>
		/// BankAccountId and BankAccountNumber are set independently; nothing here keeps them
		/// describing the same account.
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
		/// Paging values are strings as well, so an empty or non-numeric OffSet or Limit is
		/// accepted here unchanged.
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

		string _operationTypeName;
		public string OperationTypeName
		{
			get
			{
				return _operationTypeName;
			}
			set
			{
				SetProperty(ref _operationTypeName, value, "OperationTypeName");
			}
		}

		/// <summary>
		/// The check number range is free text with no ordering check, so a Since value above Until
		/// is held as entered.
		/// </summary>
		string _checkNumberSince;
		public string CheckNumberSince
		{
			get
			{
				return _checkNumberSince;
			}
			set
			{
				SetProperty(ref _checkNumberSince, value, "CheckNumberSince");
			}
		}

		string _checkNumberUntil;
		public string CheckNumberUntil
		{
			get
			{
				return _checkNumberUntil;
			}
			set
			{
				SetProperty(ref _checkNumberUntil, value, "CheckNumberUntil");
			}
		}
	}
}
