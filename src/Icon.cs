// One entry of the action name list: the number as a key, and its localized name.
public struct Icon
{
	public string key;
	public string value;
}
