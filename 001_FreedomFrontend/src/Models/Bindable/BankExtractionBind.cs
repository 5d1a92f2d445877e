/*
 * One bank movement (a check or transfer) as the user enters it before it is saved: bank and account,
 * whether the check is deferred (null until the box is ticked or cleared), user, operation type,
 * posting and payment dates, check number, amount, payee, concept and status.
 */
using Freedom.Utility.Bindable;
using System;

namespace Freedom.Frontend.Models.Bindable { 
	/// <summary>
	/// Implements no entity interface, unlike the other bindable classes here, so none of the
	/// validators in this code take it directly. Its properties follow the same SetProperty
	/// pattern, with a literal name matching each property.
	/// </summary>
	[System.Serializable]
	public class BankExtractionBind: BindableBase
	{
		int _id;
		public int Id
		{
			get
			{
				return _id;
			}
			set
			{
				SetProperty(ref _id, value, "Id");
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

		int _bankId;
		public int BankId
		{
			get
			{
				return _bankId;
			}
			set
			{
				SetProperty(ref _bankId, value, "BankId");
			}
		}

		/// <summary>
		/// Because the field is bool?, code reading it must handle the null case; a plain if test
		/// on it will not compile without a null check or a comparison such as == true.
		/// </summary>
		bool? _isDeferredCheck;
		public bool? IsDeferredCheck
		{
			get
			{
				return _isDeferredCheck;
			}
			set
			{
				SetProperty(ref _isDeferredCheck, value, "IsDeferredCheck");
			}
		}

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
		/// PostedDate and PaymentDate both start at DateTime.MinValue, and the class does not tie
		/// one to the other.
		/// </summary>
		DateTime _postedDate;
		public DateTime PostedDate
		{
			get
			{
				return _postedDate;
			}
			set
			{
				SetProperty(ref _postedDate, value, "PostedDate");
			}
		}

		DateTime _paymentDate;
		public DateTime PaymentDate
		{
			get
			{
				return _paymentDate;
			}
			set
			{
				SetProperty(ref _paymentDate, value, "PaymentDate");
			}
		}

		/// <summary>
		/// CheckNumber is a long, so check numbers beyond int's 2,147,483,647 still fit.
		/// </summary>
		long _checkNumber;
		public long CheckNumber
		{
			get
			{
				return _checkNumber;
			}
			set
			{
				SetProperty(ref _checkNumber, value, "CheckNumber");
			}
		}

		/// <summary>
		/// Amount is a decimal with no sign rule here, so any limit on it comes from outside this
		/// class.
		/// </summary>
		decimal _amount;
		public decimal Amount
		{
			get
			{
				return _amount;
			}
			set
			{
				SetProperty(ref _amount, value, "Amount");
			}
		}

		string _payee;
		public string Payee
		{
			get
			{
				return _payee;
			}
			set
			{
				SetProperty(ref _payee, value, "Payee");
			}
		}

		string _concept;
		public string Concept
		{
			get
			{
				return _concept;
			}
			set
			{
				SetProperty(ref _concept, value, "Concept");
			}
		}

		/// <summary>
		/// Status is a plain bool, unlike IsDeferredCheck, so it starts as false and never holds an
		/// unset state.
		/// </summary>
		bool _status;
		public bool Status
		{
			get
			{
				return _status;
			}
			set
			{
				SetProperty(ref _status, value, "Status");
			}
		}
	}
}
