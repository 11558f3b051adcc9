/*
 * Fetches one mobility record from the server by id and builds it as a tree of part objects under
 * this object. GetMobilityByID sends the request with headers taken from APIManager. Its success
 * callback starts OnGetMobilitySuccess as a coroutine, because building a module may wait for a
 * download and for module creation. The coroutine instantiates the core part and then walks the
 * child rows in order. A "Module" row builds a module through ModuleManager and hangs it on the
 * core; any other row instantiates a part and attaches it at a joint of the transform named as its
 * parent. Finally the tree goes under this object at fifty times scale, and its Joint objects are
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using DG.Tweening;

public class MobilityItemGo : MonoBehaviour
{
    [SerializeField]
    string test_Mobility_Json;

    [SerializeField]
    public string[] childPartsType;

    [SerializeField]
    public string[] corePartsType;

    /// <summary>
    /// Optional label; when left unassigned, the record's name is not shown.
    /// </summary>
    [SerializeField]
    Text mobilityName;

    // Child Parts Location
    private float childDrillerPositionX;
    private float childDrillerPositionY;
    private float childDrillerPositionZ;

    //Child Parts Rotation
    private float childCenterRotationX;
    private float childCenterRotationY;
    private float childCenterRotationZ;

    //Child Action Parts Position 
    private float childPartsPositionX;
    private float childPartsPositionY;
    private float childPartsPositionZ;

    //Child Action Parts Rotation
    private float childPartsRotationX;
    private float childPartsRotationY;
    private float childPartsRotationZ;

    //Child Parts Scale
    private float childPartsScaleX;
    private float childPartsScaleY;
    private float childPartsScaleZ;

    void Start()
    {
    }

    /// <summary>
    /// Sends a GET with mobilityId as the only query value and four headers from APIManager. No
    /// failure callback is given, so nothing here reacts to a failed request. Dictionary.Add throws
    /// if two of APIManager's header names are equal.
    /// </summary>
    public void GetMobilityByID(int mobilityID)
    {

        Dictionary<string, string> urlData = new Dictionary<string, string>();
        urlData.Add("mobilityId", mobilityID.ToString());

        Dictionary<string, string> headerData = new Dictionary<string, string>();
        headerData.Add(SingletonMonoBehaviour<APIManager>.Instance.contentTypeName, SingletonMonoBehaviour<APIManager>.Instance.contentType);
        headerData.Add(SingletonMonoBehaviour<APIManager>.Instance.uuidName, SingletonMonoBehaviour<APIManager>.Instance.uuid);
        headerData.Add(SingletonMonoBehaviour<APIManager>.Instance.userAgentName, SingletonMonoBehaviour<APIManager>.Instance.userAgent);
        headerData.Add(SingletonMonoBehaviour<APIManager>.Instance.authkeyName, SingletonMonoBehaviour<APIManager>.Instance.authkey);

        SingletonMonoBehaviour<WWWManager>.Instance.Connect
        (WWWConst.WWWLIST.API_GET_MOBILITY_DATA, WWWConst.WWWCONNECTTYPE.GET, null, urlData, headerData,
            new WWWManager.WWWSuccess(www => StartCoroutine(OnGetMobilitySuccess(www))), null, false, false
        );
    }

    /// <summary>
    /// Builds the whole tree in one pass; rows are handled strictly in list order because each may
    /// yield before the next starts.
    /// </summary>
    private IEnumerator OnGetMobilitySuccess(WWW www)
    {
        Dictionary<string, object> dicData = Json.Deserialize(www.text) as Dictionary<string, object>;

        GetResultModel model = new GetResultModel();
        model.DeSerialize(dicData);

        GetMobilityModel _mobility_list = new GetMobilityModel();
        _mobility_list.DeSerialize(dicData);

        // Loads the core prefab from Resources/Parts by name; `as GameObject` yields null if the
        // loaded asset is not a GameObject, and later steps use _rootParts without a check.
        var _rootParts = Instantiate(Resources.Load("Parts/" + _mobility_list.mobility_coreParts_Name)) as GameObject;

        //거동명 표시
        if (mobilityName != null)
        {
            mobilityName.text = _mobility_list.mobility_name;
        }

        foreach (var item in _mobility_list._mobility_childParts_list)
        {
            // An action part's row names its module, not a part: the module is built as the champion
            // podium builds it (built in, kept on the device, or fetched) and hangs on the core at its
            // saved place (the tree has no holders for other parents); its parts take their ids' names.
            if (item.mobility_childPartsList_Parts_Type == "Module")
            {
                ModuleManager moduleMgr = ModuleManager.Instance;
                // A negative id selects a built-in module: -1 reads index 0 and -3 reads index 2.
                // Any other id is a PlayerPrefs key, and GetString returns an empty string when
                // that key is absent.
                string moduleJson = item.mobility_childPartsList_Module_Id < 0 ? moduleMgr.defualtModuleJsons[-1 - item.mobility_childPartsList_Module_Id] : PlayerPrefs.GetString(item.mobility_childPartsList_Module_Id.ToString());
                if (moduleJson == string.Empty)
                {
                    // Cleared before the request so the wait below cannot pass on a module
                    // received earlier; if no response ever arrives, the wait never ends.
                    ApiModuleManager.Instance.getModuleJson = string.Empty;
                    ApiModuleManager.Instance.GetRecreateModuleResponse(item.mobility_childPartsList_Module_Id.ToString());
                    yield return new WaitUntil(() => ApiModuleManager.Instance.getModuleJson != string.Empty);
                    moduleJson = ApiModuleManager.Instance.getModuleJson;
                }
                // The built module is read from moduleMgr._moduleObject afterwards, so this must
                // finish before the next step.
                yield return StartCoroutine(moduleMgr.waitCreateModuleObject(moduleJson, true, true));

                // ModuleCenter sits at the saved place on the core with the childLeap rotation;
                // ModuleLeap adds the moduleLeap rotation at the same point.
                GameObject moduleCenter = new GameObject("ModuleCenter");
                moduleCenter.transform.parent = _rootParts.transform;
                moduleCenter.transform.localPosition = new Vector3(item.mobility_childPartsList_moduleCenter_position_X, item.mobility_childPartsList_moduleCenter_position_Y, item.mobility_childPartsList_moduleCenter_position_Z);
                moduleCenter.transform.localRotation = Quaternion.Euler(item.mobility_childPartsList_childLeap_rotation_X, item.mobility_childPartsList_childLeap_rotation_Y, item.mobility_childPartsList_childLeap_rotation_Z);
                GameObject moduleLeap = new GameObject("ModuleLeap");
                moduleLeap.transform.parent = moduleCenter.transform;
                moduleLeap.transform.localPosition = Vector3.zero;
                moduleLeap.transform.localRotation = Quaternion.Euler(item.mobility_childPartsList_moduleLeap_rotation_X, item.mobility_childPartsList_moduleLeap_rotation_Y, item.mobility_childPartsList_moduleLeap_rotation_Z);

                GameObject module = moduleMgr._moduleObject;
                module.SetActive(true);
                module.transform.parent = moduleLeap.transform;
                // Scale, position and rotation are all local to ModuleLeap.
                module.transform.localScale = new Vector3(item.mobility_childPartsList_module_scale_X, item.mobility_childPartsList_module_scale_Y, item.mobility_childPartsList_module_scale_Z);
                module.transform.localPosition = new Vector3(item.mobility_childPartsList_childParts_position_X, item.mobility_childPartsList_childParts_position_Y, item.mobility_childPartsList_childParts_position_Z);
                module.transform.localRotation = Quaternion.Euler(item.mobility_childPartsList_childParts_rotation_X, item.mobility_childPartsList_childParts_rotation_Y, item.mobility_childPartsList_childParts_rotation_Z);

                // Its parts take the row's ids read from the end, the last one left out, as the podium
                // reads them: "1,2,3" names them Child2, Child1.
                string[] ids = item.mobility_childPartsList_childParts_Id.Split(',');
                Parts[] moduleParts = module.GetComponentsInChildren<Parts>();
                // Renames min(part count, id count − 1) parts; with four parts and "1,2,3", only
                // two are renamed. Each part needs at least two children, or GetChild(1) throws.
                for (int i = 0; i < moduleParts.Length && i < ids.Length - 1; i++)
                {
                    moduleParts[i].transform.GetChild(1).name = "Child" + ids[ids.Length - 2 - i];
                }
                // The joint attachment below applies only to non-module rows.
                continue;
            }


            GameObject child_parent_parent = new GameObject("ChildParent");

            // Parent id 0 keeps the plain name; a parent id of 7 gives "ChildParent7".
            if (item.mobility_childPartsList_parentParts_Id == 0)
            {
                child_parent_parent.name = "ChildParent";
            }
            else
            {
                child_parent_parent.name = "ChildParent" + item.mobility_childPartsList_parentParts_Id.ToString();
            }
            //Center
            var CenterOfJoint = new GameObject("ChildCenter");
            CenterOfJoint.transform.parent = child_parent_parent.transform;




            // Index into the children of the "Joint" object beside the matched parent.
            int jointNumber = item.mobility_childPartsList_parentPartsJoint_No;

            float rotx = item.mobility_childPartsList_childObj_rotation_X;
            float roty = item.mobility_childPartsList_childObj_rotation_Y;
            float rotz = item.mobility_childPartsList_childObj_rotation_Z;

            // Survives only when no transform matches the parent name; a match replaces it with
            // the childLeap rotation.
            CenterOfJoint.transform.localRotation = Quaternion.Euler(rotx, roty, rotz);



            var _childParts = Instantiate(Resources.Load("Parts/" + item.mobility_childPartsList_childParts_Name)) as GameObject;

            float sX = item.mobility_childPartsList_childParts_scale_X;
            float sY = item.mobility_childPartsList_childParts_scale_Y;
            float sZ = item.mobility_childPartsList_childParts_scale_Z;
            _childParts.transform.localScale = new Vector3(sX, sY, sZ);




            _childParts.transform.parent = CenterOfJoint.transform;
            // The part's second child carries the "Child" + id name that parent-name matching
            // searches for in later rows.
            _childParts.transform.GetChild(1).name = "Child" + item.mobility_childPartsList_childParts_Id;

            // Collected afresh for each row, so parts attached by earlier rows can be parents; a
            // parent row must come before its children. Only active transforms are returned.
            var rootPartsChild = _rootParts.GetComponentsInChildren<Transform>();

            foreach (var child in rootPartsChild)
            {
                // When several transforms share the name, the holder is moved at each match and
                // the last one wins. With no match, the holder stays at the scene root, outside
                // _rootParts.
                if(child.name == item.mobility_childPartsList_parentParts_Name){
                    child_parent_parent.transform.parent = child.gameObject.transform;

                    // Takes the world position of the joint numbered jointNumber, found under
                    // "Joint" on the matched object's parent; a missing "Joint" or too high a
                    // number throws.
                    child_parent_parent.transform.position = child.gameObject.transform.parent.transform.FindChild("Joint").GetChild(jointNumber).transform.position;
                   
                    childDrillerPositionX = item.mobility_childPartsList_childRoll_rotation_X;

                    childDrillerPositionY = item.mobility_childPartsList_childRoll_rotation_Y;

                    childDrillerPositionZ = item.mobility_childPartsList_childRoll_rotation_Z;

                    _childParts.transform.localPosition = new Vector3(childDrillerPositionX, childDrillerPositionY, childDrillerPositionZ);

                    // The joint's rotation relative to its own parent becomes the holder's
                    // rotation relative to the matched object.
                    child_parent_parent.transform.localRotation = Quaternion.Euler(child.gameObject.transform.parent.transform.FindChild("Joint").GetChild(jointNumber).transform.localEulerAngles.x, child.gameObject.transform.parent.transform.FindChild("Joint").GetChild(jointNumber).transform.localEulerAngles.y, child.gameObject.transform.parent.transform.FindChild("Joint").GetChild(jointNumber).transform.localEulerAngles.z);

                    CenterOfJoint.transform.localRotation = Quaternion.Euler(item.mobility_childPartsList_childLeap_rotation_X, item.mobility_childPartsList_childLeap_rotation_Y, item.mobility_childPartsList_childLeap_rotation_Z);

					// Set after the holder is placed and rotated, so the part's position and
					// rotation are relative to the rotated center.
					_childParts.transform.localPosition = new Vector3(item.mobility_childPartsList_childParts_position_X, item.mobility_childPartsList_childParts_position_Y, item.mobility_childPartsList_childParts_position_Z);
					
                    _childParts.transform.localRotation = Quaternion.Euler(item.mobility_childPartsList_childParts_rotation_X, item.mobility_childPartsList_childParts_rotation_Y, item.mobility_childPartsList_childParts_rotation_Z);
                }
            }
        }

        // SetParent keeps the world pose here, but the next two lines replace scale and position.
        // Holders left at the scene root do not move with it.
        _rootParts.transform.SetParent(gameObject.transform);

        // Uniform 50×: a part at local x 0.1 under the root ends up 5 units from this object,
        // before any scale on this object.
        _rootParts.transform.localScale = Vector3.one * 50f;
        _rootParts.transform.localPosition = Vector3.zero;

        // Passing true includes inactive objects, so every Joint in the tree is deactivated,
        // including the ones used above for placement.
        var markers = _rootParts.transform.GetComponentsInChildren<Joint>(true);
        for (int i = 0; i < markers.Length; i++)
        {
            markers[i].gameObject.SetActive(false);
        }
    }
}
