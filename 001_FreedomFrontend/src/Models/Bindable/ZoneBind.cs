/*
 * Holds a zone's id, name and tenant, plus an IsSelected flag, as a serializable bindable object.
 * It implements the zone, ITenant and selectable interfaces through this one set of properties.
 */
using Freedom.Utility.Bindable;
using System;
using Freedom.Utility.Models.InterfaceRTO;
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.Frontend.Models.Bindable { 
	[System.Serializable]
	public class ZoneBind: BindableBase, IZoneRTO, IZone, ITenant, ISelectable
	{
		#region Miembros de IZoneRTO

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

		string _name;
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				SetProperty(ref _name, value, "Name");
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

		/// <summary>
		/// Starts false, so a newly built zone is unselected until a list or the user sets it.
		/// </summary>
		bool _isSelected = false;
		public bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				SetProperty(ref _isSelected, value, "IsSelected");
			}
		}
		#endregion

	}
}
