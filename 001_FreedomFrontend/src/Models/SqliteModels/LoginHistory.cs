/*
 * One past login kept in the local store (SQLite), the stored form of LoginHistoryBind: Guid key,
 * last access time, the server endpoint, and the email, password and remember choice.
 */
using SQLite;

namespace Freedom.Frontend.Models.SqliteModels {
	public class LoginHistory
	{
		[PrimaryKey]
		public Guid Id { get; set; }
		public DateTime LastDateAccess { get; set; }
		public string EndPoint { get; set; }
		public string Email { get; set; }
		public string Password { get; set; }
		public bool IsRemember { get; set; }
	}
}
