/*
 * One loan to a customer as the loan screen builds it: customer, account and person, capital, rate,
 * number of instalments, term and interest type codes, transaction and start dates, the operation
 * type, shop, box, user, employee and currency it is given in, and the capital, interest and total
 * the schedule works out.
 */
using Freedom.Utility.Bindable;
using System;

namespace Freedom.Frontend.Models.Bindable { 
	/// <summary>
	/// Marked serializable, so formatter-based serialization stores the private fields below, Guid
	/// and DateTime ones included.
	/// </summary>
	[System.Serializable]
	public class CustomerLoanBind: BindableBase
	{
		int _customerId;
		public int CustomerId
		{
			get
			{
				return _customerId;
			}
			set
			{
				SetProperty(ref _customerId, value, "CustomerId");
			}
		}

		/// <summary>
		/// CustomerAccountId and PersonId are stored apart from CustomerId. Nothing here checks
		/// that they belong together.
		/// </summary>
		int _customerAccountId;
		public int CustomerAccountId
		{
			get
			{
				return _customerAccountId;
			}
			set
			{
				SetProperty(ref _customerAccountId, value, "CustomerAccountId");
			}
		}

		int _personId;
		public int PersonId
		{
			get
			{
				return _personId;
			}
			set
			{
				SetProperty(ref _personId, value, "PersonId");
			}
		}

		string _personName;
		public string PersonName
		{
			get
			{
				return _personName;
			}
			set
			{
				SetProperty(ref _personName, value, "PersonName");
			}
		}

		/// <summary>
		/// Capital and TotalCapital are separate fields. Setting Capital to 1000 leaves
		/// TotalCapital at its old value until it is assigned.
		/// </summary>
		decimal _capital;
		public decimal Capital
		{
			get
			{
				return _capital;
			}
			set
			{
				SetProperty(ref _capital, value, "Capital");
			}
		}

		/// <summary>
		/// There is no range check, so a rate of 0 or below is stored as given.
		/// </summary>
		decimal _interestRate;
		public decimal InterestRate
		{
			get
			{
				return _interestRate;
			}
			set
			{
				SetProperty(ref _interestRate, value, "InterestRate");
			}
		}

		/// <summary>
		/// NumberInstallment is not checked, so 0 or a negative count is stored like any other int.
		/// </summary>
		int _numberInstallment;
		public int NumberInstallment
		{
			get
			{
				return _numberInstallment;
			}
			set
			{
				SetProperty(ref _numberInstallment, value, "NumberInstallment");
			}
		}

		/// <summary>
		/// TransactionDate and StartDate read DateTime.MinValue until set. Nothing here requires
		/// StartDate to come after TransactionDate.
		/// </summary>
		DateTime _transactionDate;
		public DateTime TransactionDate
		{
			get
			{
				return _transactionDate;
			}
			set
			{
				SetProperty(ref _transactionDate, value, "TransactionDate");
			}
		}

		DateTime _startDate;
		public DateTime StartDate
		{
			get
			{
				return _startDate;
			}
			set
			{
				SetProperty(ref _startDate, value, "StartDate");
			}
		}

		/// <summary>
		/// TermType and InterestType are plain int codes, and this class defines no valid values
		/// for them.
		/// </summary>
		int _termType;
		public int TermType
		{
			get
			{
				return _termType;
			}
			set
			{
				SetProperty(ref _termType, value, "TermType");
			}
		}

		int _interestType;
		public int InterestType
		{
			get
			{
				return _interestType;
			}
			set
			{
				SetProperty(ref _interestType, value, "InterestType");
			}
		}

		/// <summary>
		/// OperationTypeId is a plain int. Nothing here checks it against any list of operation
		/// types.
		/// </summary>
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

		int _shopId;
		public int ShopId
		{
			get
			{
				return _shopId;
			}
			set
			{
				SetProperty(ref _shopId, value, "ShopId");
			}
		}

		int _boxId;
		public int BoxId
		{
			get
			{
				return _boxId;
			}
			set
			{
				SetProperty(ref _boxId, value, "BoxId");
			}
		}

		/// <summary>
		/// UserId is a Guid kept as given; no new Guid is made here.
		/// </summary>
		Guid _userId;
		public Guid UserId
		{
			get
			{
				return _userId;
			}
			set
			{
				SetProperty(ref _userId, value, "UserId");
			}
		}

		int _employeeId;
		public int EmployeeId
		{
			get
			{
				return _employeeId;
			}
			set
			{
				SetProperty(ref _employeeId, value, "EmployeeId");
			}
		}

		/// <summary>
		/// MoneyId, MoneyName and Exchange are kept apart, so changing the currency id does not
		/// refresh its name or rate.
		/// </summary>
		int _moneyId;
		public int MoneyId
		{
			get
			{
				return _moneyId;
			}
			set
			{
				SetProperty(ref _moneyId, value, "MoneyId");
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

		decimal _exchange;
		public decimal Exchange
		{
			get
			{
				return _exchange;
			}
			set
			{
				SetProperty(ref _exchange, value, "Exchange");
			}
		}

		/// <summary>
		/// The three totals are stored, not worked out. With TotalCapital 1000 and TotalInterest
		/// 120, TotalAmount keeps whatever was last assigned until it is set to 1120.
		/// </summary>
		decimal _totalCapital;
		public decimal TotalCapital
		{
			get
			{
				return _totalCapital;
			}
			set
			{
				SetProperty(ref _totalCapital, value, "TotalCapital");
			}
		}

		decimal _totalInterest;
		public decimal TotalInterest
		{
			get
			{
				return _totalInterest;
			}
			set
			{
				SetProperty(ref _totalInterest, value, "TotalInterest");
			}
		}

		decimal _totalAmount;
		public decimal TotalAmount
		{
			get
			{
				return _totalAmount;
			}
			set
			{
				// As with every setter here, the name literal passed to SetProperty must follow
				// any rename of the property.
				SetProperty(ref _totalAmount, value, "TotalAmount");
			}
		}
	}
}
