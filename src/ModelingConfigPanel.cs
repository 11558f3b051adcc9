/*
 * Runs a modeling settings panel. It slides the panel in and out, and a camera sub-window flag is
 * set while the panel is on screen. It passes the energy and light slider values to the part
 * selected in CreateManager, and it resets groups of SliderControl values to 0. Two delayed
 * coroutines rebuild the selected object's saved record and its entry in the module or mobility
 * manager's pending list. They choose the target by whether a new module is being built, then by
 * the transform's tag. The position reset writes the current local transform and zeros offsets,
 * while the color reset copies the stored record with a new color id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class ModelingConfigPanel : MonoBehaviour {
	
	/// <summary>
	/// Tween helper whose Show and Hide return the Tweener that OnShow and OnHide attach their
	/// callbacks to.
	/// </summary>
	public SlideInOut Slider;
	public Slider SliderEnagy;
	public Slider SliderLight;

	/// <summary>
	/// Sliders zeroed by SliderResetPosition; the loop reads Length directly, so the array has to
	/// be assigned in the inspector.
	/// </summary>
	[SerializeField]
	private SliderControl[] PositionSliders;
	/// <summary>
	/// Sliders zeroed by SliderResetStatus before the color record is rebuilt.
	/// </summary>
	[SerializeField] 
	private SliderControl[] StatusSliders;

	/// <summary>
	/// Listeners are attached only to sliders assigned in the inspector, so either one can be left
	/// empty without an error here.
	/// </summary>
	void Start()
	{
		if(SliderEnagy != null)
		{
			SliderEnagy.onValueChanged.AddListener(ChangeEnagy);
		}
		if(SliderLight != null)
		{
			SliderLight.onValueChanged.AddListener(ChangeLight);
		}
	}

	/// <summary>
	/// The flag turns true when the show tween starts, and OnHide clears it only when the hide
	/// tween completes, so it stays set through both animations.
	/// </summary>
	public void OnShow()
	{
		Tweener ret = Slider.Show();
		ret.OnStart(() => {
			SingletonMonoBehaviour<CameraManager>.Instance.SubCameraHandler.PartsPanelSliders.IsSubWindow = true;
		});
	}
	public void OnHide()
	{
		Tweener ret = Slider.Hide();
		ret.OnComplete(() => {
			SingletonMonoBehaviour<CameraManager>.Instance.SubCameraHandler.PartsPanelSliders.IsSubWindow = false;
		});

	}

	public void ChangeFriction()
	{
	}

	/// <summary>
	/// Passes the slider value unchanged to the selected object's Parts component, and the value is
	/// dropped when nothing is selected; ChangeEnagy below works the same way with SetEnagy.
	/// </summary>
	public void ChangeLight(float value)
	{
		if(SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts != null)
		{
			SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.GetComponent<Parts>().SetLight(value);
		}
	}
	public void ChangeEnagy(float value)
	{
		if(SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts != null)
		{
			SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.GetComponent<Parts>().SetEnagy(value);
		}
	}

	/// <summary>
	/// Sets each position slider back to 0; unlike SliderResetStatus, it schedules no record
	/// update.
	/// </summary>
	public void SliderResetPosition()
	{
		for(int i = 0; i < PositionSliders.Length; i++)
		{
			PositionSliders[i].resetValueSlider(0);
		}
	}

	/// <summary>
	/// Zeros each status slider, then, only if something is selected, starts ResetModuleColorData
	/// for it.
	/// </summary>
	public void SliderResetStatus()
	{
		for(int i = 0; i < StatusSliders.Length; i++)
		{
			StatusSliders[i].resetValueSlider(0);
		}

		if(SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts != null)
		{
			// The transform is captured now, so the coroutine updates this object even if the
			// selection changes during its wait.
			StartCoroutine(ResetModuleColorData(SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.transform));
		}
	}

	/// <summary>
	/// After a 1 second wait, rebuilds the stored record of the given transform so its position and
	/// rotation match its current local transform. The record and list it touches depend on three
	/// cases: a new module is being built, the transform is not tagged Module, or it is a
	/// Module-tagged transform inside a Module.
	/// </summary>
	public IEnumerator ResetModuleRotationPositionData(Transform selectPartsTran)
	{
		yield return new WaitForSeconds(1f);
		// Case 1, building a new module: the part's SaveModuleChildPartsData and its entry in
		// ApiModuleManager's child list are both rebuilt.
		if(SingletonMonoBehaviour<ModuleManager>.Instance.isCreatingNewModule)
		{
			Parts.SaveModuleChildPartsData _data = selectPartsTran.GetComponent<Parts>().m_SaveModuleChildPartsData;

			string _jointKey = selectPartsTran.GetComponent<Parts>().PartsName.ToString();
			// A part whose name string is empty is skipped entirely, so nothing is written under
			// an empty key.
			if (_jointKey != string.Empty)
			{
				// The new record takes the current ColorId and the localPosition and
				// localEulerAngles, and keeps the ids, names, scale and leapFixed. It puts 0 in
				// the slots where ResetModuleColorData passes childObjPosition and
				// childLeapRotation. _data still holds the previous values, so the list entry
				// below is built from the same inputs.
				selectPartsTran.transform.GetComponent<Parts>().m_SaveModuleChildPartsData = new Parts.SaveModuleChildPartsData
				(
					_data.childPartsName,
					selectPartsTran.GetComponent<Parts>().ColorId,
					_data.childPartsJointNum,
					_data.childPartsId,
					_data.parentPartsName,
					_data.parentPartsJointNum,
					_data.parentPartsId,
					0f,		
					0f,
					0f,
					
					selectPartsTran.localPosition.x, 		// this parts child position
					selectPartsTran.localPosition.y,
					selectPartsTran.localPosition.z,
					selectPartsTran.localEulerAngles.x,
					selectPartsTran.localEulerAngles.y,
					selectPartsTran.localEulerAngles.z,
					_data.childPartsScaleX,
					_data.childPartsScaleY,
					_data.childPartsScaleZ,
					 0f, 	// leap value
					 0f,
					 0f,
					 _data.leapFixed
                );

				// Assigns the list entry under the part's name with the same values as the record
				// just written.
				SingletonMonoBehaviour<ApiModuleManager>.Instance.newModuleChildPartsDic[_jointKey] = new ApiModuleManager.GetModuleChildPartsList
				(
					_data.childPartsName,
					selectPartsTran.GetComponent<Parts>().ColorId,
					_data.childPartsJointNum,
					_data.childPartsId,
					_data.parentPartsName,
					_data.parentPartsJointNum,
					_data.parentPartsId,
					0f,
					0f,
					0f,
					
					selectPartsTran.localPosition.x, 		// this parts child position
					selectPartsTran.localPosition.y,
					selectPartsTran.localPosition.z,
					selectPartsTran.localEulerAngles.x,
					selectPartsTran.localEulerAngles.y,
					selectPartsTran.localEulerAngles.z,
					_data.childPartsScaleX,
					_data.childPartsScaleY,
					_data.childPartsScaleZ,
					 0f, 	// leap value
					 0f,
					 0f,
					 _data.leapFixed
                );
				Debug.LogError(_data.childLeapRotationX+"//"+ _data.childLeapRotationY + "//" + _data.childLeapRotationZ);
			}
		}
		else if(selectPartsTran.tag != "Module")
		{
			// Case 2, not building a module and the transform is not tagged Module: the part's
			// mobility record and its ApiMobilityManager entry are rebuilt.
			Parts.SaveMobilityJsonData _data = selectPartsTran.transform.GetComponent<Parts>().m_SaveMobilityJsonData;
			string _jointKey = selectPartsTran.transform.GetComponent<Parts>().PartsName.ToString();
			// Same reset as case 1 in the mobility layout: the current ColorId, local position and
			// Euler angles, and 0 in the childObjPosition and childLeapRotation slots. All module
			// center, leap, roll and scale values and parentModuleId are copied unchanged.
			SingletonMonoBehaviour<ApiMobilityManager>.Instance.newMobilityPartsList[_jointKey] = new ApiMobilityManager.GetChildPartsList
			(
				_data.partsType,
				_data.moduleId,
				_data.jointChildPartsName,
				_data.childPartsName,
				selectPartsTran.transform.GetComponent<Parts>().ColorId,
				_data.childPartsJointNo,
				_data.childPartsId,
				_data.parentPartsName,
	            _data.parentPartsJointNo,   
				_data.parentPartsId,

                0f,
				0f, 				
				0f,
				
					selectPartsTran.localPosition.x, 		// this parts child position
					selectPartsTran.localPosition.y,
					selectPartsTran.localPosition.z,
					selectPartsTran.localEulerAngles.x,
					selectPartsTran.localEulerAngles.y,
					selectPartsTran.localEulerAngles.z,
					_data.childPartsScaleX,
					_data.childPartsScaleY,
					_data.childPartsScaleZ,

					0f,
					0f,
					0f,
					_data.moduleCenterX,
					_data.moduleCenterY,
					_data.moduleCenterZ,
					_data.moduleLeapX,
					_data.moduleLeapY,
					_data.moduleLeapZ,
					_data.moduleRollX,
					_data.moduleRollY,
					_data.moduleRollZ,
					_data.moduleScaleX,
					_data.moduleScaleY,
					_data.moduleScaleZ,
					_data.parentModuleId
                );

			// The part's own record gets the same values just written to the list, keeping the two
			// identical.
			selectPartsTran.GetComponent<Parts>().m_SaveMobilityJsonData = new Parts.SaveMobilityJsonData
			(
				_data.partsType,
				_data.moduleId,
				_data.jointChildPartsName,
				_data.childPartsName,
				selectPartsTran.transform.GetComponent<Parts>().ColorId,
				_data.childPartsJointNo,
				_data.childPartsId,
				_data.parentPartsName,
				
				_data.parentPartsJointNo,
				_data.parentPartsId,

				0f,
				0f,
				0f,
					
					selectPartsTran.localPosition.x, 		// this parts child position
					selectPartsTran.localPosition.y,
					selectPartsTran.localPosition.z,
					selectPartsTran.localEulerAngles.x,
					selectPartsTran.localEulerAngles.y,
					selectPartsTran.localEulerAngles.z,
					_data.childPartsScaleX,
					_data.childPartsScaleY,
					_data.childPartsScaleZ,

					0f,
					0f,
					0f,
					_data.moduleCenterX,
					_data.moduleCenterY,
					_data.moduleCenterZ,
					_data.moduleLeapX,
					_data.moduleLeapY,
					_data.moduleLeapZ,
					_data.moduleRollX,
					_data.moduleRollY,
					_data.moduleRollZ,
					_data.moduleScaleX,
					_data.moduleScaleY,
					_data.moduleScaleZ,
					_data.parentModuleId
            );
		}
		else
		{
			// Case 3, a Module-tagged transform: the update goes through the nearest Module at or
			// above it. Nothing happens if there is none, or if its first child Parts has no
			// mobility record.
			if(selectPartsTran.GetComponentInParent<Module>() != null)
			{
				Module selectModule = selectPartsTran.GetComponentInParent<Module>();
				if(selectModule.transform.GetComponentInChildren<Parts>().m_SaveMobilityJsonData != null)
				{
					// The record is read from the first Parts found at or under the module, so
					// that one component carries the module's saved data.
					Parts.SaveMobilityJsonData _data = selectModule.transform.GetComponentInChildren<Parts>().m_SaveMobilityJsonData;
					// The key joins the fixed prefix with the module id and number; for example,
					// id 3 and number 12 give Module312.
					string _selectModuleName = "Module" + selectModule.m_moduleId + selectModule.m_ModuleNo;
					// For a module, the part position and rotation are kept from the record with
					// the module's own color id. Only the six slots where the color reset passes
					// moduleLeap and moduleRoll are set to 0.
					SingletonMonoBehaviour<ApiMobilityManager>.Instance.newMobilityPartsList[_selectModuleName] = new ApiMobilityManager.GetChildPartsList
					(
						_data.partsType,
						_data.moduleId,
						_data.jointChildPartsName,
						_data.childPartsName,
						selectModule.moduleColorId,
						_data.childPartsJointNo,
						_data.childPartsId,
						_data.parentPartsName,
						_data.parentPartsJointNo,
						_data.parentPartsId,
						_data.childObjPositionX,
						_data.childObjPositionY,
						_data.childObjPositionZ,
						_data.childPartsPositionX,
						_data.childPartsPositionY,
						_data.childPartsPositionZ,
						_data.childPartsRotationX,
						_data.childPartsRotationY,
						_data.childPartsRotationZ,
						_data.childPartsScaleX,
						_data.childPartsScaleY,
						_data.childPartsScaleZ,
						_data.childLeapRotationX,
						_data.childLeapRotationY,
						_data.childLeapRotationZ,
						_data.moduleCenterX,
						_data.moduleCenterY,
						_data.moduleCenterZ,
						0,
						0,
						0,
						0,
						0,
						0,
						_data.moduleScaleX,
						_data.moduleScaleY,
						_data.moduleScaleZ,
						_data.parentModuleId
					);

					selectModule.transform.GetComponentInChildren<Parts>().m_SaveMobilityJsonData = new Parts.SaveMobilityJsonData
						(
						_data.partsType,
						_data.moduleId,
						_data.jointChildPartsName,
						_data.childPartsName,
						selectModule.moduleColorId,
						_data.childPartsJointNo,
						_data.childPartsId,
						_data.parentPartsName,
						_data.parentPartsJointNo,
						_data.parentPartsId,
						_data.childObjPositionX,
						_data.childObjPositionY,
						_data.childObjPositionZ,
						_data.childPartsPositionX,
						_data.childPartsPositionY,
						_data.childPartsPositionZ,
						_data.childPartsRotationX,
						_data.childPartsRotationY,
						_data.childPartsRotationZ,
						_data.childPartsScaleX,
						_data.childPartsScaleY,
						_data.childPartsScaleZ,
						_data.childLeapRotationX,
						_data.childLeapRotationY,
						_data.childLeapRotationZ,
						_data.moduleCenterX,
						_data.moduleCenterY,
						_data.moduleCenterZ,
						0,
						0,
						0,
						0,
						0,
						0,
						_data.moduleScaleX,
						_data.moduleScaleY,
						_data.moduleScaleZ,
						_data.parentModuleId
						);
				}
			}
		}
	}

	/// <summary>
	/// After 1.5 seconds, rebuilds the same record and list entry as the position reset, in the
	/// same three cases. It copies every geometry value as stored and changes only the color id.
	/// </summary>
	public IEnumerator ResetModuleColorData(Transform selectPartsTran)
	{
		yield return new WaitForSeconds(1.5f);
		if(SingletonMonoBehaviour<ModuleManager>.Instance.isCreatingNewModule)
		{
			Parts.SaveModuleChildPartsData _data = selectPartsTran.GetComponent<Parts>().m_SaveModuleChildPartsData;
			string _jointKey = selectPartsTran.GetComponent<Parts>().PartsName.ToString();
			if (_jointKey != string.Empty)
			{
				// While a new module is being built, the color id is written as 0 in both the list
				// entry and the part record rather than read from the part.
				SingletonMonoBehaviour<ApiModuleManager>.Instance.newModuleChildPartsDic[_jointKey] = new ApiModuleManager.GetModuleChildPartsList
				(
					_data.childPartsName,
					0,
					_data.childPartsJointNum,
					_data.childPartsId,
					_data.parentPartsName,
					_data.parentPartsJointNum,
					_data.parentPartsId,
					_data.childObjPositionX,
					_data.childObjPositionY,
					_data.childObjPositionZ,
					_data.childPartsPositionX, 		// this parts child position
					_data.childPartsPositionY,
					_data.childPartsPositionZ,
					_data.childPartsRotationX,
					_data.childPartsRotationY,
					_data.childPartsRotationZ,
					_data.childPartsScaleX,
					_data.childPartsScaleY,
					_data.childPartsScaleZ,
					 _data.childLeapRotationX, 	// leap value
					 _data.childLeapRotationY,
					 _data.childLeapRotationZ,
					 _data.leapFixed
				);

				selectPartsTran.transform.GetComponent<Parts>().m_SaveModuleChildPartsData = new Parts.SaveModuleChildPartsData
				(
					_data.childPartsName,
					0,
					_data.childPartsJointNum,
					_data.childPartsId,
					_data.parentPartsName,
					_data.parentPartsJointNum,
					_data.parentPartsId,
					_data.childObjPositionX,
					_data.childObjPositionY,
					_data.childObjPositionZ,
					_data.childPartsPositionX, 		// this parts child position
					_data.childPartsPositionY,
					_data.childPartsPositionZ,
					_data.childPartsRotationX,
					_data.childPartsRotationY,
					_data.childPartsRotationZ,
					_data.childPartsScaleX,
					_data.childPartsScaleY,
					_data.childPartsScaleZ,
					 _data.childLeapRotationX, 	// leap value
					 _data.childLeapRotationY,
					 _data.childLeapRotationZ,
					 _data.leapFixed
				);
			}

		}
		else if(selectPartsTran.tag != "Module")
		{
			Parts.SaveMobilityJsonData _data = selectPartsTran.transform.GetComponent<Parts>().m_SaveMobilityJsonData;
			string _jointKey = selectPartsTran.transform.GetComponent<Parts>().PartsName.ToString();
			// Outside module building, the color comes from the part's current ColorId, and every
			// other value is copied from the stored record.
			SingletonMonoBehaviour<ApiMobilityManager>.Instance.newMobilityPartsList[_jointKey] = new ApiMobilityManager.GetChildPartsList
			(
				_data.partsType,
				_data.moduleId,
				_data.jointChildPartsName,
				_data.childPartsName,
				selectPartsTran.transform.GetComponent<Parts>().ColorId,
				_data.childPartsJointNo,
				_data.childPartsId,
				_data.parentPartsName,
				_data.parentPartsJointNo,
				_data.parentPartsId,
				_data.childObjPositionX,
				_data.childObjPositionY,
				_data.childObjPositionZ,
				_data.childPartsPositionX,
				_data.childPartsPositionY,
				_data.childPartsPositionZ,
				_data.childPartsRotationX,
				_data.childPartsRotationY,
				_data.childPartsRotationZ,
				_data.childPartsScaleX,
				_data.childPartsScaleY,
				_data.childPartsScaleZ,
				_data.childLeapRotationX,
				_data.childLeapRotationY,
				_data.childLeapRotationZ,
				_data.moduleCenterX,
				_data.moduleCenterY,
				_data.moduleCenterZ,
				_data.moduleLeapX,
				_data.moduleLeapY,
				_data.moduleLeapZ,
				_data.moduleRollX,
				_data.moduleRollY,
				_data.moduleRollZ,
				_data.moduleScaleX,
				_data.moduleScaleY,
				_data.moduleScaleZ,
				_data.parentModuleId
			);
			selectPartsTran.GetComponent<Parts>().m_SaveMobilityJsonData = new Parts.SaveMobilityJsonData
			(
				_data.partsType,
				_data.moduleId,
				_data.jointChildPartsName,
				_data.childPartsName,
				selectPartsTran.transform.GetComponent<Parts>().ColorId,
				_data.childPartsJointNo,
				_data.childPartsId,
				_data.parentPartsName,
				_data.parentPartsJointNo,
				_data.parentPartsId,
				_data.childObjPositionX,
				_data.childObjPositionY,
				_data.childObjPositionZ,
				_data.childPartsPositionX,
				_data.childPartsPositionY,
				_data.childPartsPositionZ,
				_data.childPartsRotationX,
				_data.childPartsRotationY,
				_data.childPartsRotationZ,
				_data.childPartsScaleX,
				_data.childPartsScaleY,
				_data.childPartsScaleZ,
				_data.childLeapRotationX,
				_data.childLeapRotationY,
				_data.childLeapRotationZ,
				_data.moduleCenterX,
				_data.moduleCenterY,
				_data.moduleCenterZ,
				_data.moduleLeapX,
				_data.moduleLeapY,
				_data.moduleLeapZ,
				_data.moduleRollX,
				_data.moduleRollY,
				_data.moduleRollZ,
				_data.moduleScaleX,
				_data.moduleScaleY,
				_data.moduleScaleZ,
				_data.parentModuleId
            );
		}
		else
		{
			if(selectPartsTran.GetComponentInParent<Module>() != null)
			{
				Module selectModule = selectPartsTran.GetComponentInParent<Module>();
				// Skipped when the module's first child Parts has no mobility record.
				if(selectModule.transform.GetComponentInChildren<Parts>().m_SaveMobilityJsonData != null)
				{
					
					Parts.SaveMobilityJsonData _data = selectModule.transform.GetComponentInChildren<Parts>().m_SaveMobilityJsonData;
					string _selectModuleName = "Module" + selectModule.m_moduleId + selectModule.m_ModuleNo;
					// The color comes from moduleColorId, and the entry uses the same Module
					// prefix plus id plus number key as the position reset.
					SingletonMonoBehaviour<ApiMobilityManager>.Instance.newMobilityPartsList[_selectModuleName] = new ApiMobilityManager.GetChildPartsList
					(
						_data.partsType,
						_data.moduleId,
						_data.jointChildPartsName,
						_data.childPartsName,
						selectModule.moduleColorId,
						_data.childPartsJointNo,
						_data.childPartsId,
						_data.parentPartsName,
						_data.parentPartsJointNo,
						_data.parentPartsId,
						_data.childObjPositionX,
						_data.childObjPositionY,
						_data.childObjPositionZ,
						_data.childPartsPositionX,
						_data.childPartsPositionY,
						_data.childPartsPositionZ,
						_data.childPartsRotationX,
						_data.childPartsRotationY,
						_data.childPartsRotationZ,
						_data.childPartsScaleX,
						_data.childPartsScaleY,
						_data.childPartsScaleZ,
						_data.childLeapRotationX,
						_data.childLeapRotationY,
						_data.childLeapRotationZ,
						_data.moduleCenterX,
						_data.moduleCenterY,
						_data.moduleCenterZ,
						_data.moduleLeapX,
						_data.moduleLeapY,
						_data.moduleLeapZ,
						_data.moduleRollX,
						_data.moduleRollY,
						_data.moduleRollZ,
						_data.moduleScaleX,
						_data.moduleScaleY,
						_data.moduleScaleZ,
						_data.parentModuleId
					);
					selectModule.transform.GetComponentInChildren<Parts>().m_SaveMobilityJsonData = new Parts.SaveMobilityJsonData
						(
						_data.partsType,
						_data.moduleId,
						_data.jointChildPartsName,
						_data.childPartsName,
						selectModule.moduleColorId,
						_data.childPartsJointNo,
						_data.childPartsId,
						_data.parentPartsName,
						_data.parentPartsJointNo,
						_data.parentPartsId,
						_data.childObjPositionX,
						_data.childObjPositionY,
						_data.childObjPositionZ,
						_data.childPartsPositionX,
						_data.childPartsPositionY,
						_data.childPartsPositionZ,
						_data.childPartsRotationX,
						_data.childPartsRotationY,
						_data.childPartsRotationZ,
						_data.childPartsScaleX,
						_data.childPartsScaleY,
						_data.childPartsScaleZ,
						_data.childLeapRotationX,
						_data.childLeapRotationY,
						_data.childLeapRotationZ,
						_data.moduleCenterX,
						_data.moduleCenterY,
						_data.moduleCenterZ,
						_data.moduleLeapX,
						_data.moduleLeapY,
						_data.moduleLeapZ,
						_data.moduleRollX,
						_data.moduleRollY,
						_data.moduleRollZ,
						_data.moduleScaleX,
						_data.moduleScaleY,
						_data.moduleScaleZ,
						_data.parentModuleId
						);
				}
			}
		}
	}
}
