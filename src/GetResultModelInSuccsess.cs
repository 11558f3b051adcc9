/*
 * Reads the result code and message from a nested dictionary stored under the Result status key,
 * unlike GetResultModel, which reads the same keys from the top level.
 */
using UnityEngine;
using System.Collections.Generic;

using DefsJsonKey;

public class GetResultModelInSuccsess : Model {

    public int result_code { get; private set; }
    public string result_message { get; private set; }
    public List<object> result_list { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null) {
            Dictionary<string, object> itemDics = new Dictionary<string, object>();
            itemDics = JsonObject.GetJsonDicForKey(item, Result.RESULT_STATUS);
            // If the status object is absent, the code stays 0 and the message null on a new
            // instance.
            if (itemDics != null) {
                result_code = JsonObject.GetIntegerForKey(itemDics, Result.RESULT_CODE);
                result_message = JsonObject.GetStringForKey(itemDics, Result.RESULT_MESSAGE);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
