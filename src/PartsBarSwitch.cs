/*
 * Holds two tab sets, one for primitives and one for modules, and m_sCurrent (0 or 1 via
 * SelectPrimitiveTab and SelectModuleTab) decides which set TabSelect works on. A single m_sNowTab
 * index is shared by both sets. OnEnable makes the first tab of each set active, and _SwitchTab
 * clears every tab in the chosen set before activating one. AddScrollContent adds buttons that
 * start CreateManager.ObjSelect.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class PartsBarSwitch : MonoBehaviour
{
	//!< パーツバーのプリミティブ用
	public List<BarContants> PrimitiveBar = new List<BarContants>();
	//!< パーツバーのモジュール用
	public List<BarContants> ModuleBar = new List<BarContants>();

	public Sprite ActiveTab;
	
	public Sprite NonActiveTab;
	
	public GameObject ContentPrefab;
	
	int m_sCurrent;

	/// <summary>
	/// Shared by both sets, so after switching sets a relative step starts from the index last used
	/// in the other set.
	/// </summary>
	int m_sNowTab;

	public bool PanelFirstSwitch = false;

	// モジュールのデータ配列
	GameObject[] modules = new GameObject[0];

	public int GetSelectTab()
	{
		return m_sCurrent;
	}

	public void SelectPrimitiveTab()
	{
		m_sCurrent = 0;
	}

	public void SelectModuleTab()
	{
		m_sCurrent = 1;
	}

	void Start()
	{
		m_sNowTab = 0;
	}

	/// <summary>
	/// OnEnable runs before Start on first activation, so this reset sets the starting index; both
	/// sets need at least one entry.
	/// </summary>
	void OnEnable()
	{
		for (int i = 0, num = PrimitiveBar.Count; i < num; i++)
		{
			PrimitiveBar[i].Scroll.SetActive(false);
			PrimitiveBar[i].Tab.GetComponent<Image>().sprite = NonActiveTab;
		}
		for (int i = 0, num = ModuleBar.Count; i < num; i++)
		{
			ModuleBar[i].Scroll.SetActive(false);
			ModuleBar[i].Tab.GetComponent<Image>().sprite = NonActiveTab;
		}
		
		PrimitiveBar[0].Scroll.SetActive(true);
		PrimitiveBar[0].Tab.GetComponent<Image>().sprite = ActiveTab;

		ModuleBar[0].Scroll.SetActive(true);
		ModuleBar[0].Tab.GetComponent<Image>().sprite = ActiveTab;

		m_sNowTab = 0;
	}
	
	public void TabSelect(int index)
	{
		List<BarContants> tab = new List<BarContants>();
		if(m_sCurrent == 0) tab = PrimitiveBar;
		if(m_sCurrent == 1) tab = ModuleBar;
		
		// Wraps once at either end, so with two tabs, +1 from 1 gives 0 and -1 from 0 gives 1.
		int next = m_sNowTab + index;
		int max = tab.Count - 1;
		if(next < 0) next = max;
		if(next > max) next = 0;
		
		_SwitchTab( tab, next);
	}
	
	public void TabSelect(GameObject obj)
	{
		List<BarContants> tab = new List<BarContants>();
		if(m_sCurrent == 0) tab = PrimitiveBar;
		if(m_sCurrent == 1) tab = ModuleBar;

		for (int i = 0, num = tab.Count; i < num; i++)
		{
			if (tab[i].Tab == obj)
			{
				// Does nothing when obj is not a tab in the selected set.
				int index = tab.FindIndex(a => a.Tab == obj);
				
				_SwitchTab(tab, index);
			}
		}
	}
	
	void _SwitchTab(List<BarContants> contents, int index)
	{
		//タブ変更
		for (int i = 0, num = contents.Count; i < num; i++)
		{
			contents[i].Tab.GetComponent<Image>().sprite = NonActiveTab;
			contents[i].Scroll.SetActive(false);
		}
		contents[index].Tab.GetComponent<Image>().sprite = ActiveTab;
		//スクロール変更
		contents[index].Scroll.SetActive(true);
		
		m_sNowTab = index;
	}
	
	public int IsCurrentTab()
	{
		return m_sNowTab;
	}
	
	/// <summary>
	/// Items are spaced 120 apart from x = 80 and parented under the given scroll's content.
	/// </summary>
	void AddScrollContent( GameObject scroll, GameObject PartsObj )
	{
		int num = scroll.transform.FindChild( "Viewport" ).GetChild( 0 ).childCount;
		
		GameObject contentObj = Instantiate(ContentPrefab);
		contentObj.transform.parent = scroll.transform.FindChild( "Viewport" ).GetChild(0);

		contentObj.GetComponent<RectTransform>().anchoredPosition = new Vector2((num * 120) + 80, 0.0f );
		contentObj.GetComponent<RectTransform>().sizeDelta = new Vector2( 100, -40 );

		// The lambda captures PartsObj, so each button selects the part it was created for.
		contentObj.GetComponent<Button>().onClick.AddListener( () => PartsSet( PartsObj ) );
	}

	public void PartsSet( GameObject obj )
	{
		StartCoroutine( SingletonMonoBehaviour<CreateManager>.Instance.ObjSelect( obj ) );
	}
}
