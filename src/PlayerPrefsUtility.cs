/*
 * Each collection is stored whole under one string key with System.Text.Json, so a save replaces
 * the previous value and a load builds a new collection; the element, key and value types must be
 * ones that serializer can write and read back.
 */
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

// Lists and dictionaries kept in PlayerPrefs as JSON strings. A missing key loads an empty
// collection.
public static class PlayerPrefsUtility
{
	public static void SaveList<T>(string key, List<T> value)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(value));
	}

	public static List<T> LoadList<T>(string key)
	{
		string json = PlayerPrefs.GetString(key, "");
		return string.IsNullOrEmpty(json) ? new List<T>() : JsonSerializer.Deserialize<List<T>>(json);
	}

	public static void SaveDict<TKey, TValue>(string key, Dictionary<TKey, TValue> value)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(value));
	}

	public static Dictionary<TKey, TValue> LoadDict<TKey, TValue>(string key)
	{
		string json = PlayerPrefs.GetString(key, "");
		return string.IsNullOrEmpty(json) ? new Dictionary<TKey, TValue>() : JsonSerializer.Deserialize<Dictionary<TKey, TValue>>(json);
	}
}
