using UnityEngine;

namespace DefsJsonKey{
	//リザルトデフォルトキー
	public class PostRecordingNew{

		/// <summary>
		/// モビルモID
		/// </summary>
		public static readonly string RECORDING_NEW_ID = "id";
	}

}
