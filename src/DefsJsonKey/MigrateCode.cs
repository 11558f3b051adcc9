namespace DefsJsonKey
{
	/// <summary>
	/// Holds the key used to read the migrate code from a server reply.
	/// </summary>
	public class MigrateCode {
		/*取得*/

		/// <summary>
		/// 引受コード
		/// </summary>
		public static readonly string MIGRATE_CODE = "migrateCode";

	}
}
