/*
 * One sale parked in the local store (SQLite): its Guid key, user, date, customer, box, currency,
 * express flag and total, with the sale header and its lines kept as two JSON strings.
 */
using SQLite;

namespace Freedom.Frontend.Models.SqliteModels {
	public class SaleStore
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
