/*
 * Holds one saved login entry: a Guid key, the last access time, the endpoint used, and the email,
 * password and remember choice. It implements both ILoginHistory and ILogin, so the same object
 * serves as a history row and as login input.
 */
using Freedom.Utility.Bindable;
using Freedom.Frontend.Models.InterfaceEntitySqlite;
using Freedom.Utility.RequestBase;
using System;

namespace Freedom.Frontend.Models.BindableSqlite {
	[System.Serializable]
	public class LoginHistoryBind : BindableBase, ILoginHistory, ILogin
	{
		#region ILoginHistory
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

		/// <summary>
		/// DateTime is a value type, so an unset entry reads as DateTime.MinValue rather than null.
		/// </summary>
		private DateTime _lastDateAccess;
		public DateTime LastDateAccess
		{
			get
			{
				return _lastDateAccess;
			}
			set
			{
				SetProperty(ref _lastDateAccess, value, "LastDateAccess");
			}
		}


		private string _endPoint;
		public string EndPoint
		{
			get
			{
				return _endPoint;
			}
			set
			{
				SetProperty(ref _endPoint, value, "EndPoint");
			}
		}

		#endregion



		#region ILogin

		private string _password;
		public string Password
		{
			get
			{
				return _password;
			}
			set
			{
				SetProperty(ref _password, value, "Password");
			}
		}

		private string _email;
		public string Email
		{
			get
			{
				return _email;
			}
			set
			{
				SetProperty(ref _email, value, "Email");
			}
		}

		private bool _isRemember = false;
		public bool IsRemember
		{
			get
			{
				return _isRemember;
			}
			set
			{
				SetProperty(ref _isRemember, value, "IsRemember");
			}
		}
		#endregion

	}

}
