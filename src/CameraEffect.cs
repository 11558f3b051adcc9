/*
 * Drives the main camera's FSEffect component for each scene and each world area. Init must run
 * first: it caches the component from CameraManager's main camera, and every other method uses
 * that cached field. The scene methods switch the effect on or off and set its atmosphere and
 * soft-focus flags. The area method writes new sky colors and gradient values into the component
 * at once, then fades the skybox material's two colors toward them over three seconds with
 * DOTween.
 */
using UnityEngine;
using DG.Tweening;

public class CameraEffect : SingletonMonoBehaviour<CameraEffect>
{
	/// <summary>
	/// Null until Init runs, so any other method called before Init throws a
	/// NullReferenceException.
	/// </summary>
	private Syretec.FSEffect m_FSEffect = null;

	/// <summary>
	/// These hold the target sky colors of the last setAreaEffect call, and the tweens fade the
	/// skybox material toward them.
	/// </summary>
	private Color m_SkyBoxColorUp;
	private Color m_SkyBoxColorDw;

	public void Init()
	{
		Camera cam = SingletonMonoBehaviour<CameraManager>.Instance.MainCamera;
		m_FSEffect = cam.GetComponent<Syretec.FSEffect>();
	}

	/// <summary>
	/// The effect stays enabled only for the seven listed scenes; any other scene, TITLE and CREATE
	/// included, turns it off.
	/// </summary>
	public void EnableFSEffectSceneLimited( eSCENETYPE scene )
	{
		// シーンが指定のシーンでないのならEffectを無効にする.
		m_FSEffect.enabled = scene == eSCENETYPE.WORLD ||
							 scene == eSCENETYPE.RECMOBILITY ||
							 scene == eSCENETYPE.MYPAGE ||
							 scene == eSCENETYPE.ACTIONPARTSPANEL ||
							 scene == eSCENETYPE.MINIGAME_Info ||
							 scene == eSCENETYPE.MINIGAME_PLAY ||
							 scene == eSCENETYPE.WORLDMAP;
	}

	public void InitEffectConfig( eSCENETYPE scene )
	{
		// Each case changes only the fields it names and leaves the rest as earlier calls set
		// them. A scene with no case changes nothing, so the result depends on which scenes came
		// before.
		switch( scene )
		{
			// タイトル：航空遠近法
			case eSCENETYPE.TITLE:
				m_FSEffect.atmosIntensity = 0.4f;
				m_FSEffect.skyGradientStart = 0.001f;
				break;

			// 作成中：航空遠近法, ソフトフォーカス OFF
			case eSCENETYPE.CREATE:
			case eSCENETYPE.ACTION:
			case eSCENETYPE.NAME_NEW:
				m_FSEffect.atmosphere = false;
				m_FSEffect.softFocus = false;
				break;

			// ワールド：航空遠近法, ソフトフォーカス ON
			case eSCENETYPE.WORLD:
				m_FSEffect.atmosIntensity = 0.8f;
				m_FSEffect.atmosphere = true;
				m_FSEffect.softFocus = true;
				break;

			case eSCENETYPE.WORLDMAP:
				m_FSEffect.atmosphere = false;
				break;

			case eSCENETYPE.MINIGAME_Info:	
				m_FSEffect.atmosphere = false;
				break;

			// マイページ
			case eSCENETYPE.MYPAGE:
			case eSCENETYPE.RECMOBILITY:
				m_FSEffect.atmosIntensity = 0.8f;
				m_FSEffect.atmosphere = false;
				m_FSEffect.softFocus = true;
				break;

			case eSCENETYPE.ACTIONPARTSPANEL:
				m_FSEffect.softFocus = false;
				break;
		}
	}

	//エリアの新差分計算
	public void setAreaEffect(eAREATYPE nowArea)
	{
		// The tween start values are the component's current colors. These hold the previous
		// area's targets, not the shade the skybox shows partway through an earlier fade.
		Color defColorUp = m_FSEffect.skyUpColor;
		Color defColorDw = m_FSEffect.skyDwColor;
		// An area with no case leaves the colors as they were, so both tweens then run from a
		// color to itself.
		switch (nowArea)
		{
			case eAREATYPE.DONUTS_PLAIN:
				m_FSEffect.skyUpColor = new Color32(73, 133, 249, 1);
				m_FSEffect.skyDwColor = new Color32(242, 255, 0, 1);
				m_FSEffect.skyGradientStart = 0.35f;
				m_FSEffect.skyGradientRange = 0.78f;
				break;

			case eAREATYPE.PENGUIN_MOUNTAIN:
				m_FSEffect.skyUpColor = new Color32(123, 73, 249, 1);
				m_FSEffect.skyDwColor = new Color32(255, 214, 225, 1);
				m_FSEffect.skyGradientStart = 0.35f;
				m_FSEffect.skyGradientRange = 1.35f;
				break;

			case eAREATYPE.FRUITS_ICEBERG:
				m_FSEffect.skyUpColor = new Color32(29, 248, 202, 1);
				m_FSEffect.skyDwColor = new Color32(244, 255, 47, 1);
				m_FSEffect.skyGradientStart = 0.3f;
				m_FSEffect.skyGradientRange = 1.11f;
				break;

			case eAREATYPE.LUMBER_ROCK:
				m_FSEffect.skyUpColor = new Color32(43, 185, 255, 1);
				m_FSEffect.skyDwColor = new Color32(255, 21, 84, 1);
				m_FSEffect.skyGradientStart = 0.35f;
				m_FSEffect.skyGradientRange = 1.19f;
				break;

			case eAREATYPE.CANDY_DESERT:
				m_FSEffect.skyUpColor = new Color32(183, 83, 199, 1);
				m_FSEffect.skyDwColor = new Color32(255, 237,  0, 1);
				m_FSEffect.skyGradientStart = 0.19f;
				m_FSEffect.skyGradientRange = 0.19f;
				break;

			case eAREATYPE.WHALE_ROCK:
				m_FSEffect.skyUpColor = new Color32( 82, 232, 195, 1);
				m_FSEffect.skyDwColor = new Color32(255, 237,   0, 1);
				m_FSEffect.skyGradientStart = 0.19f;
				m_FSEffect.skyGradientRange = 0.19f;
				break;

			case eAREATYPE.CRYSTAL_CAVE:
				m_FSEffect.skyUpColor = new Color32( 82, 170, 232, 1);
				m_FSEffect.skyDwColor = new Color32( 82, 170, 232, 1);
				m_FSEffect.skyGradientStart = 0.19f;
				m_FSEffect.skyGradientRange = 0.98f;
				break;

			case eAREATYPE.RUNNY_NOSE_SEA:
				m_FSEffect.skyUpColor = new Color32( 21,  64,  94, 1);
				m_FSEffect.skyDwColor = new Color32(64, 212, 242, 1);
				m_FSEffect.skyGradientStart = 0;
				m_FSEffect.skyGradientRange = 1.06f;
				break;

			case eAREATYPE.FLOWER_CANAL:
				m_FSEffect.skyUpColor = new Color32(122, 58, 107, 1);
				m_FSEffect.skyDwColor = new Color32(255, 197, 9, 1);
				m_FSEffect.skyGradientStart = 0.49f;
				m_FSEffect.skyGradientRange = 1.11f;
				break;
		}

		m_SkyBoxColorUp = m_FSEffect.skyUpColor;
		m_SkyBoxColorDw = m_FSEffect.skyDwColor;

		// Each tween writes into the captured local, and OnUpdate pushes that value to the
		// material on every step. With the linear ease, after 1.5 s the skybox color is halfway
		// between the old and new colors.
		DOTween.To(() => defColorUp,color => defColorUp = color,m_SkyBoxColorUp, 3.0f).SetEase(Ease.Linear).OnUpdate(() => _AreaColorUpUpdate(defColorUp));
		DOTween.To(() => defColorDw, color => defColorDw = color, m_SkyBoxColorDw, 3.0f).SetEase(Ease.Linear).OnUpdate(() => _AreaColorDwUpdate(defColorDw));
	}

	//エリアカラー更新
	public void _AreaColorUpUpdate(Color color)
	{
		// _Color1 takes the upper color and _Color2 takes the lower one, matching the two tweens.
		m_FSEffect.skybox.SetColor("_Color1", color);
	}

	//エリアカラー更新
	public void _AreaColorDwUpdate(Color color)
	{
		m_FSEffect.skybox.SetColor("_Color2", color);
	}
}
