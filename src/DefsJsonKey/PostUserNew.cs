using UnityEngine;

namespace DefsJsonKey{
	//リザルトデフォルトキー
	public class PostUserNew{

		/// <summary>
		/// ユーザID
		/// </summary>
		public static readonly string USER_NEW_ID = "id";

	}
}
