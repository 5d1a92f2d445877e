/*
 * A sale order parked by the sale-order screen. It is kept in the pre-sale table: the screen
 * resumes parked orders from the pre-sale list (FollowPreSaleView) and then deletes the row it
 * took through the sale-order repository, so both must reach the same rows.
 */
using SQLite;

namespace Freedom.Frontend.Models.SqliteModels {
	[Table(nameof(PreSaleStore))]
	public class SaleOrderStore : PreSaleStore
	{
	}
}
