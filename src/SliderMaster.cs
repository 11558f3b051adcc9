/*
 * Holds the config panels and energy sliders, and writes values into them according to the current
 * scene and create mode. Panel 0 serves CREATE in MODULE mode, 1 serves ACTION, and 2 serves
 * CREATE in MOBILMO mode. reflectionVal picks the panel, then the pole picks the slider, after the
 * angle is shifted into the slider's signed range. PanelOn, set through panelSet, is the flag
 * SliderControl checks before driving joints; the other methods toggle interactivity, zero values
 * or show and hide the energy slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderMaster : SingletonMonoBehaviour<SliderMaster> {

    public ConfigPanel[] ConfigPanels;
    
    public Slider EnagySlider;
    public Slider ActionEnagySlider;

    public bool PanelOn;

    /// <summary>
    /// 値の反映(Slider)
    /// </summary>
    public void reflectionVal( int rotetoPole, float value ) {
        // Goes through _ReflectionValueEachScene, so the panel follows the scene and create mode
        // current at call time.
        this._ReflectionValueEachScene( rotetoPole, value );
    }

    /// <summary>
    /// スライダーパネルのリセット
    /// </summary>
    public void resetPanel() {

        // The index stays -1 outside CREATE with MODULE or MOBILMO and outside ACTION. Indexing
        // ConfigPanels with -1 throws, so call only in those states.
        int panelIndex = -1;
        if( SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE ) {
            if( SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MODULE ) {
                panelIndex = 0;
            }
        } else if( SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTION ) {
            panelIndex = 1;
        }

        // Checked after the first block, so in CREATE the MOBILMO type selects 2.
        if( SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE ) {
            if( SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MOBILMO ) {
                panelIndex = 2;
            }
        }

        ConfigPanels[panelIndex].Rotation.value = 0;
        ConfigPanels[panelIndex].SlopeX.value = 0;
        ConfigPanels[panelIndex].SlopeY.value = 0;
    }

    /// <summary>
    /// スライダーを操作するか
    /// </summary>
    public void panelSet( bool on ) {
        this.PanelOn = on;
    }

    /// <summary>
    /// スライダーの表示非表示
    /// </summary>
    /// <param name="on">表示の有無</param>
    public void SliderActive( bool on ) {

        // Every panel's three sliders get the same interactable state, and the energy slider's
        // parent is shown on each call whatever on is.
        for( int num = 0; num < ConfigPanels.Length; num++ ) {
            ConfigPanels[num].Rotation.interactable = on;
            ConfigPanels[num].SlopeX.interactable = on;
            ConfigPanels[num].SlopeY.interactable = on;
            EnagySlider.transform.parent.gameObject.SetActive( true );

            EnagySlider.interactable = on;
            ActionEnagySlider.interactable = on;
        }
    }

    /// <summary>
    /// スライダーの値の初期化
    /// </summary>
    public void SliderValueReset() {
        // Zeroing values this way also fires each slider's value-changed listeners, such as a
        // SliderControl attached to it.
        for( int num = 0; num < ConfigPanels.Length; num++ ) {
            ConfigPanels[num].Rotation.value = 0;
            ConfigPanels[num].SlopeX.value = 0;
            ConfigPanels[num].SlopeY.value = 0;

            EnagySlider.value = 0;
            EnagySlider.transform.parent.gameObject.SetActive( false );
            ActionEnagySlider.value = 0;

        }
    }

    /// <summary>
    /// Zeroes EnagySlider and hides its parent only; ActionEnagySlider keeps its value and
    /// visibility.
    /// </summary>
    public void NonEnagySlider() {
        EnagySlider.value = 0;
        EnagySlider.transform.parent.gameObject.SetActive( false );
    }

    /// <summary>
    /// 基本的にはここから使用する
    /// シーン毎に管轄が違う
    /// </summary>
    /// <param name="rotetoPole"></param>
    /// <param name="value"></param>
    void _ReflectionValueEachScene( int rotetoPole, float value ) {
        int panelIndex = -1;
        if( SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE ) {
            if( SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MODULE ) {
                panelIndex = 0;
            }
        } else if( SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTION ) {
            panelIndex = 1;
        }

        if( SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE ) {
            if( SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MOBILMO ) {
                panelIndex = 2;
            }
        }

        // Poles outside 0 to 2 change nothing.
        switch( rotetoPole ) {
            case 0:
                this._ReflectionSlopeY( panelIndex, rotetoPole, value );
                break;
            case 1:
                this._ReflectionRotation( panelIndex, value );
                break;
            case 2:
                this._ReflectionSlopeX( panelIndex, rotetoPole, value );
                break;
        }
    }

    /// <summary>
    /// 値の反映(Selected)
    /// </summary>
    /// <param name="paraType">パーツタイプ</param>
    /// <param name="value">値</param>
    public void ReflectionValueParameter( ePartsParameter paraType, float value ) {
        // Only the energy parameter is handled; other parameter types are ignored.
        switch( paraType ) {
            case ePartsParameter.Enagy:
                this._ReflectionEnagy( value );
                break;
        }
    }

    void _ReflectionSlopeY( int index, int rotetoPole, float value ) {
        // Slopes above 70 are read as wrapped negative angles, so 350 becomes -10 and fits a
        // slider centered on 0; 70 and below pass through unchanged.
        if( value > 70f ) {
            value -= 360f;
        }

        this.ConfigPanels[index].SlopeY.value = value;
    }

    void _ReflectionSlopeX( int index, int rotetoPole, float value ) {
        if( value > 70f ) {
            value -= 360f;
        }

        this.ConfigPanels[index].SlopeX.value = value;
    }

    void _ReflectionRotation( int index, float value ) {
        // In CREATE, angles above 180 wrap to negative, so 270 becomes -90; in ACTION 270 is
        // written as is, and the slider clamps it to its own range.
        if( value > 180f ) {
            if( SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE ) {
                value -= 360f;
            }
        }
        this.ConfigPanels[index].Rotation.value = value;
    }

    /// <summary>
    /// 反映(エネルギー)
    /// </summary>
    void _ReflectionEnagy( float value ) {
        // Both energy sliders always receive the same value.
        EnagySlider.value = value;
        ActionEnagySlider.value = value;
    }

}
