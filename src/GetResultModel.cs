/*
 * Reads a result code and message from the top level of a response dictionary, while
 * GetResultModelInSuccsess reads the same keys one level deeper; null input leaves both fields
 * unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

using DefsJsonKey;

public class GetResultModel : Model {

    public int result_code { get; private set; }
    public string result_message { get; private set; }
    public List<object> result_list { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null) {

            result_code = JsonObject.GetIntegerForKey(item, Result.RESULT_CODE);
            result_message = JsonObject.GetStringForKey(item, Result.RESULT_MESSAGE);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
