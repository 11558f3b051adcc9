namespace DefsJsonKey{

	/// <summary>
	/// Holds the keys for country name and number in country replies.
	/// </summary>
	public class GetCountries {
		/// <summary>
		/// 国名
		/// </summary>
		public static readonly string COUNTRY_NAME = "countryName";
		/// <summary>
		/// 国番号
		/// </summary>
		public static readonly string COUNTRY_NO = "countryNo";
		
	}
}
