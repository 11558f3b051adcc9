/*
 * Holds one motion step of a recording: DeSerialize copies its start time, kept as a string, and
 * its motion id, and GetRecordingModel creates one of these for each motion entry.
 */
using UnityEngine;
using System.Collections.Generic;
using DefsJsonKey;

public class GetRecordingModelMotions : Model
{
    public string recording_motions_motionstartTime { get; private set; }
    public int recording_motions_motion_Id { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            recording_motions_motionstartTime = JsonObject.GetStringForKey(item, Recording.RECORDING_MOTIONS_MOTIONSTARTTIME);
            recording_motions_motion_Id = JsonObject.GetIntegerForKey(item, Recording.RECORDING_MOTION_ID);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
