/*
 * Deserializes a DNA record whose fields sit under a nested info object rather than at the top
 * level: parent and mob ids and names, plus child entries built as one GetDnaChildrenListModel per
 * array element.
 */
using System.Collections.Generic;

public class GetDnaModel: Model
{
	public GetDnaModel()
	{
	}

	public int _dna_ParentId{get; private set;}
	public string _dna_ParentName{get; private set;}
	public int _dna_MobId{get; private set;}
	public string _dna_MobName{get; private set;}
	public List<GetDnaChildrenListModel> _dna_children_list{ private set; get;}

	#region implemented abstract members of Model

	public override void DeSerialize (Dictionary<string, object> itemElement)
	{
		if(itemElement != null){
			var itemElementInfo = new Dictionary<string, object>();
			itemElementInfo = JsonObject.GetJsonDicForKey(itemElement, DefsJsonKey.ItemData.ITEMDATA_INFO);
			// If the info object is missing nothing is assigned, so on a fresh instance the
			// children list stays null rather than empty.
			if(itemElementInfo != null){
				_dna_ParentId = JsonObject.GetIntegerForKey(itemElementInfo, DefsJsonKey.DnaMobId.DNA_PARENT_ID);
				_dna_ParentName = JsonObject.GetStringForKey(itemElementInfo, DefsJsonKey.DnaMobId.DNA_PARENT_NAME);

				_dna_MobId = JsonObject.GetIntegerForKey(itemElementInfo, DefsJsonKey.DnaMobId.DNA_MOB_ID);
				_dna_MobName = JsonObject.GetStringForKey(itemElementInfo, DefsJsonKey.DnaMobId.DNA_MOB_NAME);
				
				_dna_children_list = new List<GetDnaChildrenListModel>();
				// The list length matches the array length, because GetListJsonDicForKey keeps
				// non-object elements as null entries, and an absent array gives zero iterations.
				List<Dictionary<string, object>> children = JsonObject.GetListJsonDicForKey(itemElementInfo, DefsJsonKey.DnaMobIDChildren.DNA_CHILDREN_INFO);
				for(int i = 0; i < children.Count; i++){
					var temp_dna = new GetDnaChildrenListModel();
					temp_dna.DeSerialize(children[i]);	
					_dna_children_list.Add(temp_dna);
				}
			}
		}
	}
	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
	#endregion
}
