/*
 * Connects one rotation or slope slider to the selected part's joint and to analytics. Awake
 * subscribes SliderChange to the slider's value changes, so a value set from code, by the reset
 * coroutine or by SliderMaster, runs the same path as a drag. SliderChange forwards the value to
 * the RotationController for this slider's Pole only while the panel is on and no object is
 * touched. Each pointer release logs one analytics event chosen by Pole.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

/// <summary>
/// 各UIパネルの値を保持するクラス
/// </summary>
[System.Serializable]
public class ConfigPanel {
    /// <summary>
    /// One panel's three sliders; SliderMaster keeps one panel per mode and addresses these by pole
    /// 1, 2 and 0 respectively.
    /// </summary>
    public Slider Rotation;
    public Slider SlopeX;
    public Slider SlopeY;
}

public class SliderControl : MonoBehaviour, IPointerUpHandler {

    public Text sliderVol;
    public bool RotetoVal;      //移動値か回転値か判定
    /// <summary>
    /// 0, 1 and 2 select slope Y, rotation and slope X, matching SliderMaster's pole switch and the
    /// analytics event chosen on release.
    /// </summary>
    public int Pole;            //移動した時のポール
    public ModelingConfigPanel m_modelingConfigPanel;

    Slider slideber;
    float prevValue;

    void Awake() {
        slideber = this.GetComponent<Slider>();
        slideber.onValueChanged.AddListener( SliderChange );
    }

    void Update() {
        // Format "0" shows the value rounded to a whole number, e.g. 12.6 as 13.
        sliderVol.text = slideber.value.ToString( "0" );
    }
    /// <summary>
    /// スライダーの値を再適用
    /// </summary>
    public void valueSlider( float value ) {
        slideber.value = value;
    }

    public void resetValueSlider( float value ) {
        StartCoroutine( ResetSlider() );
    }

    IEnumerator ResetSlider() {
        // Steps 10 toward zero per wait and snaps to 0 once within reach: 35 goes 25, 15, 5, then
        // 0; -25 goes -15, -5, then 5, which snaps to 0. Only a snap restarts the selected part's
        // rotation and position reset, and a value already at 0 does nothing.
        while( slideber.value != 0 ) {
            yield return new WaitForSeconds( 0.00001f );
            if( slideber.value > 0 ) {
                slideber.value -= 10f;
                if( slideber.value <= 8 ) {
                    slideber.value = 0;
                    if( SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts != null ) {
                        StartCoroutine( m_modelingConfigPanel.ResetModuleRotationPositionData( SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.transform ) );
                    }
                    break;
                }
            } else if( slideber.value < 0 ) {
                slideber.value += 10f;
                if( slideber.value >= 0 ) {
                    slideber.value = 0;
                    if( SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts != null ) {
                        StartCoroutine( m_modelingConfigPanel.ResetModuleRotationPositionData( SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.transform ) );
                    }
                    break;
                }
            }
        }
    }

    public void SliderChange( float value ) {
        var jointControll = SingletonMonoBehaviour<RotationController>.Instance;

        if( SingletonMonoBehaviour<SliderMaster>.Instance.PanelOn ) {
            if( jointControll.TouchObject == false ) {
                if( RotetoVal ) {
                    if( SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTION ) {
                        // Only in the ACTION scene does the rotation pole also add the value to
                        // the selected part's rotate set, before the joint is rotated for any
                        // rotation-type slider.
                        if( Pole == 1 ) {
                            if( SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts != null ) {
                                SingletonMonoBehaviour<CreateManager>.Instance.AddRotateSet( value );
                            }
                        }
                    }
                    jointControll.jointRotationContorllInSlider( Pole, value );
                } else {
                    value = slideber.value;
                }
            }
        }
        prevValue = value;
    }


    /// <summary>
    /// 操作終わった時にAnalyticsに記録
    /// </summary>
    public void OnPointerUp( PointerEventData eventData ) {
        //analyticsLog
        if( Pole == 0 ) {
            SingletonMonoBehaviour<AnalyticsManager>.Instance.SwipeEventAnalyticsLog( ConstantManager.ChangeSlopeYEvent );
        } else if( Pole == 1 ) {
            SingletonMonoBehaviour<AnalyticsManager>.Instance.SwipeEventAnalyticsLog( ConstantManager.ChangeRotateEvent );
        } else {
            SingletonMonoBehaviour<AnalyticsManager>.Instance.SwipeEventAnalyticsLog( ConstantManager.ChangeSlopeXEvent );
        }
    }

}
