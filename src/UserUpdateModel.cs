/*
 * Reads a rank string and a rank-up point integer from the top level of the dictionary using the
 * PostUserUpdate keys; unlike GetUserModel it looks for no nested record, and Serialize returns
 * null.
 */
using UnityEngine;
using System.Collections.Generic;
using DefsJsonKey;

public class UserUpdateModel : Model
{
    public string _user_update_rank { get; private set; }
    public int _user_update_rankupPoint { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            _user_update_rank = JsonObject.GetStringForKey(item, PostUserUpdate.USER_UPDATE_RANK);
            _user_update_rankupPoint = JsonObject.GetIntegerForKey(item, PostUserUpdate.USER_UPDATE_RANKUPPOINT);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
