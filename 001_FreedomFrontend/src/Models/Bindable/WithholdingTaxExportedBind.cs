/*
 * Holds four integer keys as a serializable object that implements IWithholdingTaxExported: its
 * own id, a tenant's, a purchase's and a purchase withholding tax's. Each property keeps its value
 * in a private field and passes that field, the new value and its own name to SetProperty.
 */
using Freedom.Utility.Bindable;
using System;
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.Frontend.Models.Bindable { 
	[System.Serializable]
	public class WithholdingTaxExportedBind: BindableBase, IWithholdingTaxExported
	{
		#region Miembros de IWithholdingTaxExported

		int _id;
		public int Id
		{
			get
			{
				return _id;
			}
			set
			{
				// The name is passed to SetProperty as a literal string, so it must match the
				// property name; if Id were renamed without updating the string, the change would
				// be reported under the old name.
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

		int _purchaseId;
		public int PurchaseId
		{
			get
			{
				return _purchaseId;
			}
			set
			{
				SetProperty(ref _purchaseId, value, "PurchaseId");
			}
		}

		int _purchaseWithHoldingTaxId;
		public int PurchaseWithHoldingTaxId
		{
			get
			{
				return _purchaseWithHoldingTaxId;
			}
			set
			{
				SetProperty(ref _purchaseWithHoldingTaxId, value, "PurchaseWithHoldingTaxId");
			}
		}

		#endregion
	}
}
