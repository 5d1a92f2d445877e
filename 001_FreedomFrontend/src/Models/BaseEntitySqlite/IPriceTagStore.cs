/*
 * One price tag batch kept in the local store for a tenant and shop: key, user, date, display
 * names and the batch as JSON.
 */
using System;

namespace Freedom.Frontend.Models.BaseEntitySqlite {
	public interface IPriceTagStore
	{
		Guid Id { get; set; }
		int TenantId { get; set; }
		int ShopId { get; set; }
		Guid UserId { get; set; }
		DateTime StoreDate { get; set; }
		string UserName { get; set; }
		string CompanyName { get; set; }
		string ShopName { get; set; }
		string JsonModel { get; set; }
	}
}
