/*
 * Holds one NG word string, read from the top level of the response under the NgWord key;
 * DeSerialize skips null input and Serialize returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetNgWordModle : Model {

	//初期化
	public GetNgWordModle ()
	{

	}

	//NGワードリストパース
	public string _ng_word   { get; private set; }	      

	//パースデータは型に依存
	public override void DeSerialize(Dictionary<string, object> item)
	{	

		if (item != null) 
		{	
			_ng_word = JsonObject.GetStringForKey (item, DefsJsonKey.NgWord.NG_WORD);

		}
	}

	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
}
