using System;
using UnityEngine;

// The default-language sheet; LocalizeManager copies its rows but reads no field of them.
public class DefaultCode : ScriptableObject
{
	public DefaultCodeData[] dataArray;
}

[Serializable]
public class DefaultCodeData
{
}
