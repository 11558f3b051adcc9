using System;
using UnityEngine;

// The country sheet: one row per country with a text table; Key is a Localization.CountryCodeKey name.
public class CountryCode : ScriptableObject
{
	public CountryCodeData[] dataArray;
}

[Serializable]
public class CountryCodeData
{
	public string Key;
}
