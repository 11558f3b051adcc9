using UnityEngine;
using UnityEngine.UI;

// Automatic driving towards a goal flag in the world. OnAIMode: the vehicle drives itself;
// AIFlagMode: the goal flag is being placed (cameras look at GoalFlag, taps go to the flag).
public class AIMode : SingletonMonoBehaviour<AIMode>
{
	public bool OnAIMode;
	public bool AIFlagMode;
	public GameObject GoalFlag;
	public Button AIButton;

	// Leaves both modes and hides the flag.
	public void AImodeOff()
	{
		OnAIMode = false;
		AIFlagMode = false;
		if (GoalFlag != null)
		{
			GoalFlag.SetActive(false);
		}
	}

	// The AI button can be pressed again once the world is ready.
	public void AIButtonInteractable()
	{
		if (AIButton != null)
		{
			AIButton.interactable = true;
		}
	}
}
