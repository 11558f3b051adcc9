/*
 * Holds one recorded motion of a mobility: an int id, a data string, a start point as X, Y, Z
 * floats, and a list of timed motion entries. DeSerialize reads the scalar fields first. It then
 * builds the list by running each nested dictionary through
 * GetMobilityRecordedMotionListMotions.DeSerialize.
 */
using System.Collections.Generic;

public class GetMobilityRecordedMotionList : Model
{
    //!<録画したモーションList_ID
    public int mobility_recordedMotionList_recorded_Id { get; private set; }
    //!<録画したモーションList_Data
    public string mobility_recordedMotionList_recorded_Data { get; private set; }
    //!<録画したモーションList_StartPoint_X
    public float mobility_recordedMotionList_startPoint_X { get; private set; }
    //!<録画したモーションList_StartPoint_Y
    public float mobility_recordedMotionList_startPoint_Y { get; private set; }
    //!<録画したモーションList_StartPoint_Z
    public float mobility_recordedMotionList_startPoint_Z { get; private set; }

    /// <summary>
    /// Filled only inside DeSerialize, which replaces it with a new list on each call. On a fresh
    /// object it stays null until DeSerialize runs with a non-null item.
    /// </summary>
    public List<GetMobilityRecordedMotionListMotions> _mobility_recordedMotionList_motionsData { get; private set; }

    public GetMobilityRecordedMotionList()
    {
    }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            mobility_recordedMotionList_recorded_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Mobility.MOBILITY_RECORDEDMOTIONLIST_RECORDED_ID);
            mobility_recordedMotionList_recorded_Data = JsonObject.GetStringForKey(item, DefsJsonKey.Mobility.MOBILITY_RECORDEDMOTIONLIST_RECORDED_DATA);
            mobility_recordedMotionList_startPoint_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Mobility.MOBILITY_RECORDEDMOTIONLIST_STARTPOINT_X);
            mobility_recordedMotionList_startPoint_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Mobility.MOBILITY_RECORDEDMOTIONLIST_STARTPOINT_Y);
            mobility_recordedMotionList_startPoint_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Mobility.MOBILITY_RECORDEDMOTIONLIST_STARTPOINT_Z);

            // Because the list is created before the loop, a second call replaces the earlier
            // entries rather than appending to them.
            _mobility_recordedMotionList_motionsData = new List<GetMobilityRecordedMotionListMotions>();
            // The loop assumes a list comes back.
            List<Dictionary<string, object>> motionList = JsonObject.GetListJsonDicForKey(item, DefsJsonKey.Mobility.MOBILITY_RECORDEDMOTIONLIST_MOTIONS);
            // Element order follows the JSON list: three dictionaries give three entries at
            // indexes 0, 1 and 2.
            for (int i = 0; i < motionList.Count; i++)
            {
                var element = new GetMobilityRecordedMotionListMotions();
                element.DeSerialize(motionList[i]);
                _mobility_recordedMotionList_motionsData.Add(element);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        // Returns null; this model is only read from JSON.
        return null;
    }
}
