/*
 * Holds one entry of a recorded motion's list, a float start time and an int motion id, filled by
 * DeSerialize from one dictionary; Serialize returns null.
 */
using System.Collections.Generic;

public class GetMobilityRecordedMotionListMotions : Model
{
    //!<録画したモーションList_MotionStartTime
    public float mobility_recordedMotionList_motions_motionStartTime { get; private set; }
    //!<録画したモーションList_Motion_ID
    public int mobility_recordedMotionList_motions_motion_Id { get; private set; }

    public GetMobilityRecordedMotionListMotions()
    {
    }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            // A null item leaves both values at 0. The start time is a float, so fractional values
            // are kept.
            mobility_recordedMotionList_motions_motionStartTime = JsonObject.GetFloatForKey(item, DefsJsonKey.Mobility.MOBILITY_RECORDEDMOTIONLIST_MOTIONS_MOTIONSTARTTIME);
            mobility_recordedMotionList_motions_motion_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Mobility.MOBILITY_RECORDEDMOTIONLIST_MOTIONS_MOTION_ID);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
