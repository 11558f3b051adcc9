/*
 * Recolors the parts selected in the editor and keeps track of which parts are highlighted.
 * SelectSetInit fills m_selectObject from CreateManager's selected part and switches on each
 * object's Outline child. BrightInit switches those outlines off and empties the list. ColorChange
 * and ModuleColorChange paint the listed objects with an entry of ColorRGBA, then store that index
 * as a part, module or core-parts color id and pass it to CreateManager. OnColorSelect flips
 * m_bColorSelect, which decides whether the color list panel gets its open or its closed layout.
 */
using System.Collections.Generic;
using MobiusNetwork.API;
using UnityEngine;

public class ColorManager : SingletonMonoBehaviour<ColorManager>
{
	/// <summary>
	/// True while the color list panel is open. OnColorSelect toggles it and _AdjustPosAndSize
	/// reads it.
	/// </summary>
	[SerializeField]
	private bool m_bColorSelect;

	/// <summary>
	/// Objects currently outlined and recolored. SelectSetInit appends without clearing, so earlier
	/// entries stay until BrightInit runs.
	/// </summary>
	public List<GameObject> m_selectObject = new List<GameObject>();

	public RectTransform ColorListObj;

	/// <summary>
	/// Palette indexed by the color button number; that same index is stored as the color id.
	/// </summary>
	public Color[] ColorRGBA;

	private Material m_selectObjMaterial;

	private float m_fBright;

	private float m_fBrightSpeed = 0.01f;

	private bool m_bSwithon;

	private void Start()
	{
		return;
	}

	private void Update()
	{
		if (SceneManager.Instance.m_SceneType != eSCENETYPE.CREATE)
		{
			if (SceneManager.Instance.m_SceneType != eSCENETYPE.ACTION)
			{
				return;
			}
		}

		return;
	}

	public Color ToRGB(uint color)
	{
		Color result;
		// Equals 1/255, which maps a byte from 0–255 onto 0–1.
		float byteToUnit = 0.003921569f;
		// The magnitude alone picks the layout: values above 0xFFFFFF are read as RRGGBBAA,
		// smaller ones as RRGGBB with full alpha. For example, 0xFF8000 gives r=1, g≈0.502, b=0,
		// a=1, and 0xFF800080 gives the same color with a≈0.502.
		if (color > 16777215)
		{
			result.r = (float)(color >> 24 & 255) * byteToUnit;
			result.g = (float)(color >> 16 & 255) * byteToUnit;
			result.b = (float)(color >> 8 & 255) * byteToUnit;
			result.a = (float)(color & 255) * byteToUnit;
		}
		else
		{
			result.r = (float)(color >> 16 & 255) * byteToUnit;
			result.g = (float)(color >> 8 & 255) * byteToUnit;
			result.b = (float)(color & 255) * byteToUnit;
			result.a = 1f;
		}
		return result;
	}

	private void _ShowColorButtonsVertical(Vector3 pos, Vector2 size)
	{
		Vector3 onPos = new Vector3(0f, 0f, 0f);
		Vector3 offPos = new Vector3(0f, 0f, 0f);
		// Lerp with t=0.1 moves 10% of the way to the target on each call, so repeated calls ease
		// the panel open or shut; a height of 0 heading for 425 becomes 42.5.
		Vector2 onSize = new Vector2(size.x, Mathf.Lerp(size.y, 425f, 0.1f));
		Vector2 offSize = new Vector2(size.x, Mathf.Lerp(size.y, 0f, 0.1f));
		this._AdjustPosAndSize(onPos, offPos, onSize, offSize);
		return;
	}

	private void _ShowColorButtonsHorizontal(Vector3 pos, Vector2 size)
	{
		Vector3 onPos = new Vector3(Mathf.Lerp(pos.x, -415f, 0.1f), -15f, 0f);
		Vector3 offPos = new Vector3(Mathf.Lerp(pos.x, 0f, 0.1f), -15f, 0f);
		Vector2 onSize = new Vector2(Mathf.Lerp(size.x, 725f, 0.1f), size.y);
		Vector2 offSize = new Vector2(Mathf.Lerp(size.x, 0f, 0.1f), size.y);
		this._AdjustPosAndSize(onPos, offPos, onSize, offSize);
		return;
	}

	/// <summary>
	/// Applies the open pair when m_bColorSelect is true and the closed pair otherwise.
	/// </summary>
	private void _AdjustPosAndSize(Vector3 onPos, Vector3 offPos, Vector2 onSize, Vector2 offSize)
	{
		if (this.m_bColorSelect)
		{
			this.ColorListObj.localPosition = onPos;
			this.ColorListObj.sizeDelta = onSize;
		}
		else
		{
			this.ColorListObj.localPosition = offPos;
			this.ColorListObj.sizeDelta = offSize;
		}

		return;
	}

	public void BrightInit()
	{
		if (this.m_selectObject.Count != 0)
		{
			foreach (GameObject m_o in this.m_selectObject)
			{
				// Each listed object must have a child named Outline.
				m_o.transform.FindChild("Outline").gameObject.SetActive(false);
			}

			this.m_selectObject.Clear();
		}

		return;
	}

	public void ColorChange(int ColorBtnNum)
	{
		if (this.m_selectObject != null)
		{
			foreach (GameObject m_o in this.m_selectObject)
			{
				// The base color and the emission color are both set to the same palette entry.
				m_o.transform.GetComponent<Renderer>().material.color = this.ColorRGBA[ColorBtnNum];
				m_o.transform.GetComponent<Renderer>().material.SetColor("_EmissionColor", this.ColorRGBA[ColorBtnNum]);
			}

			// A selected part that has MobPhysics and is not a Module also updates
			// corePartsColorId.
			if (SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.GetComponent<MobPhysics>() && SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.tag != "Module")
			{
				SingletonMonoBehaviour<ApiMobilityManager>.Instance.corePartsColorId = ColorBtnNum;
			}

			if (SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.tag == "Module")
			{
				SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.GetComponentInParent<Module>().moduleColorId = ColorBtnNum;
				SingletonMonoBehaviour<CreateManager>.Instance.EditPartsColorData(ColorBtnNum);
			}
			else
			{
				SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.GetComponent<Parts>().ColorId = ColorBtnNum;
				SingletonMonoBehaviour<CreateManager>.Instance.EditPartsColorData(ColorBtnNum);
			}
		}

		// The analytics event is logged even when the list is null.
		SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.ChangeColorEvent);
		return;
	}

	public void ModuleColorChange(int ColorBtnNum)
	{
		if (this.m_selectObject != null)
		{
			if (SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts == null)
			{
				return;
			}

			// Only the first listed object gets the base color. The loop below sets ColorId on
			// every object, but sets emission only on objects that have MobPhysics.
			this.m_selectObject[0].transform.GetComponent<Renderer>().material.color = this.ColorRGBA[ColorBtnNum];
			this.m_selectObject[0].transform.GetComponent<Renderer>().material.SetColor("_EmissionColor", this.ColorRGBA[ColorBtnNum]);
			foreach (GameObject m_o in this.m_selectObject)
			{
				m_o.GetComponent<Parts>().ColorId = ColorBtnNum;
				if (m_o.GetComponent<MobPhysics>())
				{
					SingletonMonoBehaviour<ApiMobilityManager>.Instance.corePartsColorId = ColorBtnNum;
					Material material = m_o.transform.GetComponent<MeshRenderer>().material;
					material.SetColor("_EmissionColor", this.ColorRGBA[ColorBtnNum]);
				}
			}

			// A selection without MobPhysics is saved as action parts color data; otherwise only
			// the core id is updated.
			if (!SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.GetComponent<MobPhysics>())
			{
				SingletonMonoBehaviour<CreateManager>.Instance.EditActionPartsColorData(ColorBtnNum);
			}
			else
			{
				SingletonMonoBehaviour<ApiMobilityManager>.Instance.corePartsColorId = ColorBtnNum;
			}
		}

		return;
	}

	public void SelectSetInit()
	{
		if (SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts != null)
		{
			GameObject m_SelectParts = SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts;
			// In create mode, a selected Module expands to its first Parts child plus every nested
			// module found beneath it.
			if (m_SelectParts.tag == "Module" && SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MODE_CREATE)
			{
				this._SerchPartsInAcParts(m_SelectParts.GetComponentInParent<Module>().GetComponentInChildren<Parts>().gameObject);
			}
			else
			{
				this.m_selectObject.Add(m_SelectParts);
			}

			foreach (GameObject m_o in this.m_selectObject)
			{
				m_o.transform.FindChild("Outline").gameObject.SetActive(true);
			}
		}

		return;
	}

	/// <summary>
	/// Walks depth-first: each transform under Child contributes its first Parts object, and that
	/// object is added and searched only if it is tagged Module.
	/// </summary>
	private void _SerchPartsInAcParts(GameObject parts)
	{
		this.m_selectObject.Add(parts);
		foreach (Transform transform in parts.transform.FindChild("Child"))
		{
			GameObject gameObject = transform.GetComponentInChildren<Parts>().gameObject;
			if (gameObject.tag == "Module")
			{
				this._SerchPartsInAcParts(gameObject);
			}
		}

		return;
	}

	public void OnColorSelect()
	{
		if (!this.m_bColorSelect)
		{
			this.m_bColorSelect = true;
		}
		else
		{
			this.m_bColorSelect = false;
		}

		return;
	}
}
