/*
 * Reads one child entry, an integer id and a name, from a dictionary; GetDnaModel creates one per
 * element of its children array, and a null element leaves the id 0 and the name null.
 */
using System.Collections.Generic;

public class GetDnaChildrenListModel: Model
{
	public GetDnaChildrenListModel()
	{
	}

	public int _dna_Children_ChildId{get; private set;}
	public string _dna_Children_ChildName{get; private set;}

	#region implemented abstract members of Model

	public override void DeSerialize (Dictionary<string, object> item)
	{
		if(item != null){
			_dna_Children_ChildId = JsonObject.GetIntegerForKey(item, DefsJsonKey.DnaMobId.DNA_CHILD_ID);
			_dna_Children_ChildName = JsonObject.GetStringForKey(item, DefsJsonKey.DnaMobId.DNA_CHILD_NAME);
		}
	}
	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
	#endregion
}
