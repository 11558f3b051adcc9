/*
 * Turns the nearby-mobility response into a count and a list of NearmobItemsModel entries. It
 * makes one entry per dictionary under the items key, keeps them in response order, and lets each
 * entry parse itself through its own DeSerialize.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetNearmobModel : Model
{
    //レスポンスデータ
    public int nearmob_count { get; private set;}
    public List<NearmobItemsModel> _nearmob_itemModel_list { get; private set; }

    public GetNearmobModel()
    {

    }

    public override void DeSerialize(Dictionary<string, object> item)
    {

        if (item != null)
		{

            //nearmob
            nearmob_count = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_COUNT);

            // A new list replaces the old one on each call, so entries from an earlier response
            // never mix with new ones. nearmob_count comes from its own key and is not compared
            // with the list length.
            _nearmob_itemModel_list = new List<NearmobItemsModel>();
            List<Dictionary<string, object>> tmpNearmobItemList;
            tmpNearmobItemList = JsonObject.GetListJsonDicForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS);
            for(int i=0;i<tmpNearmobItemList.Count;i++){
                NearmobItemsModel model = new NearmobItemsModel();
                model.DeSerialize(tmpNearmobItemList[i]);
                this._nearmob_itemModel_list.Add(model);
            }


        }
    }

    public override Dictionary<string, object> Serialize()
    {

        return null;
    }

}
