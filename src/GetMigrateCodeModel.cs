/*
 * Reads a single migrate code string from a dictionary; an absent key yields an empty string and a
 * null dictionary leaves the code unchanged.
 */
using System.Collections.Generic;

public class GetMigrateCodeModel: Model
{
	public GetMigrateCodeModel()
	{
	}
	public string _migrate_code{get; private set;}

	public override void DeSerialize (Dictionary<string, object> itemElement)
	{
		if (itemElement != null) {
			_migrate_code = JsonObject.GetStringForKey (itemElement, DefsJsonKey.MigrateCode.MIGRATE_CODE);
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}

}
