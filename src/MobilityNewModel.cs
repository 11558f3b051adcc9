/*
 * Reads a single int id, keyed under DefsJsonKey.PostMobilityNew, from a response dictionary; a
 * null item leaves it at 0.
 */
using System.Collections.Generic;

public class MobilityNewModel : Model
{
    //!<カスタムMobility登録_ID>!<要求された名称
    public int _mobility_new_id { get; private set; }


    public MobilityNewModel()
    {
    }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            _mobility_new_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.PostMobilityNew.MOBILITY_NEW_ID);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
