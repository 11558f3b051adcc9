/*
 * Runs the MyPage screen, where the player's saved mobilities are shown as a carousel with
 * background strips and floors that loop as the player browses. Next and previous buttons, flicks
 * read in Update, and selection by id all go through showMobilityInMyPage, which moves the
 * selected, previous and next items into place and fills the name, number, medal, heart and
 * reaction displays. The background loop keeps ring indices (LineIndex over 3 strips, FloorIndex
 * over 5 floors), and new presses are refused while the item tween or the centre floor tween is
 * still playing. Other handlers leave MyPage for the create, world or module screens, and each one
 * clears the item list or asks the API managers for fresh data before or during the scene change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;


/// <summary>
/// Singleton that owns the carousel's items and selection state; other code reaches it through
/// SingletonMonoBehaviour&lt;MyPageManager&gt;.Instance.
/// </summary>
public class MyPageManager : SingletonMonoBehaviour<MyPageManager>
{
	public MyPageContents Contents;
    public MyPageCreationLocation Location;
    /// <summary>
    /// Items in carousel order; CurrentIndex, GetPrevIndex and GetNextIndex all index into this
    /// list, so it must not be empty while the carousel is drawn.
    /// </summary>
    public List<MyPageMobilmoItem> MyMobilmoItemList = new List<MyPageMobilmoItem>();

	public int SelectMoblityId;

	public ContactSetting Contact;

	public GameObject[] createPanel;

	public GameObject CurrentMobility;

	/// <summary>
	/// Separate from MyMobilmoItemList.Count: browsing and background looping only happen when this
	/// is above 1, and a value of exactly 1 hides the switch buttons.
	/// </summary>
	public int MobilityCount;
    [SerializeField]
    public int CurrentIndex;

	public GameObject userSettingPanel;

	/// <summary>
	/// Guard value for the MyPage and create-back buttons: pressWorldMenuButton ignores presses
	/// while it is 1, and pressCreateBackButton ignores them while it is 2.
	/// </summary>
	[HideInInspector]
    public int pressMyPageCount;

    /// <summary>
    /// Tween of the selected item into the centre slot; the browse buttons do nothing while it
    /// plays.
    /// </summary>
    private Tweener m_CurrentTween;
    /// <summary>
    /// Tween of the floor that moves into the centre slot; it also blocks the browse buttons, and
    /// when it finishes that floor is switched back on.
    /// </summary>
    private Tweener m_MovingTween;

    [HideInInspector]
    public bool isCreatedMobility = false;

    [HideInInspector]
	public int pressCnt = 0;

	/// <summary>
	/// Ring indices: LineIndex runs 0 to 2 over LoopObjs and FloorIndex runs 0 to 4 over FloorObjs,
	/// and both wrap in the _Loop methods.
	/// </summary>
	int LineIndex = 0;
	int FloorIndex = 0;

    /// <summary>
    /// Local positions of the three looping background strips; slot 0 is the one a strip is snapped
    /// to before it tweens along.
    /// </summary>
    Vector3[] LinePos = new Vector3[]
    {
        new Vector3(220f, 520f, 0f),
        new Vector3(-385f, 230f, 0f),
        new Vector3(-1020f, -75f, 0f),
    };
    /// <summary>
    /// Local positions of the five floors; index 2 is the middle slot, whose tween decides when the
    /// floor and info panels show again.
    /// </summary>
    Vector3[] FloorPos = new Vector3[]
    {
        new Vector3(996f, 346f, 0f),
        new Vector3(485f, 165f, 0f),
        new Vector3(-25f, 0f, 0f),
        new Vector3(-500f, -170f, 0f),
        new Vector3(-987f, -351f, 0f),
    };

    /// <summary>
    /// Set once the scene has left MyPage, so items are hidden only once per exit and
    /// _HideOneOnlyMobility cannot turn them back on.
    /// </summary>
    bool m_bSceneMoved = false;

	public bool isChangingMypage = false;
    /// <summary>
    /// 現状のMobility画面に遷移
    /// </summary>
    public void MoveToCreateModeSelect()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.CREATEMODESELECT);        
    }

    public void OnCreateMobilimo()
    {
        // Both create entry points set this flag before the shared transition; here it is false,
        // so an entire mobility is built rather than a single module.
        SingletonMonoBehaviour<ModuleManager>.Instance.isCreatingNewModule = false;
        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.Init();
        //パネルの表示
        _TransitionCreateScene();
    }

    public void OnCreateModule()
    {
        SingletonMonoBehaviour<ModuleManager>.Instance.isCreatingNewModule = true;
        SingletonMonoBehaviour<ModuleManager>.Instance.DeleteAllActionPartsInActionPartsPanel();

        _TransitionCreateScene();
    }

    /// <summary>
    /// Leaves the MyPage view state: hides the planet map, turns off blur, resets brightness and
    /// disables the mobility camera.
    /// </summary>
    public void InitPosition()
    {
        WorldManager.Instance.PlanetMap.SetActive(false);

        SingletonMonoBehaviour<CameraManager>.Instance.SetBlur(false);
        SingletonMonoBehaviour<ColorManager>.Instance.BrightInit();


        CameraManager.Instance.MobilityCamera.enabled = false;

    }

	public void ReWoldPage()
	{
		// Shows the loading screen and asks the API for the selected mobility by its id as a
		// string.
		SingletonMonoBehaviour<UIManager>.Instance.SetLoading(true);
		string SelectMoblityStr = SingletonMonoBehaviour<MyPageManager>.Instance.SelectMoblityId.ToString();
		SingletonMonoBehaviour<ApiMobilityManager>.Instance.GetMobilityResponse(this.SelectMoblityId.ToString(), true, false);
	}

	public void returnWorldPage()
	{
        // Nothing happens while the API reports it cannot be reached.
        if (!SingletonMonoBehaviour<APIManager>.Instance.isNotReachable)
        {
            // Must read the selected id before _DeleteMyMobilmoItemList clears the list that
            // CurrentIndex points into.
            this.SelectMoblityId = this.MyMobilmoItemList[CurrentIndex].Id;
			string SelectMoblityStr = SingletonMonoBehaviour<MyPageManager>.Instance.SelectMoblityId.ToString();
			SingletonMonoBehaviour<ApiUserManager>.Instance.GetUserResponse
				(SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId.ToString());
            _DeleteMyMobilmoItemList();
            SingletonMonoBehaviour<UIManager>.Instance.SetLoading(true);
            Contents.WorldButtonEvent.enabled = false;
        }
    }

    /// <summary>
    /// Coroutine that checks every 0.5 seconds until the player's mobility object exists, then
    /// restores the world view: planet map on, camera turned toward its parent, player placed at
    /// the saved position, createNewMobilityId cleared to 0, and the world camera set up.
    /// </summary>
    public IEnumerator MobilityToWorld(bool isChange)
    {
        while (SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj == null)
        {
            yield return new WaitForSeconds(0.5f);
        }
        WorldManager.Instance.PlanetMap.SetActive(true);
        Vector3 vPlanetPos = WorldManager.Instance.m_Planet.transform.position;

        Transform mainCameraTrans = CameraManager.Instance.MainCamera.transform;

        mainCameraTrans.LookAt(mainCameraTrans.parent.transform, mainCameraTrans.up);

        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.RespornSavePosition();

        SingletonMonoBehaviour<ApiMobilityManager>.Instance.createNewMobilityId = 0;

        CameraManager.Instance.InitSceneCamera(eSCENETYPE.WORLD);
        yield break;
    }


	//世界を見るボタンを押した時の挙動
	//現段階ではMypage
	public void pressWorldMenuButton(int count)
    {
		// Refuses a press while MyPage is changing or a MyPage press is already counted as 1.
		if( isChangingMypage == true )
		{
			return;
		}
		if( this.pressMyPageCount == 1 )
		{
			return;
		}
		SingletonMonoBehaviour<UIManager>.Instance.SetLoading(true);

		//録画リセット
		if (RecordingManager.Instance.isRecordingStart)
		{

			RecordingManager.Instance.isRecordingStart = false;
			RecordingManager.Instance.pressRecoredCnt = 0;
			RecordingManager.Instance._CompleteTo() ;
		}

		//最新のTransformを取得した後Sendする
        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.SaveWorldPosition();
        this.pressMyPageCount = count;


		//デバッグ用
		if( SingletonMonoBehaviour<APIManager>.Instance.OFFLINE == true )
		{
			GameObject.Destroy( SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.mobilityObject );
			CreateManager.Instance.CreateReset();
			SingletonMonoBehaviour<SceneManager>.Instance.SceneChange( eSCENETYPE.CREATE );
			this.pressMyPageCount = 0 ;


			return;
		}

        //最初にユーザー情報を取得
        ApiUserManager.Instance.GetUserResponseOnReturnMypage(SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId.ToString());
		// userName is nulled between the user fetch and the update request.
		SingletonMonoBehaviour<ApiUserManager>.Instance.userName = null;
        SingletonMonoBehaviour<ApiUserManager>.Instance.SendUserUpdateRequest();
        //Mobility取得
        SingletonMonoBehaviour<ApiMobilityManager>.Instance.GetMyMobilityResponse();


        // The player's mobility and nearby mobilities are cleared only after the requests above
        // have been started.
        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.Init();
        SingletonMonoBehaviour<MobilmoManager>.Instance.DestroyNearmobObject();


		SingletonMonoBehaviour<AnalyticsManager>.Instance.CountEventAnalyticsLog( ConstantManager.MyPageCount ) ;
    }


	//マイページを見るDEBUG
	public void pressCreateBackButton(int count)
	{
		// Ignores the press while the counter is 2; otherwise the counter is stored and the
		// owned-mobility list is requested again.
		if (this.pressMyPageCount == 2)
		{
			return;
		}
		this.pressMyPageCount = count;

        //ここで必要な情報取得してるお
        SingletonMonoBehaviour<ApiMobilityManager>.Instance.GetMyMobilityResponse();

    }

    /// <summary>
    /// After a delete or a rename, the shown items are destroyed and the list is requested again,
    /// so the carousel is rebuilt from server data.
    /// </summary>
    public void ResetMyMobilityInDeleteMobility()
    {
        _DeleteMyMobilmoItemList();
        SingletonMonoBehaviour<ApiMobilityManager>.Instance.GetMyMobilityResponse();
    }
    public void ResetMyMobilityInEditMobilityName()
    {
        _DeleteMyMobilmoItemList();
        SingletonMonoBehaviour<ApiMobilityManager>.Instance.GetMyMobilityResponse();
    }

    public void pressUserNameButton()
    {
        // User settings cannot be opened during the tutorial; otherwise the countries request is
        // made.
        if(TutorialManager.Instance.m_bIsTutorial)
        {
            return;
        }

		ApiUserManager.Instance.GetCountiesResponse();
	}

	public void closeUserNamePanel()
    {
		userSettingPanel.SetActive(false);
	}

    #region GrandActionPartsPanel

    public void openActionPartsPanel()
    {
        SingletonMonoBehaviour<ModuleManager>.Instance.isCreatingNewModule = false;
        // Runs on this MonoBehaviour, so the rebuild coroutine lasts only as long as this object
        // is active.
        StartCoroutine(SingletonMonoBehaviour<ModuleManager>.Instance.reCreateMyModuleInMyPage());
    }

    public void closedActionPartsPanel()
    {
        // Goes back to the MyPage scene first, then empties the action parts panel.
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.MYPAGE);
        SingletonMonoBehaviour<ModuleManager>.Instance.DeleteAllActionPartsInActionPartsPanel();

    }

    #endregion GrandActionPartsPanel


    #region 巨大ロボ回る

    public void OnPressNextMobilityButton()
    {
        // Each browse press is dropped while either carousel tween is still playing, so presses
        // cannot stack up.
        if(m_CurrentTween != null && m_CurrentTween.IsPlaying())
        {
            return;
        }

        if(m_MovingTween != null && m_MovingTween.IsPlaying())
        {
            return;
        }

        

        //選択Mobility更新
        if (_IsExistsOrOverOne())
        {
            _SwitchObj(GetNextIndex(), false);
        }

        if(MobilityCount <= 1)
        {
            return;
        }

        //ストック入れ替え
        _LoopNextLine();
        //フロア入れ替え
        _LoopNextFloor();


    }

    public void OnPressPrevMobilityButton()
    {
        if (m_CurrentTween != null && m_CurrentTween.IsPlaying())
        {
            return;
        }

        if (m_MovingTween != null && m_MovingTween.IsPlaying())
        {
            return;
        }

        //選択Mobility更新
        if (_IsExistsOrOverOne())
        {
            _SwitchObj(GetPrevIndex(), true);
        }

        if (MobilityCount <= 1)
        {
            return;
        }


        //ストック入れ替え
        _LoopPrevLine();
        //フロア入れ替え
        _LoopPrevFloor();

    }

	/// <summary>
	/// Moves the floors and then the strips one step forward without changing the selection; it
	/// also resets m_MovingTween.
	/// </summary>
	public void SortLoopItem() {

		_LoopNextFloor();
		_LoopNextLine();
	}


    /// <summary>
    /// Selects the item at count and lays out the carousel. With init set, the list is searched for
    /// SelectMoblityId or createNewMobilityId, and the last match wins; with no match, the given
    /// count is used. Example: four items with ids 5, 9, 12, 20 and SelectMoblityId 12 gives
    /// CurrentIndex 2, previous index 1 and next index 3.
    /// </summary>
    public void showMobilityInMyPage(int count , bool isMoveLeft ,bool init ) {

        if(init)
        {


            int i = 0;
            foreach (var item in MyMobilmoItemList) {
                int id = item.Obj.GetComponent<Mobilmo>().mobilmoId;
                if ( id == SelectMoblityId || id == SingletonMonoBehaviour<ApiMobilityManager>.Instance.createNewMobilityId) {
                    CurrentMobility = item.Obj;
                    count = i;
                }
                else if(SelectMoblityId == 0)
                {
                    CurrentMobility = MyMobilmoItemList[count].Obj ; 

                }
                i++;
            }
        }
        // Whatever the branches above did, CurrentMobility ends up as the item at count.
        CurrentIndex = count;
        CurrentMobility = MyMobilmoItemList[count].Obj;

        _getReactionAndPrized();

        this.Contents.Background.BilmoPanel.Name.text = MyMobilmoItemList[CurrentIndex].Name;
        string str = MyMobilmoItemList[CurrentIndex].SelectNo.ToString();
        // The number is padded to two digits, so 7 is shown as "07" and 12 stays "12".
        this.Contents.Background.BilmoPanel.Number.text = str.PadLeft(2, '0');
        m_CurrentTween = MyMobilmoItemList[CurrentIndex].Obj.transform.DOMove(Location.nowTrans.position, 0.5f).SetEase(Ease.OutSine);

        if (isMoveLeft)
        {
            // When moving left, the new previous item is first placed at the far-left slot so it
            // slides in from there.
            MyMobilmoItemList[GetPrevIndex()].Obj.transform.position = Location.prevPrevTrans.position;
        }

        MyMobilmoItemList[GetPrevIndex()].Obj.transform.DOMove(Location.prevTrans.position, 0.5f).SetEase(Ease.OutSine);

        MyMobilmoItemList[GetNextIndex()].Obj.transform.DOMove(Location.nextTrans.position, 0.5f).SetEase(Ease.OutSine);


        // Rotations are set at once and are not tweened.
        MyMobilmoItemList[GetPrevIndex()].Obj.transform.rotation = Location.prevTrans.rotation;
        MyMobilmoItemList[CurrentIndex].Obj.transform.rotation = Location.nowTrans.rotation;
        MyMobilmoItemList[GetNextIndex()].Obj.transform.rotation = Location.nextTrans.rotation;


        if (!isMoveLeft)
        {
            // When moving right, the new next item is placed at the far-right slot, mirroring the
            // left case.
            MyMobilmoItemList[GetNextIndex()].Obj.transform.position = Location.nextNextTrans.position;
        }

        _HideItemsTopAndLast();
    }



    /// <summary>
    /// Turns every item on or off; when turning them on, the items outside the previous, current
    /// and next window are hidden again.
    /// </summary>
    public void ActiveItemsAll(bool active) {

		for( int i = 0 ; i < SingletonMonoBehaviour<MyPageManager>.Instance.MyMobilmoItemList.Count ; ++i )
		{
			SingletonMonoBehaviour<MyPageManager>.Instance.MyMobilmoItemList[i].Obj.SetActive( active ) ;

		}

        if (active)
        {
            _HideItemsTopAndLast();
        }
    }

    public void ResetMenuIconAll()
    {
        Contents.PartslistItem.Reset();
        Contents.MenuBar.MenuItems[0].Reset();
        Contents.MenuBar.MenuItems[1].Reset();
        Contents.MenuBar.MenuItems[2].Reset();
        Contents.MenuBar.MenuItems[3].Reset();
    }

    /// <summary>
    /// Resets all icons, then switches one: 0 is the parts list item, 1 to 4 are MenuItems 0 to 3,
    /// and any other value switches MenuItems[2], the same as 3.
    /// </summary>
    public void ActivateMenuIcon(int menuNo)
    {
        ResetMenuIconAll();
        switch (menuNo)
        {
            case 0: Contents.PartslistItem.Switch(); break;
            case 1: Contents.MenuBar.MenuItems[0].Switch(); break;
            case 2: Contents.MenuBar.MenuItems[1].Switch(); break;
            case 3: Contents.MenuBar.MenuItems[2].Switch(); break;
            case 4: Contents.MenuBar.MenuItems[3].Switch(); break;
            default: Contents.MenuBar.MenuItems[2].Switch(); break;

        }
    }

    #endregion

    private void Update()
    {
        // Runs every frame; _HideSceneOther runs before _HideOneOnlyMobility, so on the first
        // frame away from MyPage the flag is already set when the second check runs.
        _Slide();
        _HideSceneOther();
        _HideOneOnlyMobility();
    }

    void _Slide()
    {
        if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType != eSCENETYPE.MYPAGE)
        {
            return;
        }
        // Only on MyPage: a flick right past 10 goes to the previous item and a flick left past
        // -10 to the next one. Flick is read separately for each test.
        if (SingletonMonoBehaviour<InputManager>.Instance.Flick().x > 10f)
        {
            Contents.Background.OnPrevToMobilmo();
        }

        if (SingletonMonoBehaviour<InputManager>.Instance.Flick().x < -10f)
        {
            Contents.Background.OnNextToMobilmo();
        }
    }

    void _HideSceneOther()
    {
        // The flag is cleared while on MyPage and set on the first frame elsewhere, so
        // ActiveItemsAll(false) runs once per exit.
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MYPAGE){
            m_bSceneMoved = false;
        }

        if(!m_bSceneMoved && SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType != eSCENETYPE.MYPAGE)
        {
            SingletonMonoBehaviour<MyPageManager>.Instance.ActiveItemsAll(false);
            m_bSceneMoved = true;
        }
    }

    /// <summary>
    /// Destroys each item's object, empties the list and destroys the area object that holds them;
    /// Unity destroys these objects at the end of the frame.
    /// </summary>
    public void _DeleteMyMobilmoItemList()
    {
        
        for(int i = 0; i < MyMobilmoItemList.Count; ++i)
        {
            GameObject.Destroy(MyMobilmoItemList[i].Obj);
        }

        MyMobilmoItemList.Clear();
        GameObject.Destroy(MobilmoManager.Instance.myMobilmoArea);
    }

    void _TransitionCreateScene()
    {
        // The items are removed before the create panel is set up and the scene is changed.
        _DeleteMyMobilmoItemList();
        SingletonMonoBehaviour<CreateManager>.Instance.InitCreatePanel();
        SingletonMonoBehaviour<CreateManager>.Instance.SelectCreateMode();
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.CREATE);
    }

    /// <summary>
    /// Keeps only the current item and its two neighbours active; with two items, the previous and
    /// next index are the same.
    /// </summary>
    void _HideItemsTopAndLast()
    {
        for(int i = 0; i < MyMobilmoItemList.Count; ++i)
        {
            if (i == CurrentIndex || i == GetPrevIndex() || i == GetNextIndex())
            {
                MyMobilmoItemList[i].Obj.SetActive(true);
            }
            else
            {
                MyMobilmoItemList[i].Obj.SetActive(false);

            }
        }
    }

    /// <summary>
    /// Does nothing after leaving MyPage. With exactly one mobility the switch buttons are hidden
    /// and only the current item stays visible.
    /// </summary>
    void _HideOneOnlyMobility()
    {
        if(m_bSceneMoved) { return; }

        if (MobilityCount == 1)
        {
            Contents.Background.ActiveSwitchButtons(false);
            _HideOtherThanCurrent();
        }
        else
        {
            Contents.Background.ActiveSwitchButtons(true);
        }
    }
    
    void _HideOtherThanCurrent()
    {
        for(int i = 0; i < MyMobilmoItemList.Count; i++)
        {
            if(i == CurrentIndex)
            {
                MyMobilmoItemList[i].Obj.SetActive(true);
            }
            else
            {
                MyMobilmoItemList[i].Obj.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Wraps around: with 4 items, the index after 3 is 0, and the index before 0 is 3.
    /// </summary>
    int GetNextIndex()
    {
        if (CurrentIndex + 1 >= MyMobilmoItemList.Count)
        {
            return 0;
        }
        else
        {
            return CurrentIndex + 1;
        }
    }
    int GetPrevIndex()
    {
        if (CurrentIndex - 1 < 0)
        {
            // On an empty list this returns -1.
            return MyMobilmoItemList.Count - 1;
        }
        else
        {
            return CurrentIndex - 1;
        }
    }

    bool _IsExistsOrOverOne()
    {
        return MobilityCount > 1;
    }
    /// <summary>
    /// Used only for browsing, with init false, so index is used as given; it then copies the
    /// item's id and object into the selection fields.
    /// </summary>
    void _SwitchObj(int index, bool direction)
    {
        showMobilityInMyPage(index, direction, false);
        SelectMoblityId = MyMobilmoItemList[CurrentIndex].Id;
        CurrentMobility = MyMobilmoItemList[CurrentIndex].Obj;

        Contents.SetHeartCount(MyMobilmoItemList[CurrentIndex].ReactionAll);
    }
    /// <summary>
    /// Example with LineIndex 0: strip 0 snaps to LinePos[0], strip 1 tweens to LinePos[2], strip 2
    /// tweens to LinePos[1], and LineIndex becomes 1.
    /// </summary>
    void _LoopNextLine()
    {
        int next = (int)Mathf.Repeat(LineIndex + 1, 3);
        int nextNext = (int)Mathf.Repeat(LineIndex + 2, 3);

        Contents.Background.LoopObjs[LineIndex].transform.localPosition = LinePos[0];
        Contents.Background.LoopObjs[next].transform.DOLocalMove(LinePos[2], 0.5f).SetEase(Ease.OutSine);
        Contents.Background.LoopObjs[nextNext].transform.DOLocalMove(LinePos[1], 0.5f).SetEase(Ease.OutSine);

        LineIndex++;
        if (LineIndex > 2)
        {
            LineIndex = 0;
        }
    }
    void _LoopPrevLine()
    {
        // Here the index is stepped back first. Example: from 0 it becomes 2, strip 2 snaps to
        // LinePos[2], strip 0 tweens to LinePos[1] and strip 1 to LinePos[0].
        LineIndex--;
        if (LineIndex < 0)
        {
            LineIndex = 2;
        }

        int next = (int)Mathf.Repeat(LineIndex + 1, 3);
        int nextNext = (int)Mathf.Repeat(LineIndex + 2, 3);

        Contents.Background.LoopObjs[LineIndex].transform.localPosition = LinePos[2];
        Contents.Background.LoopObjs[next].transform.DOLocalMove(LinePos[1], 0.5f).SetEase(Ease.OutSine);
        Contents.Background.LoopObjs[nextNext].transform.DOLocalMove(LinePos[0], 0.5f).SetEase(Ease.OutSine);
    }
    void _LoopNextFloor()
    {
        // Example: FloorIndex goes from 0 to 1, floors 1, 2, 3 and 4 tween to slots 4, 3, 2 and 1,
        // and floor 0 snaps to slot 0; when floor 3 reaches the middle slot, _MoveEnd(3) runs.
        FloorIndex++;
        if (FloorIndex > 4)
        {
            FloorIndex = 0;
        }

        int next = (int)Mathf.Repeat(FloorIndex + 1, 5);
        int nextNext = (int)Mathf.Repeat(FloorIndex + 2, 5);
        int nextNextNext = (int)Mathf.Repeat(FloorIndex + 3, 5);
        int nextNextNextNext = (int)Mathf.Repeat(FloorIndex + 4, 5);


        Contents.Background.FloorObjs[FloorIndex].transform.DOLocalMove(FloorPos[4], 0.5f).SetEase(Ease.OutSine);
        Contents.Background.FloorObjs[next].transform.DOLocalMove(FloorPos[3], 0.5f).SetEase(Ease.OutSine);
        // The middle-slot tween is kept in m_MovingTween, so input stays blocked until it finishes
        // and its callback switches that floor back on.
        m_MovingTween = Contents.Background.FloorObjs[nextNext].transform
            .DOLocalMove(FloorPos[2], 0.5f).SetEase(Ease.OutSine).OnComplete
            (delegate () {
                _MoveEnd(nextNext);

            });

        Contents.Background.FloorObjs[nextNextNext].transform.DOLocalMove(FloorPos[1], 0.5f).SetEase(Ease.OutSine);

        Contents.Background.FloorObjs[nextNextNextNext].transform.localPosition = FloorPos[0];

        //ここで情報を隠さないと位置がおかしくなるので戻ってきたらONにする。戻ってくる演出はない
        Contents.Background.ActiveBilmoInfos(false);


        // All floors are switched off while moving; only the one that lands in the middle is
        // switched back on, by _MoveEnd.
        _OffFloorAll();
    }

    /// <summary>
    /// Reverse loop: the index is stepped back first, the floor at the new FloorIndex snaps to slot
    /// 4, and the rest tween toward lower slots, with the middle-slot tween again stored and
    /// completed through _MoveEnd.
    /// </summary>
    void _LoopPrevFloor()
    {
        FloorIndex--;
        if (FloorIndex < 0)
        {
            FloorIndex = 4;
        }

        int next = (int)Mathf.Repeat(FloorIndex + 1, 5);
        int nextNext = (int)Mathf.Repeat(FloorIndex + 2, 5);
        int nextNextNext = (int)Mathf.Repeat(FloorIndex + 3, 5);
        int nextNextNextNext = (int)Mathf.Repeat(FloorIndex + 4, 5);

        Contents.Background.FloorObjs[FloorIndex].transform.localPosition = FloorPos[4];
        Contents.Background.FloorObjs[next].transform.DOLocalMove(FloorPos[3], 0.5f).SetEase(Ease.OutSine);
        m_MovingTween = Contents.Background.FloorObjs[nextNext].transform.DOLocalMove(FloorPos[2], 0.5f).SetEase(Ease.OutSine).OnComplete
            (delegate () {
                _MoveEnd(nextNext);

            }); ;
        Contents.Background.FloorObjs[nextNextNext].transform.DOLocalMove(FloorPos[1], 0.5f).SetEase(Ease.OutSine);
        Contents.Background.FloorObjs[nextNextNextNext].transform.DOLocalMove(FloorPos[0], 0.5f).SetEase(Ease.OutSine);

        //ここで情報を隠さないと位置がおかしくなるので戻ってきたらONにする。戻ってくる演出はない
        Contents.Background.ActiveBilmoInfos(false);

        _OffFloorAll();

    }

    void _OffFloorAll()
    {
        if(Contents.Background.Floors.Length < 0) { return; }

        for (int i = 0; i < Contents.Background.Floors.Length; i++)
        {
            Contents.Background.Floors[i].Active(false);
        }
    }

    /// <summary>
    /// Called when a floor tween finishes: turns that floor and the info panels back on.
    /// </summary>
    void _MoveEnd(int index)
    {
        Contents.Background.Floors[index].Active(true);
        Contents.Background.ActiveBilmoInfos(true);
    }

    /// <summary>
    /// Fills the medal and heart counts and asks PrizedManager about the current item. All five
    /// reaction counters are set to 0 first, so counts from the item shown before do not remain.
    /// </summary>
    private void _getReactionAndPrized()
    {
        Contents.SetMedalCount(MyMobilmoItemList[CurrentIndex].Prized);
        Contents.SetHeartCount(MyMobilmoItemList[CurrentIndex].ReactionAll);
        PrizedManager.Instance.getMasterPrized(MyMobilmoItemList[CurrentIndex].Prized);
        PrizedManager.Instance.getPartsCollectorPrized(MyMobilmoItemList[CurrentIndex].Id, MyMobilmoItemList[CurrentIndex].UsedPartsCount);
        for (int i = 0; i < 5; i++)
        {
            Contents.SetReactionCount(i, 0);
        }

        if (MyMobilmoItemList[CurrentIndex].ReactionList.Count != 0) {
            foreach (ReactionList item in MyMobilmoItemList[CurrentIndex].ReactionList) {

                // Each known reaction type sets its own slot 0 to 4 and passes its own fixed
                // number to getReactionPrized; any other type string is ignored.
                switch (item.ReactionTypeList) {
                    case "FUNNY":
                        Contents.SetReactionCount(0, item.ReactionCount);
                        PrizedManager.Instance.getReactionPrized(MyMobilmoItemList[CurrentIndex].PrizedMasterIdList, item.ReactionCount, 19);
                        break;

                    case "AMAZING":
                        Contents.SetReactionCount(1, item.ReactionCount);
                        PrizedManager.Instance.getReactionPrized(MyMobilmoItemList[CurrentIndex].PrizedMasterIdList, item.ReactionCount, 22);
                        break;

                    case "CUTE":
                        Contents.SetReactionCount(2, item.ReactionCount);
                        PrizedManager.Instance.getReactionPrized(MyMobilmoItemList[CurrentIndex].PrizedMasterIdList, item.ReactionCount, 25);

                        break;

                    case "COOL":
                        Contents.SetReactionCount(3, item.ReactionCount);
                        PrizedManager.Instance.getReactionPrized(MyMobilmoItemList[CurrentIndex].PrizedMasterIdList, item.ReactionCount, 28);

                        break;

                    case "LIKE":
                        Contents.SetReactionCount(4, item.ReactionCount);
                        PrizedManager.Instance.getReactionPrized(MyMobilmoItemList[CurrentIndex].PrizedMasterIdList, item.ReactionCount, 31);

                        break;
                }
            }
        }
    }
}
