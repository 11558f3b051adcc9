/*
 * Switches between tabs that each pair a tab image with a scroll view, keeping one tab showing
 * ActiveTab with its scroll active. Both TabSelect overloads route through _SwitchTab, which
 * updates m_sNowTab. AddScrollContent adds buttons that start CreateManager.ObjSelect for a part.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

[Serializable]
public class BarContants
{
	public GameObject Tab;//選択タブ
	
	public GameObject Scroll;
}

public class PartsBar : MonoBehaviour
{
	//!< コアパーツボタンの内容
	public List<BarContants> BarObjects = new List<BarContants>();

	public Sprite ActiveTab;

	public Sprite NonActiveTab;

	public GameObject contentPrefab;

	int m_sNowTab;

	void OnEnable()
	{
		m_sNowTab = 0;
		for (int i = 0, num = BarObjects.Count; i < num; i++)
		{
			BarObjects[i].Scroll.SetActive(false);
			BarObjects[i].Tab.GetComponent<Image>().sprite = NonActiveTab;
		}
		
		// Needs at least one entry: every tab is reset first, then the first tab is made active.
		BarObjects[0].Scroll.SetActive(true);
		BarObjects[0].Tab.GetComponent<Image>().sprite = ActiveTab;
	}

	public void TabSelect(int index)
	{
		// Steps relative to the current tab and wraps once, so with three tabs, -1 from 0 gives 2
		// and +1 from 2 gives 0.
		int next = m_sNowTab + index;
		int max = BarObjects.Count - 1;
		if(next < 0) next = max;
		if(next > max) next = 0;
		
		_SwitchTab(next);
	}
	
	public void TabSelect(GameObject obj)
	{
		for (int i = 0, num = BarObjects.Count; i < num; i++)
		{
			if (BarObjects[i].Tab == obj)
			{
				int index = BarObjects.FindIndex(a => a.Tab == obj);
				
				_SwitchTab(index);
			}
		}
	}
	
	/// <summary>
	/// Clears the current tab before marking the new one, so selecting the current index leaves it
	/// active.
	/// </summary>
	void _SwitchTab(int index)
	{
		//タブ変更
		BarObjects[m_sNowTab].Tab.GetComponent<Image>().sprite = NonActiveTab;
		BarObjects[index].Tab.GetComponent<Image>().sprite = ActiveTab;
		//スクロール変更
		BarObjects[m_sNowTab].Scroll.SetActive(false);
		BarObjects[index].Scroll.SetActive(true);
		
		m_sNowTab = index;
	}
	
	
	public int IsCurrentTab()
	{
		return m_sNowTab;
	}
	
	void AddScrollContent( GameObject scroll, GameObject PartsObj )
	{
		// The count comes from the scroll that is passed in, and the item is parented under
		// that scroll's content.
		int num = scroll.transform.FindChild( "Viewport" ).GetChild( 0 ).childCount;
		
		GameObject contentObj = Instantiate(contentPrefab);
		contentObj.transform.parent = scroll.transform.FindChild( "Viewport" ).GetChild(0);

		// Existing children set the slot, so with two items already present the new one sits at x
		// = 2 * 120 + 80 = 320.
		contentObj.GetComponent<RectTransform>().anchoredPosition = new Vector2((num * 120) + 80, 0.0f );
		contentObj.GetComponent<RectTransform>().sizeDelta = new Vector2( 100, -40 );

		contentObj.GetComponent<Button>().onClick.AddListener( () => PartsSet( PartsObj ) );
	}

	public void PartsSet( GameObject obj )
	{
		StartCoroutine( SingletonMonoBehaviour<CreateManager>.Instance.ObjSelect( obj ) );
	}
}
