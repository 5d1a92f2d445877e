/*
 * The addresses kept in the local store (SQLite) for updating the program: where the installer is
 * downloaded from and where the latest version is checked. An empty value means the built-in
 * default.
 */
using SQLite;

namespace Freedom.Frontend.Models.SqliteModels {
	public class ApiUrlBase
	{
		[PrimaryKey]
		public Guid Id { get; set; }
		public string DeploymentEndPoint { get; set; }
		public string VersionCheckerEndPoint { get; set; }
	}
}
