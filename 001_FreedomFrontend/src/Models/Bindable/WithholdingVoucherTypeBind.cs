/*
 * Holds an integer id and a name; both setters pass their value and property name to SetProperty.
 */
using Freedom.Utility.Bindable;
using System;


namespace Freedom.Frontend.Models.Bindable { 
	[System.Serializable]
	public class WithholdingVoucherTypeBind: BindableBase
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
	}
}
