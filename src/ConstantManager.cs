/*
 * Holds the names of the analytics events the app logs, as shared static strings and string
 * arrays; ColorManager, for example, passes ChangeColorEvent to
 * AnalyticsManager.TapEventAnalyticsLog. The arrays group related events so that a caller can pick
 * an entry by position, such as one per world map, challenge or lever button. Because the fields
 * are public and static, any code can read them by name without an instance.
 */
using UnityEngine;

public class ConstantManager
{
	public static string CreateUserEvent = "CreateUser";

	/// <summary>
	/// The value includes a trailing space, so it is logged exactly as written, space included.
	/// </summary>
	public static string SelectCorePartEvent = "SelectCorePart ";

	public static string ResetCameraEvent = "ResetCamera";

	public static string PartsDeleteEvent = "PartsDelete";

	public static string SelectPrimitivePartsEvent = "SelectPrimitiveParts";

	public static string ChangeColorEvent = "ChangeColor";

	public static string ChangeRotateEvent = "ChangeRotate";

	public static string ChangeSlopeXEvent = "ChangeSlopeX";

	public static string ChangeSlopeYEvent = "ChangeSlopeY";

	public static string AIModeEvent = "AIMode";

	/// <summary>
	/// Nine world map entries; an index into this array picks that map's event name.
	/// </summary>
	public static string[] SelectWorldMapEvent = new string[]
	{
		"World Map: DONUTS PLAIN",
		"World Map: PENGUIN MOUNTAIN",
		"World Map: FRUITS ICEBERG",
		"World Map: CANDY DESERT",
		"World Map: RUNNY NOSE SEA",
		"World Map: CRYSTAL CAVE",
		"World Map: WHALE ROCK",
		"World Map: FLOWER CANAL",
		"World Map: LUMBER ROCK"
	};

	public static string[] ChallengeEvent = new string[]
	{
		"Challenge: TimeAttack",
		"Challenge: CarryBall",
		"Challenge: FruitsSlider"
	};

	/// <summary>
	/// One entry for each lever button, A, B, X and Y, in that order.
	/// </summary>
	public static string[] LeverControlEvent = new string[]
	{
		"Lever Control A",
		"Lever Control B",
		"Lever Control X",
		"Lever Control Y"
	};

	public static string RollControlEvent = "RollControl";

	/// <summary>
	/// Three recording-related names sharing one array, indexed 0 to 2.
	/// </summary>
	public static string[] RecordTiming = new string[]
	{
		"TimingRecord",
		"Recording Time",
		"Clone Mobilmo"
	};

	public static string EncountMobility = "EncountMobility";

	public static string CreateEvent = "Create";

	public static string CreateMobilmoEvent = "CreateMobilmo";

	public static string CreateModuleEvent = "CreateModule";

	public static string MoveToWorldEvent = "MoveToWorld";

	public static string MoveToPartsListEvent = "MoveToPartsList";

	public static string MoveToActionSetEvent = "MoveToActionSet";

	public static string MoveToBilmoListEvent = "MoveToBilmoList";

	public static string EditMobilmoEvent = "EditMobilmoSet";

	public static string DeleteMobilmoEvent = "DeleteMobilmoSet";

	public static string MoveToNewsEvent = "MoveToNews";

	public static string MoveToBilmoRaderEvent = "MoveToMoveToBilmoRader";

	public static string BackToMyPageEvent = "BackToMyPage";

	public static string MoveToOtherEvent = "MoveToOther";

	public static string GetModuleEvent = "GetModuleParts";

	public static string RemakeModule = "RemakeModule";

	public static string PrizedEventCount = "PrizedEventCount";

	public static string UserRankUpCount = "UserRankUpCount";

	public static string ReactionCount = "ReactionCount";

	public static string TutorialFinishCount = "TutorialFinish";

	public static string MyPageCount = "MoveToMypage";

	public static string RecordFootPrint = "RecordFootPrint";
}
