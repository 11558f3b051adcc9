using UnityEngine;

// Button handlers of the world screen.
public class WorldContents : MonoBehaviour
{
	// Set while the tutorial points at the record button.
	public bool m_bisTutorialRecordReady = false;

	// Back to My Page: saves the position, reloads the user's vehicles and tears the world down
	// (MyPageManager.pressWorldMenuButton with 1, the world-return count).
	public void OnMoveToMyPage()
	{
		if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
		{
			return;
		}
		SingletonMonoBehaviour<MyPageManager>.Instance.pressWorldMenuButton(1);
		SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.BackToMyPageEvent);
	}
}
