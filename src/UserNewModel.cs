/*
 * Reads a single integer id from the top-level USER_NEW_ID key; null input leaves it unchanged,
 * and Serialize returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using DefsJsonKey;

public class UserNewModel : Model
{
    public int _user_new_id { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            _user_new_id = JsonObject.GetIntegerForKey(item, PostUserNew.USER_NEW_ID);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
