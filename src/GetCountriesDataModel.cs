/*
 * Turns a countries response into a list of CountriesModel objects: DeSerialize takes the list of
 * dictionaries stored under the MyMobility items key and hands each element, in order, to a new
 * CountriesModel.
 */
using UnityEngine;
using System.Collections.Generic;

using DefsJsonKey;

public class GetCountriesDataModel : Model
{

    public int myMobility_count { get; private set; }
    public List<CountriesModel> _countries_list { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            // Rebuilt on every call with non-null input, so repeated calls replace earlier entries
            // instead of appending; null input keeps the previous list, null on a new object.
            _countries_list = new List<CountriesModel>();
            List<Dictionary<string, object>> itemMyMobility = JsonObject.GetListJsonDicForKey(item, MyMobility.MYMOBILITY_ITEMS);
            for (int i = 0; i < itemMyMobility.Count; i++)
            {
                CountriesModel mobDetailInfo = new CountriesModel();
                mobDetailInfo.DeSerialize(itemMyMobility[i]);
                _countries_list.Add(mobDetailInfo);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
