/*
 * One login kept in the local store: its key, when it was last used and the endpoint used.
 */
using System;

namespace Freedom.Frontend.Models.InterfaceEntitySqlite {
	public interface ILoginHistory
	{
		Guid Id { get; set; }
		DateTime LastDateAccess { get; set; }
		string EndPoint { get; set; }
	}
}
