/*
 * Reads one recording from a response whose fields sit in a nested dictionary under the ItemData
 * info key. It copies the id, the data string and the start point coordinates, then builds one
 * GetRecordingModelMotions per motion entry, keeping the entries' order. Serialize returns null,
 * so the model only goes from JSON to fields.
 */
using UnityEngine;
using System.Collections.Generic;
using DefsJsonKey;

public class GetRecordingModel : Model
{
    public int recording_recorded_Id { get; private set; }
    public string recording_recorded_Data { get; private set; }
    public float recording_startPoint_X { get; private set; }
    public float recording_startPoint_Y { get; private set; }
    public float recording_startPoint_Z { get; private set; }
    public List<GetRecordingModelMotions> recording_motions_list { get; private set; }
    /// <summary>
    /// Starts as an empty list and is not filled by DeSerialize.
    /// </summary>
    public List<object> recording_item_motions_list = new List<object>();

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            Dictionary<string, object> itemDics = new Dictionary<string, object>();
            itemDics = JsonObject.GetJsonDicForKey(item, ItemData.ITEMDATA_INFO);
            // When the nested dictionary is missing nothing is assigned, so recording_motions_list
            // stays null on a new object and callers must check it before iterating.
            if (itemDics != null)
            {
                recording_recorded_Id = JsonObject.GetIntegerForKey(itemDics, Recording.RECORDING_RECORDED_ID);
                recording_recorded_Data = JsonObject.GetStringForKey(itemDics, Recording.RECORDING_RECORDED_DATA);
                recording_startPoint_X = JsonObject.GetFloatForKey(itemDics, Recording.RECORDING_STARTPOINT_X);
                recording_startPoint_Y = JsonObject.GetFloatForKey(itemDics, Recording.RECORDING_STARTPOINT_Y);
                recording_startPoint_Z = JsonObject.GetFloatForKey(itemDics, Recording.RECORDING_STARTPOINT_Z);
                // Created fresh before the loop, so a repeated DeSerialize replaces the earlier
                // motions instead of adding to them.
                recording_motions_list = new List<GetRecordingModelMotions>();
                List<Dictionary<string, object>> itemMotinoList = JsonObject.GetListJsonDicForKey(itemDics, Recording.RECORDING_MOTIONS_INFO);
                for (int i = 0; i < itemMotinoList.Count; i++)
                {
                    GetRecordingModelMotions recordingMotionInfo = new GetRecordingModelMotions();
                    recordingMotionInfo.DeSerialize(itemMotinoList[i]);
                    recording_motions_list.Add(recordingMotionInfo);
                }
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
