/*
 * Maps a user response onto flat properties: identity, country and language numbers, rank and
 * points, counters, a main mobility id, and a start position and rotation split into separate X, Y
 * and Z floats. DeSerialize accepts two response shapes: one with the full record nested under the
 * ItemData info key, and one carrying only the rank fields at the top level. Serialize returns
 * null.
 */
using UnityEngine;
using System.Collections.Generic;
using DefsJsonKey;

public class GetUserModel : Model
{
    public int user_Id { get; private set; }
    public string user_name { get; private set; }
    public int user_country_No { get; private set; }
    public int user_language_No { get; private set; }
    public string user_rank { get; private set; }
    public int user_rankup_point { get; private set; }
    public int user_point { get; private set; }
    public int user_mobility_count { get; private set; }
    public int user_copied_count { get; private set; }
    public int user_main_mobId { get; private set; }
    public float user_startPosition_X { get; private set; }
    public float user_startPosition_Y { get; private set; }
    public float user_startPosition_Z { get; private set; }
    public float user_startRotation_X { get; private set; }
    public float user_startRotation_Y { get; private set; }
    public float user_startRotation_Z { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            Dictionary<string, object> itemDics = new Dictionary<string, object>();
            itemDics = JsonObject.GetJsonDicForKey(item, ItemData.ITEMDATA_INFO);
            // Full shape: all sixteen properties are assigned from the nested record.
            if (itemDics != null)
            {
                user_Id = JsonObject.GetIntegerForKey(itemDics, User.User_ID);
                user_name = JsonObject.GetStringForKey(itemDics, User.User_NAME);
                user_country_No = JsonObject.GetIntegerForKey(itemDics, User.User_COUNTRY_NO);
                user_language_No = JsonObject.GetIntegerForKey(itemDics, User.User_LANGUAGE_NO);
                user_rank = JsonObject.GetStringForKey(itemDics, User.User_RANK);
                user_point = JsonObject.GetIntegerForKey(itemDics, User.User_POINT);
                user_rankup_point = JsonObject.GetIntegerForKey(itemDics, User.User_RANKUP_POINT);
                user_mobility_count = JsonObject.GetIntegerForKey(itemDics, User.User_MOBILTY_COUNT);
                user_copied_count = JsonObject.GetIntegerForKey(itemDics, User.User_COPIED_COUNT);
                user_main_mobId = JsonObject.GetIntegerForKey(itemDics, User.User_MAIN_MOBID);
                // Position and rotation are kept as separate floats; a caller rebuilds them as,
                // for example, new Vector3(user_startPosition_X, user_startPosition_Y,
                // user_startPosition_Z).
                user_startPosition_X = JsonObject.GetFloatForKey(itemDics, User.User_START_POSITION_X);
                user_startPosition_Y = JsonObject.GetFloatForKey(itemDics, User.User_START_POSITION_Y);
                user_startPosition_Z = JsonObject.GetFloatForKey(itemDics, User.User_START_POSITION_Z);
                user_startRotation_X = JsonObject.GetFloatForKey(itemDics, User.User_START_ROTATION_X);
                user_startRotation_Y = JsonObject.GetFloatForKey(itemDics, User.User_START_ROTATION_Y);
                user_startRotation_Z = JsonObject.GetFloatForKey(itemDics, User.User_START_ROTATION_Z);
            }
            else
            {
                // Fallback shape: only rank and rankup point are read from the top-level
                // dictionary, and the other fourteen properties keep their current values, which
                // are the defaults (0 or null) on a new object.
                user_rank = JsonObject.GetStringForKey(item, User.User_RANK);
                user_rankup_point = JsonObject.GetIntegerForKey(item, User.User_RANKUP_POINT);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
