using System;
using UnityEngine;

// The text sheet: one row per Localization.LocalizeKey name with the Japanese and English text,
// and per language the setup {font name, size, kerning, line spacing}.
public class Language : ScriptableObject
{
	public LanguageData[] dataArray;
}

[Serializable]
public class LanguageData
{
	public string Key;
	public string Jp;
	public string Us;
	public string[] Setupjp;
	public string[] Setupus;
}
