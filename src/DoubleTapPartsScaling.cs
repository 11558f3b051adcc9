/*
 * Lets a double tap cycle a model object through 1x, 1.5x and 2x of its saved original scale and
 * then back to the original, with a DOTween punch on each step. It runs each frame, but only in
 * the create scene and outside the tutorial. With the sub camera off, the core path targets
 * CreateManager's m_Core after a hit from the modeling camera. With the sub camera on, the parts
 * path targets CreateManager.CreObj after a hit from the sub camera. Both paths share the ratio
 * index, the saved original scale and m_PrevObj, so a change of target resets them.
 * CrePartsScaleText shows the target's x scale as a percentage of m_fDefScale.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// コアパーツとパーツのスケール変更クラス
/// </summary>
public class DoubleTapPartsScaling : MonoBehaviour
{
    [HideInInspector]
    public bool IsPunchMoving;                                          // スケール変更中

    private eSCALINGSELECTSTATE m_ScalingSelectState;  // スケール変更する状態
    public bool m_bChild;                                               // パーツをスケール変更するかどうか
    private GameObject m_CoreObj;                       // コアパーツ
    private GameObject m_PrevObj;                       // インプットで選択された以前のオブジェクト

    private float m_fCurrentRaito;                      // 現在比率
    float[] m_fRaito = new float[] { 1.0f, 1.5f, 2.0f}; // ダブルタップで3段階のスケール変更
    /// <summary>
    /// Index into m_fRaito. _InputScaling can push it to 3, one past the end, and
    /// _ResetOrignalScale reads that as the signal to restore the original scale and return to 0.
    /// </summary>
    private int m_sRaitoIndex;                          // 比率インデックス番号
    /// <summary>
    /// Every ratio multiplies this saved value rather than the current scale, so repeated taps do
    /// not compound.
    /// </summary>
    private Vector3 m_vOriginalScale;                   // オリジナルの大きさ
    private bool m_bOriginal;                           // オリジナル保存フラグ
    /// <summary>
    /// _Init sets this to 0, so the percent readout is only meaningful after SelectCoreParts or
    /// SetDefaultScale has set a value.
    /// </summary>
    private float m_fDefScale;                          // デフォルトの大きさ

    public void OnScaling(float raito,GameObject selectObj)
    {
        _Scaling(raito, selectObj);

        // For example, a CreObj x scale of 1.5 with m_fDefScale 1.0 shows "150".
        SingletonMonoBehaviour<CreateManager>.Instance.CrePartsScaleText.text = ((SingletonMonoBehaviour<CreateManager>.Instance.CreObj.transform.localScale.x / m_fDefScale) * 100.0f).ToString("000");
    }

    public float GetRaitoUpOrDown(int value)
    {
        // Steps and clamps the index to 0..2 without applying any scale. From index 2, +1 stays at
        // 2.0; from 0, -1 stays at 1.0.
        m_sRaitoIndex += value;
        
        if (m_sRaitoIndex < 0)
        {
            m_sRaitoIndex = 0;
        }
        if (m_sRaitoIndex > m_fRaito.Length - 1)
        {
            m_sRaitoIndex = m_fRaito.Length - 1;
        }

        return m_fRaito[m_sRaitoIndex];
    }

    public GameObject GetSelectObj()
    {
        return SingletonMonoBehaviour<CreateManager>.Instance.CreObj;
    }

    public void Reset()
    {
        _Init();
    }

    public void SetDefaultScale(float scale)
    {
        m_fDefScale = scale;
    }

    private void Start()
    {
        _Init();
    }

    private void Update()
    {
        if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType != eSCENETYPE.CREATE || SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        _UpdateCorePartsScaling();
        _UpdatePartsScaling();
    }

    /// <summary> 初期化 </summary>
    private void _Init()
    {
        m_ScalingSelectState = eSCALINGSELECTSTATE.SCALING_SELECT_NONE;
        m_bChild = false;
        m_CoreObj = null;
        m_PrevObj = null;
        m_vOriginalScale = Vector3.zero;
        m_bOriginal = false;
        m_fDefScale = 0.0f;

        _OneRaito();
    }

    private void _OneRaito()
    {
        m_fCurrentRaito = 1.0f;
        m_sRaitoIndex = 0;
    }

    private void _UpdateCorePartsScaling()
    {
        // サブカメラが動作しているなら
        if (SingletonMonoBehaviour<CameraManager>.Instance.IsSubCamera() || SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent == null)
        {
            return;
        }

        // Partsコンポーネントを持っている && MobPhysicsを持ってない(テストプレイ中) 場合はreturn
        Transform[] transforms = SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent.GetComponentsInChildren<Transform>();
        foreach (Transform T in transforms)
        {
            // One Parts without MobPhysics anywhere under m_ModelParent is enough to skip the core
            // path for this frame.
            if (T.GetComponent<Parts>() && T.GetComponent<MobPhysics>() == null)
            {
                return; 
            }
        }

        // 選択したパーツの中でコアを探す
        SelectCoreParts();

        if(m_CoreObj == null)
        {
            return;
        }
        // Recording the core here means the parts path sees a different object when the sub camera
        // opens, and resets the ratio and the saved scale.
        m_PrevObj = m_CoreObj;

        // コアパーツのオリジナルのスケールを保存
        if (!m_bOriginal)
        {
            m_vOriginalScale = m_CoreObj.transform.localScale;
            m_bOriginal = true;
        }

        if(SingletonMonoBehaviour<RayManager>.Instance.GetRayTrans(SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera) == false)
        {
            return;
        }

        Transform hitTransform = SingletonMonoBehaviour<RayManager>.Instance.GetRayTrans(SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera);

        // ダブルタップ
        if (hitTransform.GetComponent<Parts>() || hitTransform.GetComponent<Joint>())
        {
            // Any Parts or Joint hit scales the core, not necessarily the object that was hit.
            _InputScaling(m_CoreObj);
        }
    }

    private void SelectCoreParts()
    {
        // 選択中のオブジェクトの中のコアを見つける（注 : 一回コアを作ると、ずっと持っているから問題）
        if (m_CoreObj == null && SingletonMonoBehaviour<CreateManager>.Instance.m_Core != null)
        {
            m_ScalingSelectState = eSCALINGSELECTSTATE.SCALING_SELECT_CORE;
            m_CoreObj = SingletonMonoBehaviour<CreateManager>.Instance.m_Core;
            m_PrevObj = null;
            m_bOriginal = false;
            SetDefaultScale(m_CoreObj.transform.localScale.x);
        }
    }

    // サブカメラでパーツのスケール変更
    private void _UpdatePartsScaling()
    {
        if (!SingletonMonoBehaviour<CameraManager>.Instance.IsSubCamera())
        {
            return;
        }

        m_bChild = true;
        m_CoreObj = null;
        // The readout is set to "100" before the checks below, so it shows 100 whenever no part
        // can be measured.
        SingletonMonoBehaviour<CreateManager>.Instance.CrePartsScaleText.text = "100";

        // サブカメラRayチェック
        if(SingletonMonoBehaviour<CameraManager>.Instance.SubCameraRayReady() == false)
        {
            return;
        }

        if (SingletonMonoBehaviour<CreateManager>.Instance.CreObj == null)
        {
            return;
        }

        // 選択したオブジェクトにより、比率を元に戻す
        if (m_PrevObj != SingletonMonoBehaviour<CreateManager>.Instance.CreObj)
        {
            // A new target starts over. For example, after part A reaches 2.0x, selecting B means
            // B's next tap gives 1.5x of B's own original.
            _OneRaito();
            m_bOriginal = false;
            m_PrevObj = SingletonMonoBehaviour<CreateManager>.Instance.CreObj;
        }

        // The percentage is relative to the core's x scale saved in m_fDefScale, not to the part's
        // own original.
        SingletonMonoBehaviour<CreateManager>.Instance.CrePartsScaleText.text = ((SingletonMonoBehaviour<CreateManager>.Instance.CreObj.transform.localScale.x / m_fDefScale) * 100.0f).ToString("000");

        // オリジナルのスケール取得
        if (!m_bOriginal)
        {
            m_vOriginalScale = SingletonMonoBehaviour<CreateManager>.Instance.CreObj.transform.localScale;
            m_bOriginal = true;
        }

        // サブカメラでHitしてなかったらReturn
        if (SingletonMonoBehaviour<RayManager>.Instance.GetRayTrans(SingletonMonoBehaviour<CameraManager>.Instance.SubCamera) == false)
        {
            return;
        }

        if(_IsCorePartsSelected())
        {
            return;
        }

        if (SingletonMonoBehaviour<CameraManager>.Instance.IsSubCamera())
        {
            m_ScalingSelectState = eSCALINGSELECTSTATE.SCALING_SELECT_PARTS;
        }
        
        Transform hitTransform = SingletonMonoBehaviour<RayManager>.Instance.GetRayTrans(SingletonMonoBehaviour<CameraManager>.Instance.SubCamera);

        if (hitTransform.GetComponent<Parts>() || hitTransform.GetComponent<Joint>())
        {
            _InputScaling(SingletonMonoBehaviour<CreateManager>.Instance.CreObj);
        }
    }

    private bool _IsCorePartsSelected()
    {
        // Returns true when CreObj is null. The select state goes back to none only when no core
        // is held and the sub camera is off.
        if (SingletonMonoBehaviour<CreateManager>.Instance.CreObj == null)
        {
            if (m_CoreObj)
            {
                return true;
            }

            if (!SingletonMonoBehaviour<CameraManager>.Instance.IsSubCamera())
            {
                m_ScalingSelectState = eSCALINGSELECTSTATE.SCALING_SELECT_NONE;
            }

            return true;
        }

        return false;
    }

    private void _InputScaling(GameObject selectObj)
    {
        // _IsSelected returns true for a null object, so a null target is ignored.
        if (_IsSelected(selectObj))
        {
            return;
        }

        // ダブルタップ
        if (SingletonMonoBehaviour<InputManager>.Instance.DoubleTap() && !IsPunchMoving)
        {
            // Incrementing first makes the first tap 1.5x and the second 2.0x. The third tap
            // reaches 3, which restores the original scale without a punch.
            m_sRaitoIndex++;
            if(_ResetOrignalScale(selectObj))
            {
                return;
            }

            m_fCurrentRaito = m_fRaito[m_sRaitoIndex];
            _Scaling(m_fCurrentRaito,selectObj);
        }
    }

    private bool _IsSelected(GameObject obj)
    {
        return obj == null;
    }

    private bool _ResetOrignalScale(GameObject selectObj)
    {
        if (m_sRaitoIndex > m_fRaito.Length - 1)
        {
            _OneRaito();
            selectObj.transform.localScale = m_vOriginalScale;

            return true;
        }

        return false;
    }

    private void _Scaling(float raito, GameObject selectObj)
    {
        selectObj.transform.localScale = new Vector3(m_vOriginalScale.x * (raito), m_vOriginalScale.y * (raito), m_vOriginalScale.z * (raito));
        // The punch size follows the world x scale after scaling: below 0.1 gives 0.005, below 0.5
        // gives 0.05, from 0.5 up to 10 gives 0.5, and the remaining case gives 5.0. The punch
        // moves only x and y and lasts 0.5 seconds.
        if (selectObj.transform.lossyScale.x < 0.1f)
        {
            IsPunchMoving = true;
            // SetRelative applies the punch as an offset to the scale just set.
            selectObj.transform.DOPunchScale(new Vector3(0.005f, 0.005f), 0.5f, 10, 1.0f).SetRelative().OnComplete(() =>
            {
                _OnCompleteMoved();
            });
        }
        else if (selectObj.transform.lossyScale.x < 0.5f)
        {
            IsPunchMoving = true;
            selectObj.transform.DOPunchScale(new Vector3(0.05f, 0.05f), 0.5f, 10, 1.0f).SetRelative().OnComplete(() =>
            {
                _OnCompleteMoved();
            });
        }
        else if (selectObj.transform.lossyScale.x > 0.5f && selectObj.transform.lossyScale.x < 10.0f)
        {
            IsPunchMoving = true;
            selectObj.transform.DOPunchScale(new Vector3(0.5f, 0.5f), 0.5f, 10, 1.0f).SetRelative().OnComplete(() =>
            {
                _OnCompleteMoved();
            });
        }
        else
        {
            IsPunchMoving = true;
            selectObj.transform.DOPunchScale(new Vector3(5.0f, 5.0f), 0.5f, 10, 1.0f).SetRelative().OnComplete(() =>
            {
                _OnCompleteMoved();
            });
        }
    }

    private void _OnCompleteMoved()
    {
        IsPunchMoving = false;
    }
}
