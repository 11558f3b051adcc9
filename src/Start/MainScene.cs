using UnityEngine;

/// <summary>The "Main" scene: the managers, the UI and the title.</summary>
public static partial class GameStart
{
	static void BuildMain()
	{
	}
}
