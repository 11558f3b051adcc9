/*
 * Reads a single integer id from the top-level RECORDING_NEW_ID key; null input leaves it at its
 * current value, and Serialize returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using DefsJsonKey;

public class RecordingNewModel : Model
{
    public int _recording_new_id { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            _recording_new_id = JsonObject.GetIntegerForKey(item, PostRecordingNew.RECORDING_NEW_ID);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
