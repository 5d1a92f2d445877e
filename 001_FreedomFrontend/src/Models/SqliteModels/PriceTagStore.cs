/*
 * One price tag list kept in the local store (SQLite) by the price tag screen, with the fields of
 * IPriceTagStore: Guid key, tenant, shop, user, date, display names and the tags as JSON.
 */
using Freedom.Frontend.Models.BaseEntitySqlite;
using SQLite;

namespace Freedom.Frontend.Models.SqliteModels {
	public class PriceTagStore : IPriceTagStore
	{
		[PrimaryKey]
		public Guid Id { get; set; }
		public int TenantId { get; set; }
		public int ShopId { get; set; }
		public Guid UserId { get; set; }
		public DateTime StoreDate { get; set; }
		public string UserName { get; set; }
		public string CompanyName { get; set; }
		public string ShopName { get; set; }
		public string JsonModel { get; set; }
	}
}
