/*
 * Extension helpers that read typed values from parsed JSON held as Dictionary<string, object>,
 * where objects are dictionaries and arrays are List<object>. Each getter checks the null-tolerant
 * ContainsKey first, so a null dictionary or an absent key yields a default (empty string, 0,
 * false, null or an empty list). A present value goes through System.Convert and can still throw.
 * The setters store integers, doubles and booleans as strings that the getters parse back.
 */
using System;
using System.Collections.Generic;

public static class JsonObject
{
	/// <summary>
	/// A null dictionary reports false; the inner self.ContainsKey binds to the Dictionary instance
	/// method, so this does not recurse.
	/// </summary>
	public static bool ContainsKey (this Dictionary<string, object> self, string key)
	{
		if (self == null) {
			return false;
		}

		return self.ContainsKey (key);
	}
	public static string GetStringForKey (this Dictionary<string, object> self, string key)
	{
		string ret = string.Empty;
		if (ContainsKey(self, key)) {
			ret = Convert.ToString (self [key]);
		}
		return ret;
	}
	public static float GetFloatForKey (this Dictionary<string, object> self, string key)
	{
		float ret = 0f;
		if (ContainsKey(self, key))
			ret = Convert.ToSingle (self [key]);
		return ret;
	}
	public static int GetIntegerForKey (this Dictionary<string, object> self, string key)
	{
		int ret = 0;
		if (ContainsKey(self, key)) {
			// Ties round to even (2.5 gives 2), numeric strings are parsed, and out-of-range
			// values throw OverflowException.
			ret = Convert.ToInt32 (self [key]);
		}
		return ret;
	}
	public static double GetDoubleForKey (this Dictionary<string, object> self, string key)
	{
		double ret = 0;
		if (ContainsKey(self, key)) {
			ret= Convert.ToDouble (self [key]);
		}
		return ret;
	}
	public static bool GetBooleanForKey (this Dictionary<string, object> self, string key)
	{
		bool ret = false;
		if (ContainsKey(self, key)) {
			// Passing through an integer makes 1 or "1" true and 0 or "0" false, which matches
			// what SetBooleanForKey writes.
			ret= Convert.ToBoolean (Convert.ToInt32 (self [key]));
		}
		return ret;
	}
	// json具象型(辞書)でリターン
	public static Dictionary<string, object> GetJsonDicForKey (this Dictionary<string, object> self, string key)
	{
		Dictionary<string, object> ret = null;
		if (ContainsKey (self, key)) {
			ret = self [key] as Dictionary<string, object>;
		}
		return ret;
	}
	// json具象型(リスト)でリターン
	public static List<Dictionary<string, object>> GetListJsonDicForKey (this Dictionary<string, object> self, string key)
	{
		List<Dictionary<string, object>> retList = new List<Dictionary<string, object>>();
		List<object> ret = new List<object>();

		if (ContainsKey (self, key)) {
			ret = self [key] as List<object>;
		}
		if (ret != null) {
			foreach (object value in ret) {
				// Non-object elements become null entries instead of being skipped, which keeps
				// the result length equal to the array length.
				Dictionary<string, object> item = value as Dictionary<string, object>;
				retList.Add (item);
			}
		}
		return retList;
	}

	// json具象型(リスト)でリターン
	public static List<int> GetListIntegerJsonDicForKey (this Dictionary<string, object> self, string key)
	{
		List<int> retList = new List<int>();
		List<object> object_list = null;
		if (ContainsKey (self, key)) {
			object_list = self [key] as List<object>;
		}
		if(object_list != null){
			foreach (object value in object_list) {
				// A null element or non-integer text such as "7.5" throws here.
				int item = int.Parse(value.ToString());
				retList.Add (item);
			}
		}

		return retList;
	}

	// StringSet
	public static void SetStringForKey (this Dictionary<string, object> self, string key, string value) {
		if(self != null) {
			self [key] = value;
		}
	}
	public static void SetFloatForKey (this Dictionary<string, object> self, string key, int value)
	{
		if (self != null) {
			self [key] = Convert.ToSingle(value); ;
		}
	}
	public static void SetIntegerForKey (this Dictionary<string, object> self, string key, int value) {
		if(self != null) {
			// Stored as text, so 42 becomes "42", which GetIntegerForKey parses back to 42.
			self [key] = Convert.ToString(value);
		}
	}
	public static void SetDoubleForKey (this Dictionary<string, object> self, string key, double value) {
		if(self != null) {
			self [key] = Convert.ToString(value);
		}
	}
	public static void SetBooleanForKey (this Dictionary<string, object> self, string key, bool value) {
		if(self != null) {
			self [key] = Convert.ToString(value ? "1" : "0");
		}
	}
	public static void SetJsonDicForKey (this Dictionary<string, object> self, string key, Dictionary<string, object> value)
	{
		if(self != null) {
			self [key] = value;
		}
	}
	public static string BoolToString (this bool self)
	{
		return self ? "1" : "0";
	}
}
