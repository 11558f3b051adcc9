/*
 * Keeps one UI list entry per registered scene part and maps each part to its entry. An entry's
 * icon is loaded from Resources by the part's name minus "(Clone)". Selecting an entry makes its
 * part CreateManager's m_SelectParts. The delete button goes through CreateManager.OnSelectDelete,
 * while UnregisterPartsConfigList removes the entries of a part and its siblings and then destroys
 * the scene objects after deleting their mobility JSON data. m_sItemOffset counts entries, and a
 * new entry gets no delete button while that count is zero.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary> パーツの設定 </summary>
public class PartsConfig : MonoBehaviour
{
    #region private 変数

    /// <summary> 生成したパーツが格納されるリストの親（追加した順と同じ順番で並ぶところ） </summary>
    public GameObject ParentToPartsConfigList;

    /// <summary> 設定するパーツ </summary>
    public GameObject ConfigPartsPrefab;

    /// <summary> ゲームオブジェクトをキーとしたパーツコンフィグデータ（ゲームオブジェクト : パーツの設定）</summary>
    private Dictionary<GameObject, GameObject> m_pConfigPartsMap = new Dictionary<GameObject, GameObject>();

    /// <summary> インデックスのオフセットを開始するかどうか </summary>
    private bool m_bOffsetStart;

    /// <summary> リストに追加したオブジェクトにつけるインデックスのオフセット </summary>
    private int m_sItemOffset;

    /// <summary> UI系のグループ機能 </summary>
    private CanvasGroup m_CanvasGroup;

	#endregion

	#region public 関数

	public void Show()
    {
        // Only alpha changes; the group's interactable and blocksRaycasts settings are left as
        // they are.
        m_CanvasGroup.alpha = 1.0f;
    }

    public void Hide()
    {
        m_CanvasGroup.alpha = 0.0f;
    }

    /// <summary> コンフィグパーツの選択時 </summary>
    public void OnSelectParts(GameObject buttonObj)
    {
		// Dictionary Keys and Values enumerate in the same order, so valueList[i] is the entry
		// belonging to keyList[i].
		List<GameObject> keyList = new List<GameObject>(m_pConfigPartsMap.Keys);
		List<GameObject> valueList = new List<GameObject>(m_pConfigPartsMap.Values);
        for (int i = 0; i < valueList.Count; i++)
        {
            if (buttonObj.gameObject == valueList[i].gameObject)
            {
                SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts = keyList[i].gameObject;

                SingletonMonoBehaviour<ColorManager>.Instance.BrightInit();
            }
        }
    }

    /// <summary> インデックスのオフセットを増やす </summary>
    public void AddPartsIncrement()
    {
        // Bumps the counter once while m_bOffsetStart is false. Start clears the flag but Reset
        // does not, so after a Reset further calls leave the counter alone.
        if(!m_bOffsetStart)
        {
            m_sItemOffset++;
            m_bOffsetStart = true;
        }
    }

    /// <summary> 名前が変更された場合に呼び出し </summary>
	public void RegisterPartsConfigList(GameObject obj)
    {
        string clone = "(Clone)";

        // For example, "Wheel(Clone)" becomes "Wheel". A name without "(Clone)" makes LastIndexOf
        // return -1, and Remove then throws.
        string name = _RemoveAtLast(obj.name, clone);

        // Dictionary.Add throws if the same object is registered twice.
        _AddConfigParts(obj,_CreatePartsConfig(name, obj));
    }

    public void ConfigDelete(GameObject prefabObj)
    {
        SingletonMonoBehaviour<CreateManager>.Instance.OnSelectDelete(prefabObj);
    }

    /// <summary> 削除時に呼び出し </summary>
    public void UnregisterPartsConfigList(GameObject obj)
    {
        // Entries are removed while the objects still exist. _DeletePartsConfig destroys them with
        // DestroyImmediate, after which their siblings could no longer be found. Removing a key
        // that is absent does nothing.
        _RemoveConfigParts(obj);
        foreach (GameObject child in _GetChildParts(obj))
        {
            _RemoveConfigParts(child);
        }
        _DeletePartsConfig(obj);
    }

    /// <summary> 初期化 </summary>
    public void Reset()
    {
        // _Init zeroes the counter; the entry objects are destroyed below.
        _Init();

        foreach (GameObject obj in m_pConfigPartsMap.Values)
        {
            Destroy(obj);
        }

        m_pConfigPartsMap.Clear();
    }
    #endregion

    #region private 関数

    private void Start()
    {
        _Init();
        m_bOffsetStart = false;
    }

    /// <summary> 文字列から後ろの部分を削除 </summary>
    private string _RemoveAtLast(string str, string value)
    {
        return str.Remove(str.LastIndexOf(value), value.Length);
    }

    private void _Init()
    {
        m_sItemOffset = 0;
        // The CanvasGroup is fetched here, so Show and Hide need Start or Reset to have run.
        m_CanvasGroup = GetComponent<CanvasGroup>();
    }

    /// <summary> パーツの設定を作成 </summary>
    private GameObject _CreatePartsConfig(string partsName, GameObject keyObj)
    {
        GameObject PartsConfig = Instantiate(ConfigPartsPrefab);
        PartsConfig.transform.SetParent(ParentToPartsConfigList.transform);

        //Image のSprite
        string partsIconPath = "PartsIcon/";
        // Resources.Load returns null when no sprite exists at PartsIcon/<name>, which leaves the
        // button without a sprite.
        Sprite partsIconSprite = Resources.Load<Sprite>(partsIconPath + partsName);
        Image img = PartsConfig.transform.FindChild("Button_Parts").GetComponent<Image>();
        img.sprite = partsIconSprite;

        //パーツを選択した時（パーツコンフィグパネル）
        Button selectParts = PartsConfig.transform.FindChild("Button_Parts").GetComponent<Button>();
        selectParts.onClick.AddListener
        (
            () =>
            {
                // Captures the entry itself, which OnSelectParts matches against the map values.
                OnSelectParts(PartsConfig);
            }
        );

        //削除
        Button deleteParts = PartsConfig.transform.FindChild("Button_Delete").GetComponent<Button>();
        deleteParts.onClick.AddListener
        (
            () =>
            {
                // Captures the scene part, not the entry, so deletion works on the real object.
                ConfigDelete(keyObj);
            }
        );      
        
        // Checked before _AddConfigParts increments the counter. The first entry after Start or
        // Reset gets no delete button, and the next one, with the counter at 1, shows it.
        if(m_sItemOffset == 0)
        {
            deleteParts.gameObject.SetActive(false);
        }

        return PartsConfig;
    }

    /// <summary> パーツの設定を削除 </summary>
    private void _DeletePartsConfig(GameObject obj)
    {
        Debug.Log("deleteObj : " + obj);

        List<GameObject> pList = _GetChildParts(obj);

        // モジュールパーツだけ削除
        if (obj.tag == "Module")
        {
            Debug.Log("coreObj : " + obj.GetComponentInParent<Module>().m_CoreObj);

            // While a new module is being built, only the object's parent is removed. Otherwise
            // the object three levels above the enclosing Module goes, along with every Module and
            // named Parts under it.
            if (SingletonMonoBehaviour<ModuleManager>.Instance.isCreatingNewModule)
            {
                if (obj.GetComponent<Parts>())
                {
                    Parts[] parts = obj.transform.parent.GetComponentsInChildren<Parts>();
                    foreach(Parts part in parts)
                    {
                        // Parts with an empty PartsName skip JSON deletion but are still destroyed
                        // along with the hierarchy.
                        if (part.PartsName != string.Empty)
                        {
                            SingletonMonoBehaviour<CreateManager>.Instance.DeleteMobilityJsonData(part.gameObject);
                        }
                    }
                }
                // DestroyImmediate removes the objects at once, so later queries in the same frame
                // no longer find them.
                DestroyImmediate(obj.transform.parent.gameObject);
            }
            else
            {
                Module[] modules = obj.GetComponentInParent<Module>().transform.parent.parent.parent.GetComponentsInChildren<Module>();
                foreach (Module module in modules)
                {
                    SingletonMonoBehaviour<CreateManager>.Instance.DeleteMobilityJsonData(module.gameObject);
                }
                
                Parts[] parts= obj.GetComponentInParent<Module>().transform.parent.parent.parent.GetComponentsInChildren<Parts>();
                foreach (Parts part in parts)
                {
                    if (part.PartsName != string.Empty)
                    {
                        SingletonMonoBehaviour<CreateManager>.Instance.DeleteMobilityJsonData(part.gameObject);
                    }
                }
                DestroyImmediate(obj.GetComponentInParent<Module>().transform.parent.parent.parent.gameObject);
            }
        }
        // パーツを削除
        else if (obj.GetComponent<Parts>())
        {
            // For a plain part, the parent's second child holds the attached modules. GetChild(1)
            // throws if the parent has fewer than two children.
            Module[] modules = obj.transform.parent.GetChild(1).GetComponentsInChildren<Module>();
            foreach (Module module in modules)
            {
                SingletonMonoBehaviour<CreateManager>.Instance.DeleteMobilityJsonData(module.gameObject);
            }

            Parts[] parts = obj.transform.parent.GetComponentsInChildren<Parts>();
            foreach (Parts part in parts)
            {
                if (part.PartsName != string.Empty)
                {
                    SingletonMonoBehaviour<CreateManager>.Instance.DeleteMobilityJsonData(part.gameObject);
                }
            }
            DestroyImmediate(obj.transform.parent.gameObject);
        }
    }

    private List<GameObject> _GetChildParts(GameObject obj)
    {
        Transform objParent = obj.transform;
        List<GameObject> childList = new List<GameObject>();
        // Collects every Parts under obj's parent, including obj itself. Module-tagged ones are
        // kept only if they are their Module's m_CoreObj, which gives one entry per module.
        foreach (Parts parts in objParent.parent.GetComponentsInChildren<Parts>())
        {
            // モジュールの場合 (コアのモジュールのみ)
            if (parts.tag == "Module")
            {
                if (parts.gameObject == parts.gameObject.GetComponentInParent<Module>().m_CoreObj)
                {
                    childList.Add(parts.gameObject);
                }
            }
            else
            {
                childList.Add(parts.gameObject);
            }
        }
        return childList;
    }

    private void _AddConfigParts(GameObject parts,GameObject config)
    {
        m_pConfigPartsMap.Add(parts,config);
        m_sItemOffset++;
    }

    private void _RemoveConfigParts(GameObject obj)
    {
        GameObject config;
        if (m_pConfigPartsMap.TryGetValue(obj, out config))
        {
            Destroy(config);
            m_pConfigPartsMap.Remove(obj);
            // The counter falls only when an entry really existed, so it keeps matching the map
            // size plus any AddPartsIncrement bump.
            m_sItemOffset--;
        }
    }

    #endregion
}
