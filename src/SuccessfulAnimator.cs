/*
 * Plays the success stage. Start scales the panel in and fades out the background and camera blur.
 * Update polls the background fade, after which the panel drops and tilts away. _Finish then
 * copies the three circle rotations into UIManager and changes scene.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class SuccessfulAnimator : MonoBehaviour 
{
	public GameObject Circles;
	public BackgroundFader Background;
	public SuccessPanelFader SuccessPanel;
	public float BackgroundTime;
	public float SuccessTime;

	private SuccessfulCircles m_SuccessfulCircles;
	private bool m_bHideSuccess;

	void Start ()
	{
		m_SuccessfulCircles = Circles.GetComponent<SuccessfulCircles>();
		m_bHideSuccess = false;

		_Sucessful();
	}

	void Update ()
	{
		_Show();
	}

	void _Sucessful()
	{
		SuccessPanel.RectTrans.DOScaleX(1f, 1f).SetEase(Ease.OutExpo);
		SuccessPanel.RectTrans.DOScaleY(1f, 1f).SetEase(Ease.OutExpo);

		Background.FadeOut(BackgroundTime);
		SingletonMonoBehaviour<CameraManager>.Instance.BlurFileter.FadeOut(BackgroundTime);
	}
	void _Show()
	{
		// m_bHideSuccess latches, so the hide tweens start once and not on every frame after the
		// background finishes.
		if (m_bHideSuccess == true)
			return;

		if (Background.IsComplete == true)
		{
			m_bHideSuccess = true;

			// The fade runs for twice SuccessTime while the motion runs once, so _Finish fires
			// from the rotation's completion with the panel only half faded; with SuccessTime 0.5
			// that happens at 0.5 s of a 1 s fade.
			SuccessPanel.FadeOut((SuccessTime + SuccessTime), 0f);
			SuccessPanel.RectTrans.DOAnchorPosY(-50f, SuccessTime).SetEase(Ease.OutQuint);
			SuccessPanel.RectTrans.DOLocalRotate(new Vector3(-95f, 0f, 0f), SuccessTime, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuint).OnComplete
			(
				()=>
				{
					_Finish();
				}
			);
		}
	}
	void _Finish()
	{
		// Requires CircleObjs to hold at least three objects; the rotations are copied at this
		// moment, while the circles are still spinning each frame.
		SingletonMonoBehaviour<UIManager>.Instance.RotCircles = new Quaternion[3];

		SingletonMonoBehaviour<UIManager>.Instance.RotCircles[0] = m_SuccessfulCircles.CircleObjs[0].transform.rotation;
		SingletonMonoBehaviour<UIManager>.Instance.RotCircles[1] = m_SuccessfulCircles.CircleObjs[1].transform.rotation;
		SingletonMonoBehaviour<UIManager>.Instance.RotCircles[2] = m_SuccessfulCircles.CircleObjs[2].transform.rotation;

		SingletonMonoBehaviour<UIManager>.Instance.IsCirclesSave = true;

		if (SingletonMonoBehaviour<GameManager>.Instance.SkipDynamicTutorial)
		{
			SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.CREATE);
		}
		else
		{
			SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.TUTORIAL);
		}
	}
}
