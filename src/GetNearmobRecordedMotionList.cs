/*
 * Reads one recorded motion entry for a nearmob: an id, a string field, a starting position and
 * rotation as separate floats, and a nested array of timed motion steps.
 * GetNearmobRecordedMotionList.DeSerialize reads the flat fields first. It then builds one
 * GetNearmobRecordedMotionListMotions per element of the nested array and hands that element to
 * the child's DeSerialize, keeping array order. Both types return null from Serialize.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetNearmobRecordedMotionList : Model
{
	public GetNearmobRecordedMotionList()
	{
	}

	public int nearmob_recordedMotionList_recorded_Id { get; private set; }
	public string nearmob_recordedMotionList_recorded_Data { get; private set; }
	public float nearmob_recordedMotionList_startPoint_X { get; private set; }
	public float nearmob_recordedMotionList_startPoint_Y { get; private set; }
	public float nearmob_recordedMotionList_startPoint_Z { get; private set; }
	public float nearmob_recordedMotionList_startRotation_X { get; private set; }
	public float nearmob_recordedMotionList_startRotation_Y { get; private set; }
	public float nearmob_recordedMotionList_startRotation_Z { get; private set; }
	/// <summary>
	/// Keeps the steps in the same order as the JSON array, so index i here is element i of the
	/// motions array.
	/// </summary>
	public List<GetNearmobRecordedMotionListMotions> _nearmob_recordedMotionList_motionsData { get; private set; }

	public override void DeSerialize(Dictionary<string, object> item)
	{
		if (item != null)
		{
			nearmob_recordedMotionList_recorded_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_RECORDED_ID);
			nearmob_recordedMotionList_recorded_Data = JsonObject.GetStringForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_RECORDED_DATE);
			nearmob_recordedMotionList_startPoint_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTPOINT_X);
			nearmob_recordedMotionList_startPoint_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTPOINT_Y);
			nearmob_recordedMotionList_startPoint_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTPOINT_Z);
			nearmob_recordedMotionList_startRotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTROTATE_X);
			nearmob_recordedMotionList_startRotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTROTATE_Y);
			nearmob_recordedMotionList_startRotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTROTATE_Z);

			// A new list replaces any earlier one on every non-null call, so deserializing twice
			// does not append duplicate steps.
			_nearmob_recordedMotionList_motionsData = new List<GetNearmobRecordedMotionListMotions>();
			List<Dictionary<string,object>> nearmob_recordedMotionList_motionsData = JsonObject.GetListJsonDicForKey(item,DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_MOTIONS);
			// Each element becomes its own model. A null element still adds an entry, since the
			// child's DeSerialize skips null input and leaves its values at 0.
			for (int i = 0; i < nearmob_recordedMotionList_motionsData.Count; i++)
			{
				GetNearmobRecordedMotionListMotions listMotions = new GetNearmobRecordedMotionListMotions();
				listMotions.DeSerialize(nearmob_recordedMotionList_motionsData[i]);
				_nearmob_recordedMotionList_motionsData.Add(listMotions);
			}
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}

/// <summary>
/// One step in the recorded motion: a float start time and an integer motion number, read from one
/// element of the motions array.
/// </summary>
public class GetNearmobRecordedMotionListMotions : Model
{
	public GetNearmobRecordedMotionListMotions()
	{
	}

	public float nearmob_recordedMotionList_motions_motionStartTime { get; private set; }
	public int nearmob_recordedMotionList_motions_motion_num { get; private set; }

	public override void DeSerialize(Dictionary<string, object> item)
	{
		if (item != null)
		{
			nearmob_recordedMotionList_motions_motionStartTime = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_MOTIONS_MOTIONSTARTTIME);
			nearmob_recordedMotionList_motions_motion_num = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_MOTIONS_MOTION_NUM);
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
