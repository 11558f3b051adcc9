/*
 * Implements IDto with no fields; ToString returns an empty string, and "s" is .NET's sortable
 * date-time format.
 */
using UnityEngine;

public class TCommon : IDto {

	//-------------------
	const string TIME_IS08601 = "s";

	//---------------------------------------------------------------------------

	public TCommon(){
	}


	//---------------------------------------------------------------------------
	public override string ToString()
	{
		return string.Empty;
	}

}
