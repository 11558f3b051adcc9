namespace DefsJsonKey{
	//リザルトデフォルトキー
	public class PostUserUpdate{


		/// <summary>
		/// ランクアップ
		/// </summary>
		public static readonly string USER_UPDATE_RANK = "rank";
		
		/// <summary>
		/// ランク上がるのに必要数
		/// </summary>
		public static readonly string USER_UPDATE_RANKUPPOINT = "rankupPoint";

	}
}
