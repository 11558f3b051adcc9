/*
 * Reads one reaction tally, a reaction type number and its count, from a dictionary;
 * GetMobilityModel builds one per element of the items array inside a mobility's reaction object,
 * and missing keys give 0.
 */
using System.Collections.Generic;

public class GetMobilityItemsReactionItemsList: Model
{
	public GetMobilityItemsReactionItemsList()
	{
	}
	public int mobility_items_reaction_items_reactionType{get; private set;}
	public int mobility_items_reaction_items_count{get; private set;}

	#region implemented abstract members of Model

	public override void DeSerialize (Dictionary<string, object> item)
	{
		if(item != null){
			mobility_items_reaction_items_reactionType = JsonObject.GetIntegerForKey(item, DefsJsonKey.Mobility.MOBILITY_REACTION_ITEMS_REACTIONTYPE);
			mobility_items_reaction_items_count = JsonObject.GetIntegerForKey(item, DefsJsonKey.Mobility.MOBILITY_REACTION_ITEMS_COUNT);
		}
	}
	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
	#endregion
}
