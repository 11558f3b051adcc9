/*
 * Shows earned title awards one at a time from a queue held by the PrizedManager singleton.
 * SetPrizedSprite appends an id, and DisplaySprite activates this object, shows the first queued
 * id's sprite and text, logs an analytics count and removes that id. HidePrized deactivates the
 * object again. While the object is active the background gear spins each frame, and each enable
 * resets its angle and plays the rank-up sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Prized : MonoBehaviour {

    public Image PrizeImage;
    public Text PrizedText;
    public Image Background;
    public float RotateSpeed;
    public float FadeTime;
    int prizedIdcol;
    public bool IsDisp = true;

    void Init() {
        PrizeImage = null;
    }

    void OnEnable() {
        Background.transform.localEulerAngles = Vector3.zero;
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( eAUDIOSE.RANKUP );
    }

    //ギアの回転
    void Update() {
        // Rotates RotateSpeed × 10 degrees per frame with no delta time, so spin speed follows the
        // frame rate.
        Background.transform.Rotate( new Vector3( 0, 0, RotateSpeed * 10.0f ) );
    }

    /// <summary>
    /// 獲得称号をセットする
    /// </summary>
    /// <param name="prizedId">獲得id</param>
    public void SetPrizedSprite(int prizedId ) {
        var prizedmanage = SingletonMonoBehaviour<PrizedManager>.Instance;

        prizedmanage.PrizedChargeList.Add( prizedId );
        Debug.Log( prizedmanage.PrizedChargeList );
    }

    /// <summary>
    /// 獲得した称号を出力
    /// </summary>
    public void DisplaySprite() {
        this.gameObject.SetActive( true );
        var prizedmanage = SingletonMonoBehaviour<PrizedManager>.Instance;
        // The queue must hold at least one id or indexing [0] throws; the sprite is loaded from
        // Resources at Prized/<id>, e.g. Prized/3.
        PrizeImage.sprite = Resources.Load<Sprite>( ("Prized/" + prizedmanage.PrizedChargeList[0]).ToString() );
        string prizedText = prizedmanage.GetPrizedString( prizedmanage.PrizedChargeList[0] );
        PrizedText.text = prizedText;

        SingletonMonoBehaviour<AnalyticsManager>.Instance.CountEventAnalyticsLog( ConstantManager.PrizedEventCount );
        prizedmanage.PrizedChargeList.RemoveAt( 0 );
    }

    /// <summary>
    /// 称号画面非表示
    /// </summary>
    public void HidePrized() {
        //チュートリアル中だった時非表示
        if(SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial) {
            SingletonMonoBehaviour<TutorialManager>.Instance.TalkPanelHide( false, false );
        }
        this.gameObject.SetActive( false );
        IsDisp = true;
    }
}
