/*
 * Describes one deadline option: an integer id, a KeyLang string, a display name and a DayValue
 * count, each stored through SetProperty.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.AllPurpose { 
	public class DeadlineType: BindableBase
	{
		int _id;
		public int Id { 
			get { 
				return _id;
			}
			set { 
				SetProperty(ref _id, value, "Id");
			}
		}

		string _keyLang;
		public string KeyLang 
		{
			get
			{
				return _keyLang;
			}
			set
			{
				SetProperty(ref _keyLang, value, "KeyLang");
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

		/// <summary>
		/// DayValue is an int, so an unset value is 0; nothing here rejects negative values.
		/// </summary>
		int _dayValue;
		public int DayValue
		{
			get
			{
				return _dayValue;
			}
			set
			{
				SetProperty(ref _dayValue, value, "DayValue");
			}
		}

	}
}
