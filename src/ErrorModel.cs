/*
 * Fills an error code and message from a response dictionary through the JsonObject getters, so a
 * missing message becomes an empty string and a missing code becomes 0; a null dictionary changes
 * nothing.
 */
using System.Collections.Generic;

public class ErrorModel: Model
{
	public ErrorModel()
	{
	}

	public int _error_code{get; private set;}
	public string _error_message{get; private set;}

	#region implemented abstract members of Model

	public override void DeSerialize (Dictionary<string, object> item)
	{
		if (item != null) {
			_error_message = JsonObject.GetStringForKey(item, DefsJsonKey.ErrorCode.ERROR_MESSAGE);
			_error_code = JsonObject.GetIntegerForKey(item, DefsJsonKey.ErrorCode.ERROR_CODE);
		}
	}
	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
	#endregion
}
