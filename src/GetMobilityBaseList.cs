/*
 * A Model subclass with no properties, whose DeSerialize reads nothing and whose Serialize returns
 * null.
 */
using System.Collections.Generic;

public class GetMobilityBaseList: Model
{
	public GetMobilityBaseList()
	{
	}

	#region implemented abstract members of Model

	public override void DeSerialize (Dictionary<string, object> item)
	{
		if(item != null){
		}
	}
	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
	#endregion
}
