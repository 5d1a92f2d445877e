/*
 * One pre-sale (sale order) parked in the local store (SQLite), with the same fields as
 * PreSaleStoreBind: Guid key, user, date, customer, box, currency, express flag, total, and the
 * header and lines as two JSON strings.
 */
using SQLite;

namespace Freedom.Frontend.Models.SqliteModels {
	public class PreSaleStore
	{
		[PrimaryKey]
		public Guid Id { get; set; }
		public Guid UserId { get; set; }
		public DateTime SaleDate { get; set; }
		public string Ruc { get; set; }
		public string CustomerName { get; set; }
		public int BoxId { get; set; }
		public string BoxName { get; set; }
		public int MoneyId { get; set; }
		public string MoneyName { get; set; }
		public bool IsExpress { get; set; }
		public decimal Total { get; set; }
		public string JsonModel { get; set; }
		public string JsonDetails { get; set; }
	}
}
