/*
 * Holds one country entry: DeSerialize copies a name and a number from the COUNTRY_NAME and
 * COUNTRY_NO keys, a null dictionary leaves both unchanged, and Serialize returns null, so data
 * only flows from JSON into the properties.
 */
using UnityEngine;
using System.Collections.Generic;
using DefsJsonKey;

public class CountriesModel : Model
{
    public string _country_name { get; private set; }
    public int _country_No { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            _country_name = JsonObject.GetStringForKey(item, GetCountries.COUNTRY_NAME);
            _country_No = JsonObject.GetIntegerForKey(item, GetCountries.COUNTRY_NO);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
