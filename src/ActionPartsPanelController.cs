/*
 * Drives the action parts panel, which switches between a module list (panel and button index 1)
 * and a primitive parts list (index 0), and between that list and a DNA view. A tab switch
 * restyles both select buttons, swaps the visible list, and toggles the menu buttons and the count
 * panel together. OnEnable always opens on the module list with no module selected. Editing
 * rebuilds the selected module through ModuleManager in a coroutine, then hands its objects to
 * CreateManager and ActionManager before switching the create screen to module mode. Closing hides
 * the panel and, when ModuleManager flags a deletion, refreshes the my page list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ActionPartsPanelController : MonoBehaviour
{
	/// <summary>
	/// The list UI and panel pair is shown exactly when the DNA panel and UI pair is hidden; the
	/// two DNA click handlers swap them.
	/// </summary>
	[SerializeField] private GameObject m_ActionPartsUI;
	[SerializeField] private GameObject m_ActionPartsPanel;
	[SerializeField] private GameObject m_ActionPartsDnaPanel;
	[SerializeField] private GameObject m_ActionPartsDnaUI;
	/// <summary>
	/// Index 0 is the primitive tab button and index 1 the module tab button; the active one gets
	/// sprite 0, the other sprite 1.
	/// </summary>
	[SerializeField] private GameObject[] m_SelectButtons;
	[SerializeField] private Sprite[] m_SelectButtonSprite;
	/// <summary>
	/// Shown on the module tab and hidden on the primitive tab.
	/// </summary>
	[SerializeField] private GameObject[] m_MenuButtons;
	/// <summary>
	/// Index 0 holds the primitive list and index 1 the module list; both need a ScrollRect
	/// component.
	/// </summary>
	[SerializeField] private GameObject[] m_selectPanel;
	/// <summary>
	/// Visible only while the module tab is active.
	/// </summary>
	[SerializeField] public Image actionCntPanel;
	[SerializeField] public Text actionCntText;

	public void OnEndToMyPageReturn()
	{
		gameObject.SetActive(false);

		SingletonMonoBehaviour<MyPageManager>.Instance.closedActionPartsPanel();

		// モジュールの削除か編集かを反映する
		if (SingletonMonoBehaviour<ModuleManager>.Instance.isDeletedModule) {
			// The flag is cleared before the list is rebuilt, so a later close does not rebuild
			// again unless another deletion sets it.
			SingletonMonoBehaviour<ModuleManager>.Instance.isDeletedModule = false;
			SingletonMonoBehaviour<MyPageManager>.Instance._DeleteMyMobilmoItemList();
			SingletonMonoBehaviour<MyPageManager>.Instance.pressCreateBackButton(2);
		}
		
		// A normalized position of 1 is the top, so the module list reopens scrolled up.
		m_selectPanel[1].GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
	}

	public void OnSwitchToPrimitivePartsList()
	{
		ClickPrimitiveButton();
	}

	public void OnSwitchToActionPartsList()
	{
		ClickModuelButton();
	}

	/// <summary>
	/// Puts the panel into the module tab state each time it is shown and drops any module
	/// selection. It differs from ClickModuelButton in that it neither resets the scroll nor
	/// touches the edit button.
	/// </summary>
	private void OnEnable()
	{
		m_SelectButtons[1].GetComponent<Image>().sprite = m_SelectButtonSprite[0];
		// The button is turned 180 degrees about Y and its label by another 180. This mirrors the
		// button image but leaves the label facing forward; the primitive tab uses 0 for both.
		m_SelectButtons[1].transform.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 180, 0f);
		m_SelectButtons[1].transform.GetChild(0).GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 180, 0f);
		m_SelectButtons[1].transform.GetChild(0).GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 180, 0f);
		m_SelectButtons[1].transform.GetChild(0).GetComponent<Text>().color = Color.white;

		m_SelectButtons[0].GetComponent<Image>().sprite = m_SelectButtonSprite[1];
		m_SelectButtons[0].transform.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 180, 0f);
		m_SelectButtons[0].transform.GetChild(0).GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 180, 0f);
		m_SelectButtons[0].transform.GetChild(0).GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 180, 0f);
		m_SelectButtons[0].transform.GetChild(0).GetComponent<Text>().color = Color.black;

		m_selectPanel[1].SetActive(true);
		m_selectPanel[0].SetActive(false);
		foreach (GameObject menubutton in m_MenuButtons) {
			menubutton.SetActive(true);
		}

		// Zero means no module is selected; ClickEditButton does nothing until this is positive.
		SingletonMonoBehaviour<ModuleManager>.Instance.selectModuleId = 0;

		actionCntPanel.gameObject.SetActive(true);
	}

	// モジュールDNA画面へ遷移
	public void ClickActionPartsPanelDnaButton() {
		// The selection is dropped on entering the DNA view, so the edit button is hidden again
		// when the view closes.
		SingletonMonoBehaviour<ModuleManager>.Instance.selectModuleId = 0;
		m_ActionPartsUI.SetActive(false);
		m_ActionPartsPanel.SetActive(false);
		m_ActionPartsDnaPanel.SetActive(true);
		m_ActionPartsDnaUI.SetActive(true);
	}


	// モジュールDNA画面からアクションパーツ一覧画面へ
	public void ClickCloseActionPartsDnaPanelButton() {
		// Hides the shared DNA controller but re-enables its first child, which stays active while
		// the controller itself is hidden.
		SingletonMonoBehaviour<ModuleManager>.Instance.isClickedActionParts = false;
		SingletonMonoBehaviour<ApiDnaManager>.Instance.m_mobilmoDnaController.gameObject.SetActive(false);
		SingletonMonoBehaviour<ApiDnaManager>.Instance.m_mobilmoDnaController.transform.GetChild(0).gameObject.SetActive(true);
		m_ActionPartsUI.SetActive(true);
		m_ActionPartsPanel.SetActive(true);
		m_ActionPartsDnaPanel.SetActive(false);
		m_ActionPartsDnaUI.SetActive(false);
		// The selection was cleared on entering the DNA view, so the edit button stays hidden on
		// return.
		SingletonMonoBehaviour<ModuleManager>.Instance.HideActionPartsListMenuButton();
	}


	// モジュールボタン
	private void ClickModuelButton()
	{
		// Same styling as OnEnable: the module button takes the active sprite and a white label,
		// and the primitive button takes the inactive sprite and a black label.
		m_SelectButtons[1].GetComponent<Image>().sprite = m_SelectButtonSprite[0];
		m_SelectButtons[1].transform.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 180, 0f);
		m_SelectButtons[1].transform.GetChild(0).GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 180, 0f);
		m_SelectButtons[1].transform.GetChild(0).GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 180, 0f);
		m_SelectButtons[1].transform.GetChild(0).GetComponent<Text>().color = Color.white;

		m_SelectButtons[0].GetComponent<Image>().sprite = m_SelectButtonSprite[1];
		m_SelectButtons[0].transform.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 180, 0f);
		m_SelectButtons[0].transform.GetChild(0).GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 180, 0f);
		m_SelectButtons[0].transform.GetChild(0).GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 180, 0f);
		m_SelectButtons[0].transform.GetChild(0).GetComponent<Text>().color = Color.black;

		foreach (GameObject menubutton in m_MenuButtons)
		{
			menubutton.SetActive(true);
		}
		// The scroll is reset before the list is shown, so the module list always opens at the
		// top.
		m_selectPanel[1].GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
		m_selectPanel[1].SetActive(true);
		m_selectPanel[0].SetActive(false);

		// 編集ボタンを表示する
		if (SingletonMonoBehaviour<ModuleManager>.Instance.selectModuleId > 0) {
			// Shown only for a positive selectModuleId. After OnEnable or the DNA view the id is
			// 0, so the else branch hides it.
			SingletonMonoBehaviour<ModuleManager>.Instance.DisplayActionPartsListMenuButton();
		}
		else {
			SingletonMonoBehaviour<ModuleManager>.Instance.HideActionPartsListMenuButton();
		}
		actionCntPanel.gameObject.SetActive(true);
	}
	// プリミティとボタン
	private void ClickPrimitiveButton()
	{
		// Mirror image of ClickModuelButton: rotations go back to 0, the primitive button takes
		// the active sprite and white label, and the menu buttons and count panel are hidden.
		m_SelectButtons[1].GetComponent<Image>().sprite = m_SelectButtonSprite[1];
		m_SelectButtons[1].transform.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 0, 0f);
		m_SelectButtons[1].transform.GetChild(0).GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 0, 0f);
		m_SelectButtons[1].transform.GetChild(0).GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 0, 0f);
		m_SelectButtons[1].transform.GetChild(0).GetComponent<Text>().color = Color.black;

		m_SelectButtons[0].GetComponent<Image>().sprite = m_SelectButtonSprite[0];
		m_SelectButtons[0].transform.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 0, 0f);
		m_SelectButtons[0].transform.GetChild(0).GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 0, 0f);
		m_SelectButtons[0].transform.GetChild(0).GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 0, 0f);
		m_SelectButtons[0].transform.GetChild(0).GetComponent<Text>().color = Color.white;

		// Resets the primitive list to the top before showing it.
		m_selectPanel[0].GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
		m_selectPanel[1].SetActive(false);
		m_selectPanel[0].SetActive(true);

		foreach (GameObject menubutton in m_MenuButtons)
		{
			menubutton.SetActive(false);
		}

		actionCntPanel.gameObject.SetActive(false);
	}

	// 表示されている編集
	public void ClickEditButton()
	{
		// Without a selected module (an id of 0 or below) the tap is ignored.
		if (SingletonMonoBehaviour<ModuleManager>.Instance.selectModuleId <= 0) { return; }

		// Resets the parts number and marks the create screen as editing before the rebuild
		// starts.
		SingletonMonoBehaviour<CreateManager>.Instance.m_sPartsNo = 0;
		SingletonMonoBehaviour<CreateManager>.Instance.isEditing = true;
		// アクションパーツの再作成ログ
		SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.RemakeModule);
		// Emptied before the coroutine starts, so the rebuild begins from an empty dictionary.
		SingletonMonoBehaviour<ApiModuleManager>.Instance.newModuleChildPartsDic.Clear();
		StartCoroutine(WaitRecreateEditModule());
	}

	/// <summary>
	/// Waits for the rebuild coroutine to finish, so moduleObj and corePartsObj are read only after
	/// reCreateModule completes. It then places the module and a fresh grid at the origin of the
	/// create area.
	/// </summary>
	private IEnumerator WaitRecreateEditModule() {

		// モジュール生成コルーチン開始
		yield return StartCoroutine(SingletonMonoBehaviour<ModuleManager>.Instance.reCreateModule(SingletonMonoBehaviour<ModuleManager>.Instance.selectModuleId.ToString()));
		// The module is parented to the create area at its local origin, the same spot the grid is
		// placed below.
		SingletonMonoBehaviour<ModuleManager>.Instance.moduleObj.transform.parent = SingletonMonoBehaviour<CreateManager>.Instance.m_CreateArea;
		SingletonMonoBehaviour<ModuleManager>.Instance.moduleObj.transform.localPosition = new Vector3(0.0f, 0f, 0.0f);
		SingletonMonoBehaviour<ModuleManager>.Instance.moduleObj.SetActive(true);

		// The core becomes both the create screen's core and the grid's model, and the module
		// object is shared with ActionManager.
		SingletonMonoBehaviour<CreateManager>.Instance.m_Core = SingletonMonoBehaviour<ModuleManager>.Instance.corePartsObj;
		SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent = SingletonMonoBehaviour<ModuleManager>.Instance.moduleObj;
		SingletonMonoBehaviour<CreateManager>.Instance.m_Module = SingletonMonoBehaviour<ModuleManager>.Instance.moduleObj.GetComponent<Module>();
		SingletonMonoBehaviour<ActionManager>.Instance.m_ModuleObj = SingletonMonoBehaviour<ModuleManager>.Instance.moduleObj;

		// A new grid is instantiated on every edit and parented under the create area.
		SingletonMonoBehaviour<CreateManager>.Instance.m_GridObj = Instantiate(SingletonMonoBehaviour<CreateManager>.Instance.GridPrefab);
		SingletonMonoBehaviour<CreateManager>.Instance.m_GridObj.transform.parent = SingletonMonoBehaviour<CreateManager>.Instance.m_CreateArea;
		SingletonMonoBehaviour<CreateManager>.Instance.m_GridObj.transform.localPosition = new Vector3(0.0f, 0f, 0.0f);
		SingletonMonoBehaviour<CreateManager>.Instance.m_GridObj.GetComponent<CreateGrid>().model = SingletonMonoBehaviour<CreateManager>.Instance.m_Core;

		SingletonMonoBehaviour<CreateManager>.Instance.gameObject.SetActive(true);
		// m_Module was set above from GetComponent<Module>, so this only waits when that returned
		// null, and then until m_Module becomes non-null.
		yield return new WaitUntil(() => SingletonMonoBehaviour<CreateManager>.Instance.m_Module != null);

		// The create type is switched only after the module is in place.
		SingletonMonoBehaviour<CreateManager>.Instance.ChangeCreateType(eCreateType.MODULE.TypeNo());
		SingletonMonoBehaviour<MyPageManager>.Instance.OnCreateModule();
		SingletonMonoBehaviour<CreateManager>.Instance.GetComponent<DoubleTapPartsScaling>().m_bChild = true;

	}
}
