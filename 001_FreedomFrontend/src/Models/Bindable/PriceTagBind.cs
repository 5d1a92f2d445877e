/*
 * One row of the price tag list: the product code and name, the currency symbol, the sale price with
 * its decimal places, how many tags to print, and a key that finds the row in the grid.
 */
using Freedom.Utility.Bindable;
using System;

namespace Freedom.Frontend.Models.Bindable { 
	[System.Serializable]
	public class PriceTagBind: BindableBase
	{
		Guid _rowId;
		public Guid RowId
		{
			get
			{
				return _rowId;
			}
			set
			{
				SetProperty(ref _rowId, value, "RowId");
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

		string _moneySymbol;
		public string MoneySymbol
		{
			get
			{
				return _moneySymbol;
			}
			set
			{
				SetProperty(ref _moneySymbol, value, "MoneySymbol");
			}
		}

		decimal _salePrice;
		public decimal SalePrice
		{
			get
			{
				return _salePrice;
			}
			set
			{
				SetProperty(ref _salePrice, value, "SalePrice");
			}
		}

		int _decimalPlaces;
		public int DecimalPlaces
		{
			get
			{
				return _decimalPlaces;
			}
			set
			{
				SetProperty(ref _decimalPlaces, value, "DecimalPlaces");
			}
		}

		int _quantity;
		public int Quantity
		{
			get
			{
				return _quantity;
			}
			set
			{
				SetProperty(ref _quantity, value, "Quantity");
			}
		}
	}
}
