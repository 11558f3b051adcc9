/*
 * Runs a five-slot carousel of core prefabs for picking the core of a new build. Slots run from
 * preprev to nexnext around the selectNum index. Each slot is instantiated under CreateManager's
 * create area, and Update eases each one toward its fixed offset. A flick, an arrow button or
 * SelectLeft/Right shifts the slots one step, destroys the slot that falls off and lets _Init fill
 * the single empty slot, wrapping indices with _LoopNum. Tapping the centred core hands it to
 * CreateManager, destroys the other four and switches to the modeling panel. Input is ignored
 * during the tutorial.
 */
using DG.Tweening;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CoreContent{
	//コアのPrefab
	public GameObject Prefab;
}

/// <summary>
/// One carousel slot: which core entry it shows and the instance in the scene, where a null Obj
/// marks an empty slot.
/// </summary>
public class CoreObj{
	public CoreContent coreInfo;
	public GameObject Obj;
}


public class CoreSelect : MonoBehaviour {
	//コアの配列
	public CoreContent[] selectCores;
	//造形画面のUIまとめたオブジェ
	public GameObject ModelingPanel;
	//矢印画像、オンオフ用
	public Image leftSelect;
	public Image rightSelect;
	//生成数
	int selectNum = 0;
	//コアの座標
	private CoreObj preprevObj = new CoreObj();
	//コアの座標
	private CoreObj prevObj = new CoreObj();
	//現在表示コア
	private CoreObj nowObj= new CoreObj();
	//現在表示コアの横に表示コア
	private CoreObj nextObj= new CoreObj();
	//現在表示コアのさらに横に表示コア
	private CoreObj nexnextObj = new CoreObj();
	//補完用の位置座標
	Vector3 vPosNow = new Vector3( 0.0f, -0.25f, -5.0f  );
	/// <summary>
	/// Offsets from the create area's position: the centre core sits forward and slightly higher,
	/// and neighbours are 5 and 10 units to the sides.
	/// </summary>
	Vector3 vPosNext = new Vector3( 5.0f, -0.5f, -3.0f  );
	Vector3 vPosPrev = new Vector3( -5.0f, -0.5f, -3.0f  );
	Vector3 vPosAfterNext = new Vector3( 10f, -0.5f, -3.0f  );
	Vector3 vPosBeforePrev = new Vector3( -10.0f, -0.5f, -3.0f  );


	/**
	 * マイページ画面へ
	 */
	public void OnBackToMyPageReturn() {
		// Returning to My Page is blocked during the tutorial.
		if ( TutorialManager.Instance.m_bIsTutorial ) return;

		// ネットのチェック
		APIManager.Instance.CheckNetWork();
		// ネット接続ができる場合だけ
		if ( APIManager.Instance.isNotReachable == false ) {
			// チュートリアルではない場合
			MyPageManager.Instance.pressMyPageCount = 0;
		}


		// Called whether or not the network is reachable; only the press counter reset depends on
		// reachability.
		MyPageManager.Instance.pressCreateBackButton( 2 );
	}

	public void OnSelectToRight() {
		// チュートリアル中はボタンを操作できない
		if ( TutorialManager.Instance.m_bIsTutorial ) return;

		SelectRight();
	}
	public void OnSelectToLeft() {
		// チュートリアル中はボタンを操作できない
		if ( TutorialManager.Instance.m_bIsTutorial ) return;

		SelectLeft();
	}


	void OnEnable(){

		//createに戻ってきた時の場合（生成をもうすましたとき）
		if (CreateManager.Instance.m_Core != null) {
			// A core already exists, so selection is skipped and the modeling UI is shown
			// directly.
			ModelingPanel.SetActive (true);
			this.gameObject.SetActive (false);

		} else {
			//通常時
			CreateManager.Instance.gameObject.SetActive (false);

			// Selection restarts from the first core; _Init only fills slots whose Obj is null.
			selectNum = 0;
			_Init ();
			// チュートリアルが追加されたので矢印がおかしい状態なので修正する
			leftSelect.enabled = true;
			rightSelect.enabled = true;

			// チュートリアルならUI表示を一時的に非表示にする処理が入ったので、初期化を入れる
			if ( TutorialManager.Instance.m_bIsTutorial ) {
				// In the tutorial the arrows stay hidden after being re-enabled above.
				leftSelect.enabled = false;
				rightSelect.enabled = false;
			}
		}
	}

	void Update(){
		_SelectCore ();
		// Each frame a slot moves 20% of its remaining distance toward its target, so a shifted
		// slot glides into place over several frames.
		_MoveCore ( nowObj, vPosNow );
		_MoveCore ( nextObj, vPosNext );
		_MoveCore ( prevObj, vPosPrev );
		_MoveCore ( nexnextObj, vPosAfterNext );
		_MoveCore ( preprevObj, vPosBeforePrev );

		if ( TutorialManager.Instance.m_bIsTutorial ) return;

		Vector2 flick = InputManager.Instance.Flick ();
		// A rightward flick (x > 10) shows the previous core and a leftward one the next; small
		// movements within ±10 are ignored.
		if ( flick.x > 10f ) {
			SelectLeft ();
		}
		if ( flick.x < -10f ) {
			SelectRight ();
		}
	}

	//コアをタッチしたら、ステータスに切り替え
	void _SelectCore(){
		if (Input.GetMouseButtonDown (0)&& RayManager.Instance.GetRayTrans(CameraManager.Instance.ModelingCamera)) {
			Transform hitObj = RayManager.Instance.GetRayTrans(CameraManager.Instance.ModelingCamera);
			// Hitting a Joint counts as hitting its parent Parts, and only a hit on the centred
			// core selects it.
			if ( hitObj.HasComponent< Parts >() || hitObj.HasComponent< Joint >() ) {
				if ( hitObj.GetComponent< Joint >() ) {
					// JointをタッチしてたらParts選択に強制的に変える
					hitObj = hitObj.GetComponentInParent< Parts >().transform;
				}

				if (hitObj.gameObject == GetSelectObj ()) {
					OnCoreSelected ();
				}
			}
		}
	}

	void _MoveCore ( CoreObj coreObj, Vector3 pos ) {
		if ( coreObj.Obj != null ) {
			coreObj.Obj.transform.localPosition = Vector3.Lerp (
				coreObj.Obj.transform.localPosition,
				pos,
				0.2f
			);
		}
	}

	void _Init(){
		UIManager.Instance.SetLoading( false );

		Transform CreateArea = CreateManager.Instance.m_CreateArea.transform;
		// The area's rotation is reset so the offsets below are not rotated.
		CreateArea.transform.rotation = Quaternion.identity;

		if (nowObj.Obj == null) {
			_CoreCreate( nowObj, 0, vPosNow );
		}
		if (nextObj.Obj==null) {
			_CoreCreate( nextObj, 1, vPosNext );
		}
		if (prevObj.Obj == null) {
			_CoreCreate( prevObj, -1, vPosPrev );
		}
		if ( nexnextObj.Obj == null ) {
			_CoreCreate( nexnextObj, 2, vPosAfterNext );
		}
		if ( preprevObj.Obj == null ) {
			_CoreCreate( preprevObj, -2, vPosBeforePrev );
		}
	}

	/// <summary>
	/// nowDis is the slot's distance from the centre, added to selectNum before wrapping. The
	/// prefab must carry a Parts component for setMaterial.
	/// </summary>
	void _CoreCreate( CoreObj coreObj, int nowDis, Vector3 pos ) {
		Transform CreateArea = CreateManager.Instance.m_CreateArea.transform;

		coreObj.coreInfo = selectCores[ _LoopNum( selectNum + nowDis ) ];
		coreObj.Obj =  Instantiate(
			coreObj.coreInfo.Prefab,
			CreateArea.transform.position + pos,
			new Quaternion(),
			CreateArea
		);
		coreObj.Obj.GetComponent<Parts>().setMaterial();
	}

	//配列に対するループ処理
	private int _LoopNum( int num ){
		int n = num;
		// Wraps num into 0..Length-1 by repeated steps. With 4 cores, 3+2=5 becomes 1, and 0-2=-2
		// becomes 4+(-2)=2.
		if ( num > selectCores.Length - 1 ) {
			n = num - selectCores.Length;
			n = this._LoopNum ( n );
		}
		if ( num < 0 ) {
			n = selectCores.Length + num;  //-num だから
			n = this._LoopNum ( n );
		}
		return n;
	}

	public void SelectRight() {
		//消す用のオブジェを保存
		Destroy (preprevObj.Obj);

		//差し替え
		preprevObj = prevObj;
		// Each slot takes its left neighbour's slot object. The rightmost gets an empty CoreObj,
		// and _Init then creates its core at selectNum+2.
		prevObj = null;
		prevObj = nowObj;
		nowObj = null;
		nowObj = nextObj;
		nextObj = null;
		nextObj = nexnextObj;
		nexnextObj = new CoreObj();

		//表示切り替え
		selectNum++;
		// Wraps selectNum to 0 past the last core, so it matches the centre slot's index.
		if (selectNum >= selectCores.Length) {
			selectNum = 0;
		}

		this._Init ();
	}
	//クリックが左側に選択した時の動き
	public void SelectLeft() {
		//消す用のオブジェを保存
		Destroy (nexnextObj.Obj);

		//差し替え
		nexnextObj = nextObj;
		nextObj = null;
		nextObj = nowObj;
		nowObj = null;
		nowObj = prevObj;
		prevObj = null;
		prevObj = preprevObj;
		// Mirror of SelectRight: the leftmost slot is emptied and filled at selectNum-2.
		preprevObj = new CoreObj();

		//表示切り替え
		selectNum--;
		if (selectNum < 0) {
			selectNum = selectCores.Length - 1;
		}

		this._Init ();
	}

	public void OnCoreSelected(){

		// 造形画面を表示する
		CreateManager.Instance.gameObject.SetActive ( true );

		//選択されたコアのパーツを渡す
		CreateManager.Instance.SetCore(nowObj.Obj);
		// The analytics event name is the constant followed by the chosen prefab's name.
		AnalyticsManager.Instance.TapEventAnalyticsLog( ConstantManager.SelectCorePartEvent + nowObj.coreInfo.Prefab.name );
		//消す用のオブジェを保存
		Destroy(nextObj.Obj);
		Destroy(nexnextObj.Obj);
		Destroy(prevObj.Obj);
		Destroy(preprevObj.Obj);

		// The centred instance now belongs to CreateManager and is not destroyed. All slots are
		// emptied so the next OnEnable rebuilds the carousel.
		nowObj = new CoreObj ();
		nextObj = new CoreObj ();
		nexnextObj = new CoreObj ();
		prevObj = new CoreObj ();
		preprevObj = new CoreObj ();

		//このScriptの部品出し入れをオフにして、造形画面の部品出し入れをオンにする
		ModelingPanel.SetActive( true );
		this.gameObject.SetActive ( false );

		if (TutorialManager.Instance.m_bIsTutorial) {
			TutorialManager.Instance.TalkPanelHide( false, false );
			UIManager.Instance.UIHide ( true );
		}
	}

	//破棄 マイページに帰る時に必要
	public void DestoryAllCoreObj(){
		// An empty leftmost slot is taken to mean the carousel has already been cleared.
		if ( this.preprevObj.Obj == null ) return;

		Destroy (preprevObj.Obj);
		Destroy (prevObj.Obj);
		Destroy (nowObj.Obj);
		Destroy (nextObj.Obj);
		Destroy (nexnextObj.Obj);

		nowObj = new CoreObj ();
		nextObj = new CoreObj ();
		nexnextObj = new CoreObj ();
		prevObj = new CoreObj ();
		preprevObj = new CoreObj ();
	}

	//現在表示しているゲームオブジェクトをとり返してくる
	public GameObject GetSelectObj(){
		return nowObj.Obj;
	}
}
