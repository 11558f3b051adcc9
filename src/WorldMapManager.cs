/*
 * Turns the world map's mini planet in three ways: it tweens the planet so a chosen area faces
 * front, spins its parent automatically, and rotates it by swipe together with the skydome.
 * vAreaPoints holds one Euler rotation per area. OnSelectAreaCenter indexes it directly, while
 * SetAreaPoint and UpdateMiniMapArea use the area enum value minus one. Update acts only in the
 * WORLDMAP scene, and a swipe cancels auto-rotation by resetting the parent hierarchy before
 * rotating.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class WorldMapManager : SingletonMonoBehaviour<WorldMapManager>
{
    [SerializeField] public GameObject[] MiniAreas  = null;     // ミニ惑星マップのエリアリスト
    [HideInInspector] public bool AutoRotation      = false;    // 惑星マップ自動回転
    [HideInInspector] public bool Reverse           = false;    // 惑星マップ回転方向
    [SerializeField] public GameObject WorldMapSkydome = null;  // ワールドマップのスカイドーム

    // スカイドーム・回転用変数
    private float SkydomeRate   = 0.3f;
    private float AutoSpinX     = -0.1f;
    private float AutoSpinY     = -0.025f;
    private float AutoSpinReverseX = -0.2f;
    private float AutoSpinReverseY = -0.05f;
    /// <summary>
    /// Nine local Euler rotations; an area whose enum value is 2 reads vAreaPoints[1] through the
    /// enum-minus-one methods.
    /// </summary>
    Vector3[] vAreaPoints = new Vector3[] {
        new Vector3(0,0,0),
        new Vector3(-20, -140, 87.5f),
        new Vector3(25, 55, -37.5f),
        new Vector3(-6, 8, 65),
        new Vector3(-60, -72.5f, -40),
        new Vector3(-70, -262.5f, -260),
        new Vector3(90, 30, 140),
        new Vector3(4, -235, 35),
        new Vector3(-20, -40, 150)
    };

    public bool IsCreatedMiniMap;

    /// <summary>
    /// エリアタグを引数にして、選択したエリアを正面にもってくる処理
    /// </summary>
    /// <param name="index">Index.</param>
    public void OnSelectAreaCenter(int index)
    {
        // Both tweens last 2 seconds, with the skydome turning to 0.3 of the planet's angles:
        // (-20,-140,87.5) becomes (-6,-42,26.25).
        WorldManager.Instance.MiniPlanet.transform.DOLocalRotate(vAreaPoints[index], 2.0f).SetEase(Ease.InOutCubic);
        WorldMapSkydome.transform.DOLocalRotate(vAreaPoints[index] * SkydomeRate, 2.0f).SetEase(Ease.InOutCubic);
    }

    public void SetAreaPoint(eAREATYPE index)
    {
        int area = (int)index - 1;
        // Sets the rotation at once with no tween, unlike _RotateNowAreaCenter.
        WorldManager.Instance.MiniPlanet.transform.localEulerAngles = vAreaPoints[area];
    }
    
    public void UpdateMiniMapArea(eAREATYPE nowArea)
    {
        // The mini world camera is switched on before the tween so the rotation is visible.
        CameraManager.Instance.MiniWorldCamera.enabled = true;

        _RotateNowAreaCenter(nowArea);
    }

    /// <summary>
    /// ミニ惑星の中心から見たMiniAreasのターゲット座標への正規化ベクトル
    /// </summary>
    public Vector3 DirectionFromMiniPlanetCenter(int index)
    {
        return (MiniAreas[index].transform.position - WorldManager.Instance.MiniPlanet.position).normalized;
    }

    public void PlayRotationMiniPlanet()
    {
        AutoRotation = true;
        Reverse = false; // 正回転
    }

    public void PlayReverseRotationMiniPlanet()
    {
        PlayRotationMiniPlanet();
        Reverse = true; // 逆回転
    }

    public void StopRotationMiniPlanet()
    {
        // Auto-rotation spins the planet's parent, so stopping it restores the grandparent to
        // (0,-90,-90) and the parent to zero.
        WorldManager.Instance.MiniPlanet.transform.parent.parent.eulerAngles = new Vector3(0, -90, -90);
        WorldManager.Instance.MiniPlanet.transform.parent.localEulerAngles = Vector3.zero;
        AutoRotation = false; // 自動回転アニメを終了
    }
    
	/// <summary>
	/// ワールドマップの更新処理
	/// </summary>
    void Update()
    {
        if (SceneManager.Instance.m_SceneType != eSCENETYPE.WORLDMAP)
        {
            return;
        }

        _RotateAutoMiniPlanet(Reverse);
        _RotateMiniPlanet();
    }

    /// <summary>
    /// 選択した箇所を正面に持ってくるアニメーション
    /// </summary>
    /// <param name="nowArea">Now area.</param>
    private void _RotateNowAreaCenter(eAREATYPE nowArea)
    {
        int area = (int)nowArea - 1;
        WorldManager.Instance.MiniPlanet.transform.DOLocalRotate(vAreaPoints[area], 2.0f).SetEase(Ease.InOutCubic);
    }

    /// <summary>
    /// ミニ惑星の自動回転アニメ
    /// </summary>
    private void _RotateAutoMiniPlanet(bool reverse)
    {
        if (!AutoRotation)
        {
            return;
        }

        Transform miniPlanet = WorldManager.Instance.MiniPlanet;
        if (miniPlanet == null)
        {
            return;
        }

        if (reverse == true)
        {
            // Each frame the reverse spin turns the parent +0.2 degrees about Y and +0.05 about Z,
            // while the forward spin turns it -0.1 and -0.025. The speed therefore depends on the
            // frame rate.
            miniPlanet.parent.Rotate(0.0f, -AutoSpinReverseX, -AutoSpinReverseY);
        }
        else
        {
            miniPlanet.parent.Rotate(0.0f, AutoSpinX, AutoSpinY);
        }
    }

	/// <summary>
	/// ミニ惑星マップの回転処理
	/// </summary>
    private void _RotateMiniPlanet()
    {
        // Swipes are ignored while a teleport is moving.
        if (TeleportManager.Instance.IsMove)
        {
            return;
        }

        // A swipe of (40,8) turns the planet 10 degrees about the parent's down axis and 2 degrees
        // about its back axis, and turns the skydome 3 and 0.6 degrees.
        Vector2 swipe = InputManager.Instance.Swipe() * 0.25f;
        Transform miniPlanet = WorldManager.Instance.MiniPlanet;
        
        if (swipe != Vector2.zero && miniPlanet != null)
        {
            StopRotationMiniPlanet();
            miniPlanet.RotateAround(miniPlanet.position, -miniPlanet.parent.transform.up, swipe.x);
            miniPlanet.RotateAround(miniPlanet.position, -miniPlanet.parent.transform.forward, swipe.y);

            //　スカイドームもx, yそれぞれ回転させたいのでスワイプ値に合わせてスカイドームを回転
            WorldMapSkydome.transform.Rotate(0.0f, swipe.x * SkydomeRate, swipe.y * SkydomeRate);
        }
    }
}
