/*
 * Holds one stored price tag record for a tenant and shop as a bindable object. The record holds a
 * Guid key, the user, the store date, display names for user, company and shop, and its data as a
 * JSON string. Each setter hands its value and property name to SetProperty.
 */
using Freedom.Utility.Bindable;
using System;
using Freedom.Frontend.Models.BaseEntitySqlite;
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.Frontend.Models.BindableSqlite {
	/// <summary>
	/// The interface is named with its full namespace. That ties it to the BaseEntitySqlite
	/// version, whatever the other imported namespaces contain.
	/// </summary>
	public class PriceTagStoreBind: BindableBase, Freedom.Frontend.Models.BaseEntitySqlite.IPriceTagStore
	{
		#region IPriceTagStore
		
		Guid _id;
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

		DateTime _storeDate;
		public DateTime StoreDate
		{
			get
			{
				return _storeDate;
			}
			set
			{
				SetProperty(ref _storeDate, value, "StoreDate");
			}
		}

		string _userName;
		public string UserName
		{
			get
			{
				return _userName;
			}
			set
			{
				SetProperty(ref _userName, value, "UserName");
			}
		}


		string _companyName;
		public string CompanyName
		{
			get
			{
				return _companyName;
			}
			set
			{
				SetProperty(ref _companyName, value, "CompanyName");
			}
		}

		string _shopName;
		public string ShopName
		{
			get
			{
				return _shopName;
			}
			set
			{
				SetProperty(ref _shopName, value, "ShopName");
			}
		}

		/// <summary>
		/// The JSON string is never parsed here. The name fields beside it are set separately and
		/// are not derived from it.
		/// </summary>
		string _jsonModel;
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
		#endregion
	}
}
