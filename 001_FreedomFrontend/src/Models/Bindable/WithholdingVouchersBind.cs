/*
 * Holds a withholding voucher's id, tenant, code, description, taxpayer status key and tax type as
 * a serializable bindable object. One instance meets both IWithholdingVoucherRTO and
 * IWithholdingVoucher, so the same object can go wherever either shape is expected.
 */
using Freedom.Utility.Bindable;
using System;
using Freedom.Utility.Models.InterfaceRTO;
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.Frontend.Models.Bindable { 
	[System.Serializable]
	public class WithholdingVouchersBind: BindableBase, IWithholdingVoucherRTO, IWithholdingVoucher
	{
		#region Miembros de IWithholdingVoucherRTO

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

		string _code;
		public string Code
		{
			get
			{
				return _code;
			}
			set
			{
				SetProperty(ref _code, value, "Code");
			}
		}

		string _description;
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				SetProperty(ref _description, value, "Description");
			}
		}

		/// <summary>
		/// Only the integer key of the status is stored, so an unset status reads as 0 rather than
		/// null.
		/// </summary>
		int _taxPayerStatusId;
		public int TaxPayerStatusId
		{
			get
			{
				return _taxPayerStatusId;
			}
			set
			{
				SetProperty(ref _taxPayerStatusId, value, "TaxPayerStatusId");
			}
		}

		string _taxType;
		public string TaxType
		{
			get
			{
				return _taxType;
			}
			set
			{
				SetProperty(ref _taxType, value, "TaxType");
			}
		}
		#endregion

	}
}
