/*
 * Runs a tap-driven tutorial made of four stage scripts. Each script is one localized string that
 * is split into lines and shown one at a time in a talk panel, and a line may carry an action tag
 * and a voice number. StartReadText loads the script for the current stage. Update moves to the
 * next line whenever the text fader reports completion while the panel is fully visible, and
 * NextWard parses that line and runs its tagged entry from the TutrialAction table. Most entries
 * replace the talk button's listener with a one-shot handler that drives other managers (scene,
 * camera, UI, recordings) and then restores OnTalkButton. Progress is kept in m_sTutorialNum and
 * saved to PlayerPrefs under TutorialNum, so Resumption can re-enter the matching scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Stage values follow the comments below, and 4 means finished. SetTutorialNum(4) clears
/// m_bIsTutorial, and only 0 to 3 have a script in m_pSerifs or a branch in ChangeTutorialScene.
/// </summary>
public class TutorialManager : SingletonMonoBehaviour<TutorialManager>
{
    //0=初回
    //1=モビリティ生成まで終了
    //2=モビリティ生成後、初回終了
    //3=ワールド後

    //チュートリアル表示 不表示（PlayerPrebで同時回しすると死ぬのでメンバで管理）
    public bool m_bIsTutorial;
    //チュートリアル終了確認
    public bool m_bEndTutorial;
    //現在地
    public int m_sTutorialNum;

    //TalkPanel描くGameObject
    public GameObject TalkPanelObj;
    //TalkPanel
    private TalkPanel m_TalkPanel;
    //TalkButton
    public Button talkButton;
    //Talk文字UI
    public Text TalkText;
    //会話進むボタン
    public GameObject talkNextButton;
    //セリフのフェーダー
    private TalkTextFader m_TalkFader;

    /// <summary>
    /// Holds the four stage scripts, indexed by m_sTutorialNum from 0 to 3. Each entry is one
    /// localized string whose lines are separated by "@@".
    /// </summary>
    private string[] m_pSerifs;

    //チュートリアルアクション
    System.Action[] TutrialAction = new System.Action[] { };

    //会話文
    private string[] m_pTalkWards = new string[] { };

    //表示中セリフ
    public int m_sWardsNum;

    //ボイス番号
    int VoiceNum;

    //デバッグでチュートリアルをスキップさせる
    public bool DebugTutorialOFF;

    //マイレコードを再生するフラグ
    public bool myRecordOn;

    //マイレコード用データ
    //ModelBody
    public TextAsset DummyStartRecord;
    //データ内サイズあっているか確認用
    public TextAsset DummyMyRecord;
    //マイレコードを見たときに表示するデータ
    public TextAsset DummyRecord;

    #region 撫でるメーター
    //撫でるメーター
    public RectTransform CircleRectTran;
    //撫でるメーター用Tween
    Tween circleTw;
    #endregion

    #region 指のアイコン
    //指のアイコン
    public RectTransform FingerRectTran;
    //指のアイコン用Tween
    Tween fingerTw;

    #endregion

    //移動範囲目安の撫でる円
    public GameObject MobilmoArea;

    //消したり付けたりに使用
    //CanvasRayCaster
    public GraphicRaycaster t_CanvasRayCaster;

    //コアセレクト
    public CoreSelect t_CoreSelect;

    //PartsConect
    public MobilimoPartsConect t_PartsConect;

    //MoveSet
    public MoveSet t_MoveSet;

    //WorldContents
    public WorldContents t_WorldContents;

    //RecordMobility
    public RecordMobility t_RecodeMobility;

    //MobilmoAction
    public MobilmoAction t_MobilmoAction;

    //DemoWorldMobility
    public DemoWorld t_DemoWorld;


    //パーツリストボタン位置
    public RectTransform partsListButtonTran;
    //レバー位置
    public RectTransform LeverX;
    //回転ボタン位置
    public RectTransform RollControl;
    //生成ボタン位置
    public RectTransform createButton;
    //ワールドボタン位置
    public RectTransform t_WorldButton;
    //録画ボタン位置
    public RectTransform RecButton;

    /// <summary>
    /// Circled by the connect-complete entry (index 6, after 0.6 s) and the control-button entry
    /// (index 7, after 0.1 s), both at scale 0.8.
    /// </summary>
    public RectTransform modelingCompleteButton;

    //モビリティDNA
    public MobilmoDnaController mobilmoDnaCon;

    /// <summary>
    /// Path length summed by DistanceMeasure while its loop runs, compared against that call's
    /// maxDis.
    /// </summary>
    private float MoveDis;

    // Use this for initialization
    void Start()
    {

        //TalkFaderの取得
        m_TalkFader = TalkText.GetComponent<TalkTextFader>();

        //TalkPanelの取得
        m_TalkPanel = TalkPanelObj.GetComponent<TalkPanel>();

        // Fills m_pSerifs before any StartReadText call can index it.
        _SettingDynamicTutorialTexts();

        // Builds the action table that NextWard indexes with the number written after a single "@"
        // in a script line.
        SetTutrialAction();

        //初回チュートリアル終了地点保存キーが存在するか
        if (PlayerPrefs.HasKey("TutorialNum"))
        {
            //チュートリアル地を保管
            m_sTutorialNum = PlayerPrefs.GetInt("TutorialNum");
        }
        else
        {
            // When no key is saved, 0 is stored, but m_sTutorialNum keeps its existing serialized
            // value.
            PlayerPrefs.SetInt("TutorialNum", 0);
        }

        //チュートリアル終了設定
        m_bEndTutorial = PlayerPrefs.HasKey("EndTutorial");
    }

    /// <summary>
    /// チュートリアル セリフ動的取得
    /// </summary>
    void _SettingDynamicTutorialTexts()
    {
        // The slot order is the stage order used by StartReadText: slot n is read when
        // m_sTutorialNum is n.
        this.m_pSerifs = new string[4];
        this.m_pSerifs[0] = LocalizeManager.Instance.GetLocalizeTextContents(Localization.LocalizeKey.T010_Opening_Serif).Content;
        this.m_pSerifs[1] = LocalizeManager.Instance.GetLocalizeTextContents(Localization.LocalizeKey.T010_Mobilmo_Create_Serif).Content;
        this.m_pSerifs[2] = LocalizeManager.Instance.GetLocalizeTextContents(Localization.LocalizeKey.T010_World_Landing_Serif).Content;
        this.m_pSerifs[3] = LocalizeManager.Instance.GetLocalizeTextContents(Localization.LocalizeKey.T010_World_End_Serif).Content;
    }

    // Update is called once per frame
    void Update()
    {
        // The whole loop runs only while m_bIsTutorial is set, and SetTutorialNum with 4 or more
        // turns it off.
        if (m_bIsTutorial)
        {
            //セリフのフェード中ではなく、TalkPanelが表示されているときに次のセリフを表示
            if (m_bIsTutorial && m_TalkFader.IsComplete && m_TalkPanel.CanvasGroup.alpha == 1)
            {
                //次のセリフを表示する
                m_TalkFader.IsComplete = false;
                // IsComplete was cleared just above, so each completed fade advances exactly once.
                // NextWard runs before FadeIn so the new text, and any VoiceNum the line sets, are
                // in place when the fade starts.
                NextWard();

                m_TalkFader.FadeIn(0.5f, this.VoiceNum);
            }

            //ワールドにいる場合
            if (SceneManager.Instance.m_SceneType == eSCENETYPE.WORLD)
            {
                //移動範囲の表示がある場合消す
                if (this.MobilmoArea.activeSelf)
                {
                    // The area marker turned on by the world-button entry (index 11) is switched
                    // off as soon as the world scene is active.
                    this.MobilmoArea.SetActive(false);
                }

                //モブが存在している場合 この範囲から出たらモビリティを初期化
                if(PlayerMobilmoManager.Instance.m_MobilmoObj != null)
                {
                    // Keeps the player's mobility near the start. If it is more than 50 units from
                    // teleporter 0, for example 51, it is moved back to teleporter 0 and reset.
                    if(Vector3.Distance(PlayerMobilmoManager.Instance.m_MobilmoObj.transform.position, TeleportManager.Instance.Teleporters[0].transform.position) > 50)
                    {
                        TeleportManager.Instance.Move((int)0);
                        PlayerMobilmoManager.Instance.Reset();
                    }
                }
            }
        }
    }

    //全体的な流れ
    //TutorialTalk開始
    //TutorialTalkでセリフのタイミングに応じてTutorialが該当するのを引き出す
    //Tutorialでは表示、TutorialTalkのアクション登録（操作毎に終了させて必要ならばタイミングを返す）
    /// <summary>
    /// チュートリアルセリフの処理開始
    /// </summary>
    public void StartReadText()
    {
        // Lets the panel catch taps again, since TalkPanelHide(true) turns blocksRaycasts off.
        this.m_TalkPanel.CanvasGroup.blocksRaycasts = true;
        this.TalkPanelObj.SetActive(true);

        ReadText(this.m_pSerifs[m_sTutorialNum]);
        m_sWardsNum = 0;
        this.NextWard();

        //OnTalkButtonを追加
        talkButton.onClick.AddListener(OnTalkButton);

        //テキストの表示アニメーション
        this._ShowTalk();

        // Shows the panel with the circle hidden and the control UI off. The raycaster stays
        // enabled because rayBlock defaults to false.
        TalkPanelHide(false);
    }

    /// <summary>
    /// テキスト表示
    /// </summary>
    private void _ShowTalk()
    {
        //セリフのフェードイン
        this.m_TalkFader.FadeIn(0.5f, this.VoiceNum);

        //セリフパネルのフェードイン
        m_TalkPanel.FadeInToNavit(0.5f);
    }

    /// <summary>
    /// 配列に切り分け
    /// </summary>
    /// <param name="serifs"></param>
    private void ReadText(string serifs)
    {
        // Splitting on "@@" first keeps the single "@" action tags inside each line for NextWard.
        // Empty parts are kept, so "A@@@@B" yields three lines, with an empty one in the middle.
        m_pTalkWards = serifs.Split(new string[] { "@@" }, System.StringSplitOptions.None);
    }

    /// <summary>
    /// TalkButton処理
    /// </summary>
    public void OnTalkButton()
    {
        // Taps during a fade are ignored. Otherwise the line fades out, and Update advances once
        // the fader reports completion while the panel alpha is 1.
        if (m_TalkFader.m_bIsFade == false)
        {
            m_TalkFader.FadeOut(0.5f);
        }
    }

    /// <summary>
    /// 次のセリフ
    /// </summary>
    public void NextWard()
    {
        this.talkButton.gameObject.SetActive(true);

        // Reading past the end clamps to the last line, which is then shown again and its action
        // re-run if it has one. With 3 lines and m_sWardsNum 3, index 2 is shown and the counter
        // returns to 3.
        if (m_pTalkWards.Length <= m_sWardsNum)
        {
            m_sWardsNum = m_pTalkWards.Length - 1;
        }

        //IndexOfの単語以降が処理対象の文字
        if (m_pTalkWards[m_sWardsNum].IndexOf("@") >= 0)
        {
            // A tagged line such as "Hello#3@5" splits into "Hello#3" and "5". Entry 5 runs first,
            // then the "#" split gives the text "Hello" and voice 3. Only str[1] is read, and
            // int.Parse throws if that part is not a number.
            string[] str = m_pTalkWards[m_sWardsNum].Split(new string[] { "@" }, System.StringSplitOptions.None);
            int Action = int.Parse(str[1]);

            //設定したActionの実行
            TutrialAction[Action]();

            //ボイス番号の取得
            string[] voice = str[0].Split(new string[] { "#" }, System.StringSplitOptions.None);
            // A line without "#" leaves VoiceNum at the previous line's value.
            if (voice.Length >= 2)
            {
                VoiceNum = int.Parse(voice[1]);
            }

            //文字を取得して表示するものに代入
            TalkText.text = voice[0];
        }
        else
        {
            //ボイス番号の取得
            string[] voice = m_pTalkWards[m_sWardsNum].Split(new string[] { "#" }, System.StringSplitOptions.None);
            // Untagged lines get the same voice parsing and run no action. For example, "Hi#2"
            // shows "Hi" with voice 2.
            if (voice.Length >= 2)
            {
                VoiceNum = int.Parse(voice[1]);
            }

            TalkText.text = voice[0];
        }

        // Points at the line to show next, which Update's following advance relies on.
        m_sWardsNum++;
    }

    /// <summary>
    /// テキストパネルを隠す
    /// </summary>
    /// <param name="hide">true=隠す, false=出す</param>
    public void TalkPanelHide(bool hide, bool rayBlock = false)
    {
        //消す
        if (hide)
        {
            // Hiding fades both panel parts out over 0.2 s and lets taps pass through the panel.
            // It also re-activates talkNextButton, which the near-mob entry (index 20)
            // deactivates.
            m_TalkPanel.FadeOutToPanel(0.2f);
            m_TalkPanel.FadeOutToNavit(0.2f);

            m_TalkPanel.CanvasGroup.blocksRaycasts = false;

            //UI消す
            UIManager.Instance.UIHide(false);
            this.CircleRectTran.gameObject.SetActive(false);
            this.talkNextButton.SetActive(true);
        }
        else//出す
        {
            m_TalkPanel.FadeInToPanel(0.2f);
            m_TalkPanel.FadeInToNavit(0.2f);

            m_TalkPanel.CanvasGroup.blocksRaycasts = true;

            //UI出す(操作UI以外)
            UIManager.Instance.UIHide(true);
            // The circle is hidden in both branches. Callers that want it, such as the
            // world-button entry, call CircleSet after this, and its delayed show makes the circle
            // appear later.
            this.CircleRectTran.gameObject.SetActive(false);

            // Showing the panel always disables the control UI. Handlers that need the controls
            // turn them on after hiding the panel, as index 2 does in the world scene and index 12
            // does.
            UIManager.Instance.SetControlUI(false);
        }

        // The raycaster is re-enabled on every call. Only rayBlock true leaves it disabled,
        // blocking canvas input until a later call.
        this.t_CanvasRayCaster.enabled = true;
        if (rayBlock)
        {
            this.t_CanvasRayCaster.enabled = false;
        }
    }


    //以下セリフ操作（Action投げると次のセリフになる）

    //チュートリアルアクション
    private void SetTutrialAction()
    {
        //セリフを返すだけのほか使われてないアクションは作らない
        TutrialAction = new System.Action[]
        {
            //惑星に重力を付け、次のタップで降りる
            () =>
            {
                // Index 0. Like most entries, it runs when its line is shown and rebinds the talk
                // button. Its tap handler acts only when no fade is running, so early taps do
                // nothing and the handler stays bound. Gravity is added at once, and the landing
                // happens on tap.
                TeleportManager.Instance.Teleporters[0].gameObject.AddComponent<PlanetGravity>();

                //ボタンのバグを防ぐためにリスナークリア
                this.talkButton.onClick.RemoveAllListeners();

                // On tap, this stores GroundHeightOf(0) as the save position, switches to the
                // world scene and shows the planet map. It then plays the DummyStartRecord
                // recording and fades the line out to advance.
                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        //プラネットに降りる処理
                        PlayerMobilmoManager.Instance.m_vSavePos = TeleportManager.Instance.GroundHeightOf(0);
                        SceneManager.Instance.SceneChange(eSCENETYPE.WORLD);
                        WorldManager.Instance.PlanetMap.SetActive(true);

                        UIManager.Instance.UIHide(true);

                        //録画再生
                        StartCoroutine(MobilmoManager.Instance.recordingRecreateMobility(this.DummyStartRecord.text));

                        this.OnTalkButton();

                        // Clearing and then re-adding OnTalkButton returns the button to plain
                        // advancing. Every handler below ends with this pair except indexes 9 and
                        // 16.
                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(this.OnTalkButton);
                    }
                });
            },

            //生成開始処理
            () =>
            {
                // Index 1. On tap, it removes the gravity added by index 0, clears nearby mobs,
                // fades the line out and opens the create panel in mobility mode.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        //重力を切ってモビリティ生成の処理
                        TeleportManager.Instance.Teleporters[0].gameObject.RemoveComponent<PlanetGravity>();

                        //近づいてくる敵の消去
                        MobilmoManager.Instance.DestroyNearmobObject();

                        this.m_TalkFader.FadeOut(0.5f);

                        ModuleManager.Instance.isCreatingNewModule = false;
                        CreateManager.Instance.m_eCreateType = eCreateType.MOBILMO;
                        CreateManager.Instance.InitCreatePanel();

                        //セリフが被って見られるので少し間を開ける
                        DOVirtual.DelayedCall(0.5f, () =>
                        {
                            // After 0.5 s, the same length as the fade-out above, the stage
                            // becomes 1. ChangeTutorialScene then switches to the create scene and
                            // starts reading script 1.
                            SetTutorialNum(1);
                            ChangeTutorialScene();
                        });

                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(this.OnTalkButton);
                    }
                });
            },


            //チュートリアル終了処理
            () =>
            {
                // Index 2 ends the tutorial on tap.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        TalkPanelHide(true);

                        //出力用のモビリティを取得
                        int id = 0;
                        // The id sent with the prize request comes from the world mobility in the
                        // world scene, or the current mobility in the my-page scene. In any other
                        // scene it stays 0.
                        if(SceneManager.Instance.m_SceneType == eSCENETYPE.WORLD)
                        {
                            id = MobilmoManager.Instance.worldMobilmoObj.GetComponent<Mobilmo>().mobilmoId;
                            UIManager.Instance.SetControlUI(true);
                        }

                        if (SceneManager.Instance.m_SceneType == eSCENETYPE.MYPAGE)
                        {
                            id = MyPageManager.Instance.CurrentMobility.GetComponent<Mobilmo>().mobilmoId;
                        }

                        // Type 4 is the same number passed to UIManager.SetPrized by index 19.
                        ApiPrizedManager.Instance.SendPrizedRequest(4, id);

                        //こちらでセットするのはチュートリアルのみ取得
                        SetTutorialNum(4);

                        // Stage 4 clears m_bIsTutorial and is saved as TutorialNum. Start reads
                        // the EndTutorial key into m_bEndTutorial on later launches.
                        PlayerPrefs.SetInt("EndTutorial", 1);

                        m_bEndTutorial = true;

                        //アナリティクスの記録
                        AnalyticsManager.Instance.CountEventAnalyticsLog(ConstantManager.TutorialFinishCount);

                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(this.OnTalkButton);
                    }
                });
            },

            //チュートリアル終了後
            () =>
            {
                // Index 3. On tap, it hides the panel, advances, and hides both the finger and the
                // circle.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        TalkPanelHide(true);

                        OnTalkButton();
                        this.FingerRectTran.gameObject.SetActive(false);
                        this.CircleRectTran.gameObject.SetActive(false);

                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(this.OnTalkButton);
                    }
                });
            },
            //モビリティを動かしてみましょう　右側の絵でパーツを選択
            () =>
            {
                // Index 4. On tap, it selects the right-hand core, then after 2 s circles it at
                // scale 1, projecting its world position through the modeling camera once.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        TalkPanelHide(true);

                        OnTalkButton();

                        t_CoreSelect.SelectRight();
                        //UI消す
                        UIManager.Instance.UIHide(false);

                        //指の位置、コア丸
                        CircleSet(t_CoreSelect.GetSelectObj().transform, CameraManager.Instance.ModelingCamera, 2, 1);

                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(this.OnTalkButton);
                    }
                });
            },

            //選んだ部位をつなげます
            () =>
            {
                // Index 5. On tap, it hides the panel, advances, and circles the parts-list button
                // after 0.1 s at scale 0.6.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        TalkPanelHide(true);

                        OnTalkButton();

                        CircleSet(partsListButtonTran,0.1f,0.6f);

                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(this.OnTalkButton);
                    }
                });
            },
            //好きなところでつないでOKボタン関連
            () =>
            {
                // Index 6. On tap, it circles the completion button, sets the connector's
                // Tutorialnext flag, then calls OnPartsListComplete with that flag already set.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        TalkPanelHide(true);
                        OnTalkButton();

                        CircleSet(this.modelingCompleteButton, 0.6f,0.8f);
                        t_PartsConect.Tutorialnext = true;
                        t_PartsConect.OnPartsListComplete();

                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(this.OnTalkButton);
                    }
                });
            },

            //「操作ボタン」に留めると部位が動かせます
            () =>
            {
                // Index 7. On tap, it sets the tutorial flags on MoveSet and PlayerMobilmoManager,
                // hides the finger and circles the completion button.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        TalkPanelHide(true);
                        OnTalkButton();

                        t_MoveSet.m_bTutorialNext = true;

                        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_bTutorialLever = true;

                        FingerRectTran.gameObject.SetActive(false);

                        CircleSet(this.modelingCompleteButton,0.1f,0.8f);
                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(this.OnTalkButton);
                    }
                });
            },

            //上のボタンでたくさんのモビリティを見れる
            () =>
            {
                // Index 8. On tap, it advances, ends the demo world and changes to the NAME_NEW
                // scene.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        OnTalkButton();

                        //デモ終了
                        t_DemoWorld.DemoEnd();

                        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.NAME_NEW);

                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(this.OnTalkButton);
                    }
                });
            },

            //上のボタンで作ったモビリティを見れる
            () =>
            {
                // Index 9. On tap, it moves to stage 2 and calls the create-mobility handler. It
                // leaves the talk button with no listener until another entry or StartReadText
                // adds one.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        OnTalkButton();
                        SetTutorialNum(2);

                        //モビリティ０処理
                        SingletonMonoBehaviour<ApiMobilityManager>.Instance.clickCreatMobilityButton();

                        this.talkButton.onClick.RemoveAllListeners();
                    }
                });
            },

            //フインガーで一時非表示の各セリフを表示
            //生成ボタン
            () =>
            {
                // Index 10. On tap, it hides the panel with canvas input blocked and circles the
                // create button after 0.1 s. After 2 s it shows the panel again, which re-enables
                // the raycaster, and hides the circle, so input is blocked for those 2 s.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        OnTalkButton();

                        TalkPanelHide(true, true);
                        //生成ボタン
                        CircleSet(createButton, 0.1f, 0.7f);

                        //読みづらいので見てる時間調整
                        DOVirtual.DelayedCall(2, () =>
                        {
                            TalkPanelHide(false);
                            CircleRectTran.gameObject.SetActive(false);
                        });

                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(this.OnTalkButton);
                    }
                });
            },

            //ワールドボタン
            () =>
            {
                // Index 11. On tap, it circles the world button and turns on the movement-area
                // marker, which Update turns off once the world scene is active.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        TalkPanelHide(true);
                        CircleSet(t_WorldButton,0.1f,0.6f);

                        OnTalkButton();

                        MobilmoArea.SetActive(true);

                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(this.OnTalkButton);
                    }
                });
            },

            //パイロットを操作しよう
            () =>
            {
                // Index 12. On tap, it enables the control UI, starts the alternating roll and
                // lever finger hints, and starts measuring how far the player's mobility travels.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        OnTalkButton();

                        TalkPanelHide(true);

                        //回ったり動いたりボタンを使えるようにする
                        SingletonMonoBehaviour<UIManager>.Instance.SetControlUI(true);

                        //ボタンとレバーの指指してます
                        StartCoroutine(this.LeverandRollFinger());

                        //レバー処理を終えるとこちらも消える　バグ回避のためにメソッド
                        StartCoroutine(DistanceMeasure(PlayerMobilmoManager.Instance.m_MobilmoObj.transform, 20, () => 
                        {
                            // After 20 units of summed travel, the panel returns and the finger is
                            // hidden, which makes LeverandRollFinger stop at its next check.
                            TalkPanelHide(false);
                            FingerRectTran.gameObject.SetActive(false);
                        }));

                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(OnTalkButton);
                    }
                });
            },

            //戻ってワールドを遊んでみましょう　のボタン
            () =>
            {
                // Index 13. On tap, it advances, teleports back to teleporter 0 and re-initializes
                // the world camera.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        OnTalkButton();

                        //初期位置へ移動
                        SingletonMonoBehaviour<TeleportManager>.Instance.Move(0);

                        //カメラが場所移動させる
                        SingletonMonoBehaviour<CameraManager>.Instance.InitSceneCamera(eSCENETYPE.WORLD);

                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(this.OnTalkButton);
                    }
                });
            },

            //録るボタン2回で録画開始場面選択
            () =>
            {
                // Index 14. On tap, it hides the control UI, circles the record button after 0.1 s
                // at scale 0.5, and sets WorldContents' tutorial record flag.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        TalkPanelHide(true);

                        //UI消す
                        UIManager.Instance.SetControlUI(false);

                        //着いたら指指しながらセリフ表示
                        OnTalkButton();

                        //録るボタンを指してる場面 ボタンは番号でなくMobilmoRecordボタンの位置
                        CircleSet(this.RecButton, 0.1f, 0.5f);

                        t_WorldContents.m_bisTutorialRecordReady = true;

                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(OnTalkButton);
                    }
                });
            },

            //とったのと次どうぞを選んであらかじめ取っていたものを出す
            () =>
            {
                // Index 15. On tap, it clears myRecordOn and the flag set by index 14, returns to
                // teleporter 0, clears nearby mobs and plays the DummyRecord recording.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        OnTalkButton();

                        myRecordOn = false;
                        t_WorldContents.m_bisTutorialRecordReady = false;

                        SingletonMonoBehaviour<TeleportManager>.Instance.Move(0);
                        SingletonMonoBehaviour<CameraManager>.Instance.InitSceneCamera(eSCENETYPE.WORLD);

                        //ワールド上になるモビリティ生成を止める
                        SingletonMonoBehaviour<MobilmoManager>.Instance.DestroyNearmobObject();

                        //マイレコード表示
                        StartCoroutine(MobilmoManager.Instance.recordingRecreateMobility(this.DummyRecord.text));

                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(this.OnTalkButton);
                    }
                });
            },

            //プレイ回数参照の場面へ移行
            () =>
            {
                // Index 16 moves to stage 3 and restarts reading with script 3. It does not
                // restore a listener itself, because StartReadText adds OnTalkButton.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        this.talkButton.onClick.RemoveAllListeners();
                        // Must come before StartReadText, which reads m_pSerifs at the current
                        // stage. Otherwise the old stage's script would reload.
                        SetTutorialNum(3);

                        //SetTutorialNum(3)以下のシーン移行でRecord開いてるかもなので強制的に閉じる
                        t_RecodeMobility.CloseMobilmoDnaUI();

                        //配列を読みなおして再開
                        StartReadText();

                        //モビリティは作られたまま残っているから膨大なエラー避けする
                        mobilmoDnaCon.DeleteCreatedObjectInRaderOfDna();

                        //近づいてくる敵の消去
                        MobilmoManager.Instance.DestroyNearmobObject();
                    }
                });
            },

            //マイページの使い方３通り
            () =>
            {
                // Index 17. On tap, it hides the panel, advances and calls
                // ModuleManager.CursorActionParts.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        TalkPanelHide(true);

                        OnTalkButton();

                        //プレイ数切り替え
                        SingletonMonoBehaviour<ModuleManager>.Instance.CursorActionParts();

                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(this.OnTalkButton);
                    }
                });
            },

            //カスタム機、ソードマスターの確認と操作してみて
            () =>
            {
                // Index 18. On tap, it hides the panel, advances and starts MobilmoAction's finger
                // hint.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        TalkPanelHide(true);

                        OnTalkButton();

                        t_MobilmoAction.TutorialFinger();

                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(OnTalkButton);
                    }
                });
            },

            //確認して次どうぞを押したら重要度別の絵を出す
            () =>
            {
                // Index 19. On tap, it advances, hides the panel, and after 0.1 s asks UIManager
                // for prize display 4.
                this.talkButton.onClick.RemoveAllListeners();

                this.talkButton.onClick.AddListener(() =>
                {
                    if (m_TalkFader.m_bIsFade == false)
                    {
                        OnTalkButton();
                        TalkPanelHide(true);

                        //クールタイムが綺麗に映るようにクリア演出を遅らせる
                        DOVirtual.DelayedCall(0.1f, () =>
                        {
                            //重要度ごとの演出申請
                            SingletonMonoBehaviour<UIManager>.Instance.SetPrized(4);
                        });

                        this.talkButton.onClick.RemoveAllListeners();

                        this.talkButton.onClick.AddListener(this.OnTalkButton);
                    }
                });
            },

            //近くのモブを円で指す
            () =>
            {
                // Index 20 acts as soon as its line is shown, not on tap, and leaves the button's
                // listeners as they were. The panel fades in but lets taps through, the control UI
                // is off, and the next arrow is hidden.
                UIManager.Instance.UIHide(false);
                this.m_TalkPanel.CanvasGroup.blocksRaycasts = false;
                this.m_TalkPanel.FadeInToPanel(0.2f);
                this.m_TalkPanel.FadeInToNavit(0.2f);

                UIManager.Instance.SetControlUI(false);
                //NextArrow表示せず、円表示レイキャストブロックは必要
                this.talkNextButton.SetActive(false);



                // When at least one nearby mob exists, the circle tracks the first one every
                // frame. When there are none, this entry shows no circle.
                if (MobilmoManager.Instance.nearmobObjList.Count > 0)
                {
                    Transform MobTran = MobilmoManager.Instance.nearmobObjList[0].transform;
                    StartCoroutine(CircleSetLoop(MobTran, CameraManager.Instance.MainCamera));
                }
            }
        };
    }

    //リザンプション
    public void Resumption()
    {
        // When DebugTutorialOFF is set, resuming is skipped entirely and m_bIsTutorial is left
        // unchanged.
        if (DebugTutorialOFF)
        {
            return;
        }

        Debug.Log("途中再開");

        // Set before the scene change so that Update's tutorial handling is active in the resumed
        // scene.
        m_bIsTutorial = true;

        ChangeTutorialScene();
    }

    /// <summary>
    /// チュートリアル状態でシーン遷移
    /// </summary>
    void ChangeTutorialScene()
    {
        // Only stages 0 to 3 have a branch. Any other value changes nothing.
        switch (m_sTutorialNum)
        {
            case 0:
                // Stage 0 only changes the scene; reading does not start here.
                SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.TUTORIAL);
                break;

            case 1:
                SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.CREATE);
                StartReadText();
                break;

            case 2:
                //Tursialを2から再開するときは次にマイページに行くので2にしている
                SingletonMonoBehaviour<MyPageManager>.Instance.pressMyPageCount = 2;
                SingletonMonoBehaviour<ApiMobilityManager>.Instance.GetMyMobilityResponse();
                StartReadText();
                break;

            case 3:
                //Tursialを3から再開するときは次にマイページに行くので2にしている
                SingletonMonoBehaviour<MyPageManager>.Instance.pressMyPageCount = 2;
                SingletonMonoBehaviour<ApiMobilityManager>.Instance.GetMyMobilityResponse();
                StartReadText();
                break;
        }
    }


    //セリフの回数セット
    public void SetTutorialNum(int num)
    {
        m_sTutorialNum = num;

        // Values below 4 keep the tutorial running, and 4 or more end it. The value is saved at
        // once, so a restart resumes from it.
        if (num < 4)
        {
            m_bIsTutorial = true;
        }
        else
        {
            m_bIsTutorial = false;
        }

        //セーブ
        PlayerPrefs.SetInt("TutorialNum", num);
    }

    /// <summary>
    /// マイレコード再生
    /// </summary>
    public void MyRecordPlay()
    {
        // Plays back the DummyMyRecord recording through MobilmoManager without touching the
        // tutorial stage.
        StartCoroutine(MobilmoManager.Instance.recordingRecreateMobility(this.DummyMyRecord.text));
    }

    //レバーとロールの指のアニメーション
    public IEnumerator LeverandRollFinger()
    {
        // Alternates 4 s of the roll hint with 4 s of the lever hint while the finger is active.
        // Hiding the finger elsewhere ends the loop at the next check and kills the finger tween.
        this.FingerRectTran.gameObject.SetActive(true);

        while (this.FingerRectTran.gameObject.activeSelf)
        {
            //TUTORIALがDistanceで使っている為一時前寄り
            RollFinger();

            yield return new WaitForSeconds(4f);

            if (!this.FingerRectTran.gameObject.activeSelf)
            {
                this.fingerTw.Kill(false);
                break;
            }

            LeverFinger();

            yield return new WaitForSeconds(4f);

            if (!this.FingerRectTran.gameObject.activeSelf)
            {
                this.fingerTw.Kill(false);
                break;
            }
        }
    }

    //レバー用指のアニメーション
    public void LeverFinger()
    {
        // Lever hint: moves from the lever to 40 units above it over 2 s, and jumps back to the
        // lever on every loop.
        this.FingerSet(this.LeverX.position, this.LeverX.position + new Vector3(0, 40, 0));
    }

    //回転ボタン用指のアニメーション
    void RollFinger()
    {
        // Roll hint: sweeps from 100 units left of the roll control to 100 units right and back
        // again (Yoyo), repeating until killed.
        this.FingerSet(this.RollControl.position - new Vector3(100, 0, 0), this.RollControl.position + new Vector3(100, 0, 0), LoopType.Yoyo);
    }

    //目玉丸の設定 （オブジェクトGameOb, カメラ, サイズ）
    public void CircleSet(Transform target, Camera cam, float delay, float size = 1)
    {
        // Kills any pending circle tween so an earlier delayed call cannot move the circle after
        // this one. The circle stays hidden until the delay ends.
        this.circleTw.Kill(false);
        this.CircleRectTran.gameObject.SetActive(false);

        this.CircleRectTran.localScale = new Vector3(size, size, size);

        this.circleTw = DOVirtual.DelayedCall(delay, () => 
        {
            this.CircleRectTran.gameObject.SetActive(true);
            // The target's screen position is taken once, when the delay ends, so the circle does
            // not follow the target afterwards, unlike in CircleSetLoop.
            this.CircleRectTran.position = RectTransformUtility.WorldToScreenPoint(cam, target.position);
        });
    }

    //目玉丸の設定（２D）
    public void CircleSet(RectTransform tran, float delay, float size = 1)
    {
        // Same delayed show as the 3D overload, but the circle is placed straight at the
        // RectTransform's position. For example, createButton is circled after 0.1 s at scale 0.7.
        this.circleTw.Kill(false);
        this.CircleRectTran.gameObject.SetActive(false);

        this.CircleRectTran.localScale = new Vector3(size, size, size);

        this.circleTw = DOVirtual.DelayedCall(delay, () =>
        {
            this.CircleRectTran.gameObject.SetActive(true);
            this.CircleRectTran.position = tran.position;
        });
    }

    //オブジェクトを追い続けさせる増えて項目
    public IEnumerator CircleSetLoop(Transform target, Camera cam)
    {
        this.CircleRectTran.gameObject.SetActive(true);

        // Runs every frame until the circle is hidden elsewhere or the target is destroyed.
        // Unity's overloaded bool check on target covers the destroyed case.
        while (this.CircleRectTran.gameObject.activeSelf)
        {
            if (!target)
            {
                break;
            }

            this.CircleRectTran.position = RectTransformUtility.WorldToScreenPoint(cam, target.position);
            yield return null;
        }
    }

    //指のアイコンのポジション操作
    public void FingerSet(Vector3 start, Vector3 end,LoopType loopType = LoopType.Restart)
    {
        // Kills the previous finger tween so that only one hint animates at a time.
        this.fingerTw.Kill(false);
        this.FingerRectTran.gameObject.SetActive(true);

        //スタート位置
        this.FingerRectTran.position = start;

        // Moves from start to end over 2 s. A loop count of -1 repeats forever, so only a Kill,
        // here or in LeverandRollFinger, stops it.
        this.fingerTw = this.FingerRectTran.DOMove(end, 2.0f)
                            .SetEase(Ease.InQuart).SetEase(Ease.InOutQuart)
                                .SetLoops(-1, loopType);
    }

    /// <summary>
    /// Handle of the JointCircle run tied to the current drag hint, so the tween callbacks can stop
    /// the previous run.
    /// </summary>
    IEnumerator circleCoroutine;

    //動かす指をドラッグ風に動かす
    public void FingerSet(Vector3 start, Vector3 end, Camera cam1, Camera cam2 , float time)
    {
        // Drag hint between two world points, each converted to screen space with its own camera.
        this.fingerTw.Kill(false);
        //カメラから見たスクリーン上の座標に変換
        Vector2 startpos = RectTransformUtility.WorldToScreenPoint(cam1, start);
        Vector2 EndPos = RectTransformUtility.WorldToScreenPoint(cam2, end);

        this.FingerRectTran.gameObject.SetActive(true);
        //スタート位置
        this.FingerRectTran.position = startpos;

        this.fingerTw =  this.FingerRectTran.DOMove(EndPos, time).SetEase(Ease.InQuart)
                .SetEase(Ease.InOutQuart)
                .SetLoops(-1)
                //ループ毎の開始時
                .OnStart(()=> 
                {
                    // At each loop start, JointCircle is started so the circle jumps from the
                    // start point to the end point in step with the finger.
                    this.circleCoroutine = this.JointCircle(startpos, EndPos, 0.3f);
                    StartCoroutine(this.circleCoroutine);
                })
                //ループ終了時
                .OnStepComplete(()=> 
                {
                    // Stopping the previous run before starting a new one keeps at most one
                    // JointCircle moving the circle.
                    StopCoroutine(this.circleCoroutine);
                    this.circleCoroutine =  this.JointCircle(startpos, EndPos, 0.3f);
                    StartCoroutine(this.circleCoroutine);
                })
                //アニメーション毎にチェック
                .OnUpdate(()=> 
                {
                    // Hiding the finger from outside ends this tween on its next update, which
                    // triggers the OnKill cleanup below.
                    if (!this.FingerRectTran.gameObject.activeSelf)
                    {
                        //強制終了
                        this.fingerTw.Kill(false);
                    }
                })
                .OnKill(()=> 
                {
                    // On kill, the running JointCircle is stopped, the handle is cleared and the
                    // circle is hidden.
                    StopCoroutine(this.circleCoroutine);
                    this.circleCoroutine = null;
                    this.CircleRectTran.gameObject.SetActive(false);
                });
    }

    //指の移動に同期させた円の挙動
    public IEnumerator JointCircle(Vector2 startPos, Vector2 endPos, float size)
    {
        // Shows the circle at the start point, scaled by size, moves it to the end point after 1
        // s, and ends after another 1 s. This timing does not depend on the tween's duration.
        this.CircleRectTran.gameObject.SetActive(true);
        this.CircleRectTran.localScale = new Vector3(size, size, size);
        CircleRectTran.position = startPos;

        yield return new WaitForSeconds(1f);

        CircleRectTran.position = endPos;

        yield return new WaitForSeconds(1f);
    }

    //オブジェクトの移動距離を測る
    public IEnumerator DistanceMeasure(Transform taget,float maxDis,System.Action EndAction = null)
    {
        // Both positions start equal, so the first sample adds 0.
        Vector3 prevpos = taget.position;
        Vector3 NowPos = taget.position;

        // Reset here because MoveDis is a field and keeps the sum from any earlier run.
        MoveDis = 0;

        //操作ボタン指指せ4秒控え毎時間じゃ足りないバグ回避
        while (MoveDis < maxDis)
        {
            NowPos = taget.position;

            // Sums the step lengths between samples, so back-and-forth movement counts as well. At
            // 3 units per half second with maxDis 20, the sums go 0, 3, 6 and so on up to 21, and
            // the loop ends after the eighth sample, about 4 s in.
            MoveDis += Vector3.Distance(NowPos, prevpos);
            prevpos = taget.position;

            //フレーム制御(大事)
            yield return new WaitForSeconds(0.5f);
        }

        // EndAction is optional. When it is null, the coroutine just ends.
        if(EndAction != null)
        {
            EndAction();
        }
    }
}
