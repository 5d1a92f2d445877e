/*
 * Pairs a title with a description in a bindable object that is filled through its constructor.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.AllPurpose { 
	public class AttributeInfo : BindableBase
	{
		/// <summary>
		/// The constructor assigns through the properties rather than the fields, so construction
		/// goes through SetProperty just as later edits do.
		/// </summary>
		public AttributeInfo(string title, string description) {
			Title = title;
			Description = description;
		}

		#region Propertys
		string _title;
		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				SetProperty(ref _title, value, "Title");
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
		#endregion
	}
}
