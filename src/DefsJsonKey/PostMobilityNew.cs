using UnityEngine;

namespace DefsJsonKey{
	//リザルトデフォルトキー
	public class PostMobilityNew{

		/// <summary>
		/// モビリティ作成母
		/// </summary>
		public static readonly string MOBILITY_NEW_ID = "id";

	}

}
