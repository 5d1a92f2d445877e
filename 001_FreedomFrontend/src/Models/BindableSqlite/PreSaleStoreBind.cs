/*
 * Holds one stored pre-sale as a bindable object: its Guid key, user, sale date, customer, box,
 * currency, express flag and total, plus two JSON strings. Unlike the other store models, it
 * implements no interface and is not marked serializable.
 */
using Freedom.Utility.Bindable;
using System;
using Freedom.Frontend.Models.BaseEntitySqlite;

namespace Freedom.Frontend.Models.BindableSqlite { 
	public class PreSaleStoreBind : BindableBase
	{
		#region IPreSaleStore
		private Guid _id;
		public Guid Id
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

		private Guid _userId;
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

		private DateTime _saleDate;
		public DateTime SaleDate
		{
			get
			{
				return _saleDate;
			}
			set
			{
				SetProperty(ref _saleDate, value, "SaleDate");
			}
		}

		private string _ruc;
		public string Ruc
		{
			get
			{
				return _ruc;
			}
			set
			{
				SetProperty(ref _ruc, value, "Ruc");
			}
		}

		private string _customerName;
		public string CustomerName
		{
			get
			{
				return _customerName;
			}
			set
			{
				SetProperty(ref _customerName, value, "CustomerName");
			}
		}

		/// <summary>
		/// Box, currency and customer are each held as both a key and a display name. The two are
		/// set independently, so nothing here keeps a name in step with its id.
		/// </summary>
		private int _boxId;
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

		private string _boxName;
		public string BoxName
		{
			get
			{
				return _boxName;
			}
			set
			{
				SetProperty(ref _boxName, value, "BoxName");
			}
		}

		private int _moneyId;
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

		private bool _isExpress;
		public bool IsExpress
		{
			get
			{
				return _isExpress;
			}
			set
			{
				SetProperty(ref _isExpress, value, "IsExpress");
			}
		}

		/// <summary>
		/// Total is held as its own decimal and is never recomputed from JsonDetails, so it reads
		/// whatever was last assigned.
		/// </summary>
		private decimal _total;
		public decimal Total
		{
			get
			{
				return _total;
			}
			set
			{
				SetProperty(ref _total, value, "Total");
			}
		}

		private string _moneyName;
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

		/// <summary>
		/// JsonModel and JsonDetails are plain strings that this class neither parses nor
		/// validates, so only the code that fills and reads them fixes their format.
		/// </summary>
		private string _jsonModel;
		public string JsonModel
		{
			get
			{
				return _jsonModel;
			}
			set
			{
				SetProperty(ref _jsonModel, value, "JsonModel");
			}
		}

		private string _jsonDetails;
		public string JsonDetails
		{
			get
			{
				return _jsonDetails;
			}
			set
			{
				SetProperty(ref _jsonDetails, value, "JsonDetails");
			}
		}
		#endregion
	}

}
