/*
 * Rebuilds a saved build from the server so it can be edited. The edit button runs
 * ClickEditMobilmoButton, then GetEditMobilmoDate, which requests the selected build by id; the
 * HTTP callback passes the response text to the reEditMobilmo coroutine, which ends by running
 * WaitEditMobilmo. The coroutine creates the root and core first, then handles each child record
 * in list order. A 'Parts' record creates a part with a Center, Leap and Roll chain of bodies and
 * joints. A 'Module' record gets module JSON (built in, cached in PlayerPrefs or fetched), has
 * ModuleManager build it, and attaches it the same way. Singleton managers carry the shared state:
 * ApiMobilityManager.newMobilityPartsList is cleared before the request and gets one entry per
 * record, and CreateManager finally receives the core, the root and a new grid.
 */
using UnityEngine;
using System.Collections;
using System;
using BestHTTP.JSON;
using System.Collections.Generic;
using BestHTTP;


/// <summary>
/// MonoBehaviour whose fields hold the root, core and latest module of the most recent rebuild;
/// each new rebuild overwrites them.
/// </summary>
public class EditMobilmo : MonoBehaviour
{
    //ここで編集モジュール取る
    GameObject editModuleObject;

    /// <summary>
    /// Root of the rebuilt build, created by reEditMobilmo. WaitEditMobilmo does nothing while it
    /// is null and otherwise moves it into the create area.
    /// </summary>
    GameObject mobilmo;

    /// <summary>
    /// Instance of the core part prefab; WaitEditMobilmo hands it to CreateManager as the core and
    /// sets it as the grid's model.
    /// </summary>
    GameObject m_CreObj;

    /// <summary>
    /// Number of module records loaded in the current rebuild; reset at the start of reEditMobilmo
    /// and raised once per finished module creation.
    /// </summary>
    int m_moduleCount;

    /// <summary>
    /// Coroutine that turns the JSON body from the mobility API into a GameObject tree. Each record
    /// can attach only to an object already placed under the root, so a parent's record must come
    /// before its children's records. Module records can suspend the coroutine while module JSON is
    /// fetched and built, so one rebuild may span many frames. An exception outside the try block
    /// below ends the coroutine where it stands.
    /// </summary>
    public IEnumerator reEditMobilmo(string json)
    {
        // The counter starts over so it covers only this rebuild.
        m_moduleCount = 0;
        //ここから再編集用の処理
        var wwwData = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;

        // The model holds the parsed fields used by the rest of this coroutine, including the
        // child record list walked below.
        var _getMobilityModel = new GetMobilityModel();

        // wwwData is null when the body is not a JSON object, because the 'as' cast above yields
        // null instead of throwing.
        _getMobilityModel.DeSerialize(wwwData);

        // Root named 'Mobilmo'. Both name searches below scan only this hierarchy, so an object
        // left outside it can never serve as an attachment point.
        mobilmo = new GameObject("Mobilmo");

        Rigidbody mobilmoRigid = mobilmo.AddComponent<Rigidbody>();
        // The root body is non-kinematic, so physics can move it, but gravity is off; the core
        // below is kinematic.
        mobilmoRigid.isKinematic = false;
        mobilmoRigid.useGravity = false;

        // The Mobilmo component carries the build's identity, copied just below; Module components
        // later point back to it through ParentMobilmo.
        Mobilmo m_mobilimo = mobilmo.AddComponent<Mobilmo>();

        // Ties the root to the core, but its connectedBody is set only in the branch further down
        // that adds a rigidbody to the core.
        FixedJoint mobilFixed = mobilmo.AddComponent<FixedJoint>();

        // Identity and author fields are copied as-is from the parsed model.
        m_mobilimo.mobilmoId = _getMobilityModel.mobility_Mobility_Id;
        m_mobilimo.mobilityName = _getMobilityModel.mobility_name;
        m_mobilimo.m_userName = _getMobilityModel.mobility_createdUser_Name;
        m_mobilimo.m_userRank = _getMobilityModel.mobility_createdUser_Rank;
        m_mobilimo.createdUserId = _getMobilityModel.mobility_createdUser_Id;
        //モビのコアパーツ作る
        //子オブジェクトのリストに代入

        //とりあえず最初にコアパーツ作る
        GameObject coreChildObj = new GameObject("ChildObj0");
        // ChildObj0 is the root's first child. The module branch compares parent names with
        // mobilmo.transform.GetChild(0).name to detect attachment to the core, so this holder must
        // be the first child the root receives.
        coreChildObj.transform.parent = mobilmo.transform;

        // The core prefab is loaded from Resources/Parts by its saved name. An unknown name makes
        // Resources.Load return null, and instantiating null throws, which ends the coroutine.
        m_CreObj = Instantiate(Resources.Load("Parts/" + _getMobilityModel.mobility_coreParts_Name)) as GameObject;

        // In this code, only the core gets MobPhysics added at runtime; child parts do not.
        var MobPhysics = m_CreObj.AddComponent<MobPhysics>();

        // The name 'PartsNone' still loads a prefab of that name and sets it up like any core; the
        // flag on Mobilmo is the only extra effect here.
        if (_getMobilityModel.mobility_coreParts_Name == "PartsNone")
        {
            m_mobilimo.m_bCoreNone = true;
        }

        // The core colour id is stored on ApiMobilityManager as well as applied to the core's
        // material below.
        SingletonMonoBehaviour<ApiMobilityManager>.Instance.corePartsColorId = _getMobilityModel.mobility_coreParts_Color;

        //尻尾再現用.
        SingletonMonoBehaviour<CreateManager>.Instance.corePartsName = new string[1];
        // CreateManager receives a new one-element array that holds the core name and replaces any
        // array left by an earlier build.
        SingletonMonoBehaviour<CreateManager>.Instance.corePartsName[0] = _getMobilityModel.mobility_coreParts_Name;

        // Reading .material gives this renderer its own material instance, so the colour changes
        // below affect only the core.
        Material coreMat = m_CreObj.GetComponent<MeshRenderer>().material;
        // The Standard shader shows _EmissionColor only while the emission keyword is on. The base
        // colour is always a fixed gray, so the saved colour shows only through emission.
        coreMat.EnableKeyword("_EMISSION");
        coreMat.SetColor("_Color", Color.gray);
        // The colour id indexes ColorManager.ColorRGBA directly and must be inside its bounds; for
        // example, id 3 picks the fourth entry.
        coreMat.SetColor("_EmissionColor", SingletonMonoBehaviour<ColorManager>.Instance.ColorRGBA[_getMobilityModel.mobility_coreParts_Color]);
        // Every material this coroutine recolours gets the same metallic 0.7 and smoothness 0.4.
        coreMat.SetFloat("_Metallic", 0.7f);
        coreMat.SetFloat("_Glossiness", 0.4f);

        // Parenting to ChildObj0 before scaling makes the saved scale local to that holder.
        m_CreObj.transform.parent = coreChildObj.transform;
        m_CreObj.transform.localScale = new Vector3(_getMobilityModel.mobility_corePartsScale_X, _getMobilityModel.mobility_corePartsScale_Y, _getMobilityModel.mobility_corePartsScale_Z);

        // 足の摩擦力
        var col = m_CreObj.GetComponent<Collider>();
        // The shared PhysicMaterial from CreateManager is also given to every child part's
        // collider below. The prefab must have a collider, or the assignment throws on null.
        col.material = SingletonMonoBehaviour<CreateManager>.Instance.MobilityPhysicMaterial;

        // 探索対象.
        var parts = m_CreObj.GetComponent<Parts>();
        // The core is flagged as connected from the start; child parts are flagged only through
        // their joints further down.
        parts.m_bIsConnect = true;

        // A rigidbody is added and joined to the root only when the prefab has none. A prefab that
        // brings its own rigidbody keeps its settings, and the root's FixedJoint keeps no
        // connected body here.
        if (m_CreObj.GetComponent<Rigidbody>() == null)
        {
            Rigidbody rigidbody = m_CreObj.AddComponent<Rigidbody>();
            // Kinematic, so forces do not move the core; only its transform, set from script or
            // through its parents, does.
            rigidbody.isKinematic = true;
            rigidbody.useGravity = false;
            // Continuous collision detection makes it less likely that fast bodies pass through
            // colliders; part bodies below use the same mode.
            rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
            // Linking the dynamic root to the kinematic core makes the root body follow the core.
            mobilFixed.connectedBody = rigidbody;
        }

        //  コアパーツから再生成.

        //WWWは一人で生成するから、そこから実行。
        foreach (GetMobilityChildPartsListModel _segetParts in _getMobilityModel._mobility_childParts_list)
        {
            // Plain part record: it builds a holder named 'ChildObj' plus the part id, the part
            // prefab, and a Center, Leap, Roll chain joined to the part. Type strings are compared
            // exactly, so a record whose type is neither 'Parts' nor 'Module' is skipped without
            // effect.
            if (_segetParts.mobility_childPartsList_Parts_Type == "Parts")
            {
                GameObject ChildObj = new GameObject("ChildObj");
                // The holder name ends with the part id; for example, id '7' gives 'ChildObj7'.
                ChildObj.name = ChildObj.name + _segetParts.mobility_childPartsList_childParts_Id;
                // The prefab comes from Resources/Parts by the record's part name, the same way as
                // the core.
                GameObject _createObj = Instantiate(Resources.Load("Parts/" + _segetParts.mobility_childPartsList_childParts_Name)) as GameObject;
                // Parenting the part under its holder makes the scale, position and rotation set
                // later local to the holder.
                _createObj.transform.parent = ChildObj.transform;
                // Each part is stamped with the build's id and name, plus its own colour id.
                _createObj.GetComponent<Parts>().mobilityId = _getMobilityModel.mobility_Mobility_Id;
                _createObj.GetComponent<Parts>().mobilityName = _getMobilityModel.mobility_name;
                _createObj.GetComponent<Parts>().ColorId = _segetParts.mobility_childPartsList_childParts_Color;
                // Despite the local names, these are the record's scale values; they become the
                // part's local scale.
                var _localPosX = _segetParts.mobility_childPartsList_childParts_scale_X;
                var _localPosY = _segetParts.mobility_childPartsList_childParts_scale_Y;
                var _localPosZ = _segetParts.mobility_childPartsList_childParts_scale_Z;
                _createObj.transform.localScale = new Vector3(_localPosX, _localPosY, _localPosZ);

                // The prefab's second child is renamed 'Child' plus the part id, for example
                // 'Child7'. Later records find their attachment point by this name, and the pass
                // after all records resets it to 'Child'. The prefab must have at least two
                // children, or GetChild throws.
                _createObj.transform.GetChild(1).name = "Child" + _segetParts.mobility_childPartsList_childParts_Id;
                //ドッキング部分のローカル座標をモジュールごとに変えたい
                _createObj.GetComponent<Parts>().PartsName = _segetParts.mobility_childPartsList_childParts_Name + _segetParts.mobility_childPartsList_parentParts_Id;
                // parentNo is the numeric part id, and int.Parse throws if the id is not a plain
                // integer. The module branch matches 'ChildObj0' plus this number against parent
                // names.
                _createObj.GetComponent<Parts>().parentNo = int.Parse(_segetParts.mobility_childPartsList_childParts_Id);
                // m_sPartsNo is overwritten with every parsed id, here and in the module branch,
                // so after the loop it holds the last id processed, not necessarily the largest.
                SingletonMonoBehaviour<CreateManager>.Instance.m_sPartsNo = int.Parse(_segetParts.mobility_childPartsList_childParts_Id);
                Material _Mat = _createObj.GetComponent<MeshRenderer>().material;
                _Mat.EnableKeyword("_EMISSION");
                _Mat.SetColor("_Color", Color.gray);
                // The part's colour comes from the same table lookup as the core's, using this
                // record's colour id.
                _Mat.SetColor("_EmissionColor", SingletonMonoBehaviour<ColorManager>.Instance.ColorRGBA[_segetParts.mobility_childPartsList_childParts_Color]);
                _Mat.SetFloat("_Metallic", 0.7f);
                _Mat.SetFloat("_Glossiness", 0.4f);
                // rollId takes the parent's part id, the same value that is added to the Roll
                // object's name below.
                _createObj.GetComponent<Parts>().rollId = _segetParts.mobility_childPartsList_parentParts_Id;

                var _col = _createObj.GetComponent<Collider>();
                _col.material = SingletonMonoBehaviour<CreateManager>.Instance.MobilityPhysicMaterial;

                // Center, Leap and Roll form a chain under the holder. Center is placed on the
                // connecting joint, Leap carries the saved leap rotation, Roll carries the saved
                // roll rotation, and Roll is fixed to the part body.
                GameObject Center = new GameObject("Center");
                Center.transform.parent = ChildObj.transform;
                GameObject Leap = new GameObject("Leap");
                Leap.transform.parent = Center.transform;
                GameObject Roll = new GameObject("Roll");
                Roll.transform.parent = Leap.transform;
                Roll.transform.localPosition = Vector3.zero;
                Roll.transform.localEulerAngles = Vector3.zero;
                // Roll is given the parent's part id as a suffix for this rebuild; the closing
                // pass renames every Leap's first child back to 'Roll'.
                Roll.name = "Roll" + _segetParts.mobility_childPartsList_parentParts_Id.ToString();

                //剛体つける
                Rigidbody _childrigd = Center.AddComponent<Rigidbody>();
                // All three chain bodies are kinematic, so neither forces nor their joints move
                // them; only transforms set from script do.
                _childrigd.isKinematic = true;
                _childrigd.useGravity = false;
                Rigidbody _leaprigd = Leap.AddComponent<Rigidbody>();
                _leaprigd.isKinematic = true;
                _leaprigd.useGravity = false;
                Rigidbody _rollrigd = Roll.AddComponent<Rigidbody>();
                _rollrigd.isKinematic = true;
                _rollrigd.useGravity = false;
                // The part's own body is the only non-kinematic body in the chain: gravity is off
                // and collision detection is continuous.
                Rigidbody _Objrigid = _createObj.gameObject.AddComponent<Rigidbody>();
                _Objrigid.useGravity = false;
                _Objrigid.collisionDetectionMode = CollisionDetectionMode.Continuous;


                //親ジョイント
                int parentJointNo = _segetParts.mobility_childPartsList_parentPartsJoint_No;

                //Jsonで使用するように
                // JointChildParts
                _createObj.transform.GetComponent<Parts>().m_SaveMobilityJsonData = new Parts.SaveMobilityJsonData(
                     _segetParts.mobility_childPartsList_Parts_Type, // Type
                     _segetParts.mobility_childPartsList_Module_Id, // Id
                     _segetParts.mobility_childPartsList_jointChildParts_Name, // Parent
                     _segetParts.mobility_childPartsList_childParts_Name, // Parts
                     _segetParts.mobility_childPartsList_childParts_Color, // Color
                     _segetParts.mobility_childPartsList_childPartsJoint_No, // JointNo
                     _segetParts.mobility_childPartsList_childParts_Id, // PartsId
                     _segetParts.mobility_childPartsList_parentParts_Name, // ConnectPartsName
                     _segetParts.mobility_childPartsList_parentPartsJoint_No, // ConnectJointNo
                     _segetParts.mobility_childPartsList_parentParts_Id, // ConnectPartsId
                     _segetParts.mobility_childPartsList_childRoll_rotation_X, // RollRotationX
                     _segetParts.mobility_childPartsList_childRoll_rotation_Y, // RollRotationY
                     _segetParts.mobility_childPartsList_childRoll_rotation_Z, // RollRotationZ
                     _segetParts.mobility_childPartsList_childParts_position_X, // PartsPositionX
                     _segetParts.mobility_childPartsList_childParts_position_Y, // PartsPositionY
                     _segetParts.mobility_childPartsList_childParts_position_Z, // PartsPositionZ
                     _segetParts.mobility_childPartsList_childParts_rotation_X, // PartsRotationX
                     _segetParts.mobility_childPartsList_childParts_rotation_Y, // PartsRotationY
                     _segetParts.mobility_childPartsList_childParts_rotation_Z, // PartsRotationZ
                     _segetParts.mobility_childPartsList_childParts_scale_X, // PartsScaleX
                     _segetParts.mobility_childPartsList_childParts_scale_Y, // PartsScaleY
                     _segetParts.mobility_childPartsList_childParts_scale_Z, // PartsScaleZ
                     _segetParts.mobility_childPartsList_childLeap_rotation_X, // LeapRotationX
                     _segetParts.mobility_childPartsList_childLeap_rotation_Y, // LeapRotationY
                     _segetParts.mobility_childPartsList_childLeap_rotation_Z, // LeapRotationZ
                     _segetParts.mobility_childPartsList_moduleCenter_position_X, // ModuleCenterPositionX
                     _segetParts.mobility_childPartsList_moduleCenter_position_Y, // ModuleCenterPositionY
                     _segetParts.mobility_childPartsList_moduleCenter_position_Z, // ModuleCenterPositionZ
                     _segetParts.mobility_childPartsList_moduleLeap_rotation_X, // ModuleLeapRotationX
                     _segetParts.mobility_childPartsList_moduleLeap_rotation_Y, // ModuleLeapRotationY
                     _segetParts.mobility_childPartsList_moduleLeap_rotation_Z, // ModuleLeapRotationZ
                     _segetParts.mobility_childPartsList_moduleRoll_rotation_X, // ModuleRollRotationX
                     _segetParts.mobility_childPartsList_moduleRoll_rotation_Y, // ModuleRollRotationY
                     _segetParts.mobility_childPartsList_moduleRoll_rotation_Z, // ModuleRollRotationZ
                     _segetParts.mobility_childPartsList_module_scale_X, // ModuleScaleX
                     _segetParts.mobility_childPartsList_module_scale_Y, // ModuleScaleY
                     _segetParts.mobility_childPartsList_module_scale_Z, // ModuleScaleZ
                     _segetParts.mobility_childPartsList_parentModule_Id
                );
                //Keyにpartsをいれる
                SingletonMonoBehaviour<ApiMobilityManager>.Instance.newMobilityPartsList.Add(
                    _segetParts.mobility_childPartsList_childParts_Name + _segetParts.mobility_childPartsList_parentParts_Id,
                    new ApiMobilityManager.GetChildPartsList
                    (
                        _segetParts.mobility_childPartsList_Parts_Type, // Type
                        _segetParts.mobility_childPartsList_Module_Id, // Id
                        _segetParts.mobility_childPartsList_jointChildParts_Name, // Parent
                        _segetParts.mobility_childPartsList_childParts_Name, // Parts
                        _segetParts.mobility_childPartsList_childParts_Color, // Color
                        _segetParts.mobility_childPartsList_childPartsJoint_No, // JointNo
                        _segetParts.mobility_childPartsList_childParts_Id, // PartsId
                        _segetParts.mobility_childPartsList_parentParts_Name, // ConnectPartsName
                        _segetParts.mobility_childPartsList_parentPartsJoint_No, // ConnectJointNo
                        _segetParts.mobility_childPartsList_parentParts_Id, // ConnectPartsId
                        _segetParts.mobility_childPartsList_childRoll_rotation_X, // RollRotationX
                        _segetParts.mobility_childPartsList_childRoll_rotation_Y, // RollRotationY
                        _segetParts.mobility_childPartsList_childRoll_rotation_Z, // RollRotationZ
                        _segetParts.mobility_childPartsList_childParts_position_X, // PartsPositionX
                        _segetParts.mobility_childPartsList_childParts_position_Y, // PartsPositionY
                        _segetParts.mobility_childPartsList_childParts_position_Z, // PartsPositionZ
                        _segetParts.mobility_childPartsList_childParts_rotation_X, // PartsRotationX
                        _segetParts.mobility_childPartsList_childParts_rotation_Y, // PartsRotationY
                        _segetParts.mobility_childPartsList_childParts_rotation_Z, // PartsRotationZ
                        _segetParts.mobility_childPartsList_childParts_scale_X, // PartsScaleX
                        _segetParts.mobility_childPartsList_childParts_scale_Y, // PartsScaleY
                        _segetParts.mobility_childPartsList_childParts_scale_Z, // PartsScaleZ
                        _segetParts.mobility_childPartsList_childLeap_rotation_X, // LeapRotationX
                        _segetParts.mobility_childPartsList_childLeap_rotation_Y, // LeapRotationY
                        _segetParts.mobility_childPartsList_childLeap_rotation_Z, // LeapRotationZ
                        _segetParts.mobility_childPartsList_moduleCenter_position_X, // ModuleCenterPositionX
                        _segetParts.mobility_childPartsList_moduleCenter_position_Y, // ModuleCenterPositionY
                        _segetParts.mobility_childPartsList_moduleCenter_position_Z, // ModuleCenterPositionZ
                        _segetParts.mobility_childPartsList_moduleLeap_rotation_X, // ModuleLeapRotationX
                        _segetParts.mobility_childPartsList_moduleLeap_rotation_Y, // ModuleLeapRotationY
                        _segetParts.mobility_childPartsList_moduleLeap_rotation_Z, // ModuleLeapRotationZ
                        _segetParts.mobility_childPartsList_moduleRoll_rotation_X, // ModuleRollRotationX
                        _segetParts.mobility_childPartsList_moduleRoll_rotation_Y, // ModuleRollRotationY
                        _segetParts.mobility_childPartsList_moduleRoll_rotation_Z, // ModuleRollRotationZ
                        _segetParts.mobility_childPartsList_module_scale_X, // ModuleScaleX
                        _segetParts.mobility_childPartsList_module_scale_Y, // ModuleScaleY
                        _segetParts.mobility_childPartsList_module_scale_Z, // ModuleScaleZ
                        _segetParts.mobility_childPartsList_parentModule_Id
                    )
                );

                // 子パーツとつなげるパーツの取得
                Transform[] nextParts = mobilmo.GetComponentsInChildren<Transform>();

                // Checks every transform in the snapshot taken above, from before this record
                // attaches, for the parent name given in the record. The loop does not stop at the
                // first match, so if several transforms share the name, each re-parents the holder
                // and the last one wins. With no match, the holder stays at the scene root.
                foreach (Transform NextPartsObj in nextParts)
                {
                    // The matched object's parent must have a child named 'Joint', as part prefabs
                    // do (see the childJoint lookup below). A second child renamed 'Child' plus an
                    // id by an earlier record meets this, because its parent is that part's
                    // prefab.
                    if (NextPartsObj.name == _segetParts.mobility_childPartsList_parentParts_Name)
                    {
                        //子を親のジョイントにペアレント
                        ChildObj.transform.parent = NextPartsObj.gameObject.transform;
                        ChildObj.transform.position = NextPartsObj.gameObject.transform.parent.FindChild("Joint").GetChild(parentJointNo).transform.position;
                        // Zeroing the local transform puts the holder exactly on the matched
                        // object, so the saved values below act relative to it.
                        ChildObj.transform.localPosition = Vector3.zero;
                        ChildObj.transform.localEulerAngles = Vector3.zero;
                        // The part's saved position and rotation are local to the holder. They
                        // land correctly only because the holder was re-parented and zeroed first.
                        _createObj.transform.localPosition = new Vector3(_segetParts.mobility_childPartsList_childParts_position_X, _segetParts.mobility_childPartsList_childParts_position_Y, _segetParts.mobility_childPartsList_childParts_position_Z);
                        _createObj.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_childParts_rotation_X, _segetParts.mobility_childPartsList_childParts_rotation_Y, _segetParts.mobility_childPartsList_childParts_rotation_Z);

                        // Joint points are the children of a 'Joint' object, picked by index:
                        // childPartsJoint_No on this part and parentPartsJoint_No on the parent.
                        // An index past the last joint point throws, and this code runs outside
                        // the try block.
                        Transform childJoint = _createObj.transform.FindChild("Joint").GetChild(_segetParts.mobility_childPartsList_childPartsJoint_No).transform;
                        Transform parentJoint = NextPartsObj.gameObject.transform.parent.FindChild("Joint").GetChild(_segetParts.mobility_childPartsList_parentPartsJoint_No).transform;
                        // Center sits on this part's connecting joint point, and its up axis is
                        // aligned with the up axis of the parent's joint point.
                        Center.transform.position = childJoint.position;
                        Center.transform.up = parentJoint.up;

                        // Leap starts at the same point; its saved rotation is local to Center.
                        Leap.transform.position = childJoint.position;
                        Leap.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_childLeap_rotation_X
                                                                        , _segetParts.mobility_childPartsList_childLeap_rotation_Y
                                                                        , _segetParts.mobility_childPartsList_childLeap_rotation_Z);
                        // Roll's rotation is local to Leap, which is local to Center, so the three
                        // saved rotations compose in that order.
                        Roll.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_childRoll_rotation_X
                        , _segetParts.mobility_childPartsList_childRoll_rotation_Y
                        , _segetParts.mobility_childPartsList_childRoll_rotation_Z);
                    }
                }

                //生成したパーツのジョイントをつなぐための位置もあわせる
                ConfigurableJoint centerFixed = Center.AddComponent<ConfigurableJoint>();
                // Center is locked in translation to Leap. No angular motion is set, so rotation
                // keeps the ConfigurableJoint default of Free.
                centerFixed.connectedBody = _leaprigd;
                centerFixed.xMotion = ConfigurableJointMotion.Locked;
                centerFixed.yMotion = ConfigurableJointMotion.Locked;
                centerFixed.zMotion = ConfigurableJointMotion.Locked;

                ConfigurableJoint leapFixed = Leap.AddComponent<ConfigurableJoint>();
                leapFixed.connectedBody = _rollrigd;

                // The Leap-to-Roll joint limits linear motion on all three axes and swing on X and
                // Z; angular Y keeps the default free motion.
                leapFixed.xMotion = ConfigurableJointMotion.Limited;
                leapFixed.yMotion = ConfigurableJointMotion.Limited;

                leapFixed.zMotion = ConfigurableJointMotion.Limited;
                leapFixed.angularXMotion = ConfigurableJointMotion.Limited;
                leapFixed.angularZMotion = ConfigurableJointMotion.Limited;

                // Roll is the only link fixed to the part's dynamic body; Center and Leap reach
                // the part only through Roll.
                FixedJoint rollFixed = Roll.AddComponent<FixedJoint>();
                rollFixed.connectedBody = _Objrigid;
                // A force or torque above 40000 breaks this joint; Unity then removes the joint
                // component and the part body is no longer held.
                rollFixed.breakForce = 40000f;
                rollFixed.breakTorque = 40000f;

                // Second alignment pass that uses the Parts joint lists. If any step throws, the
                // catch runs and the loop moves on to the next record. One such case: no parent
                // was found above, so the holder's parent is null and the first dereference below
                // fails.
                try
                {
                    // The holder's grandparent is the matched object's parent. Only when that
                    // object carries Parts is parentJoint set from its joint list.
                    if (ChildObj.transform.parent.parent.GetComponent<Parts>() != null)
                    {
                        // The index is parentPartsJoint_No, the same one used for the 'Joint'
                        // child lookup earlier.
                        _createObj.GetComponent<Parts>().parentJoint = ChildObj.transform.parent.parent.GetComponent<Parts>().m_PartsJointList[_segetParts.mobility_childPartsList_parentPartsJoint_No].transform;
                    }
                    // Center is moved again, this time using m_PartsJointList on this part.
                    // parentJoint must already be set, here or by the prefab, or the next line
                    // throws.
                    Center.transform.position = _createObj.GetComponent<Parts>().m_PartsJointList[_segetParts.mobility_childPartsList_childPartsJoint_No].transform.position;
                    Center.transform.up = _createObj.GetComponent<Parts>().parentJoint.up;
                    // The parent's joint and this part's joint are both flagged as connected.
                    _createObj.GetComponent<Parts>().parentJoint.GetComponent<Joint>().m_bIsConnect = true;
                    _createObj.GetComponent<Parts>().m_PartsJointList[_segetParts.mobility_childPartsList_childPartsJoint_No].transform.GetComponent<Joint>().m_bIsConnect = true;
                    // Leap follows Center onto the same joint position.
                    Leap.transform.position = _createObj.GetComponent<Parts>().m_PartsJointList[_segetParts.mobility_childPartsList_childPartsJoint_No].transform.position;
                }
                catch
                {
                    // Any failure in the block above makes MobilmoManager delete all parts
                    // wreckage. This code does not remove the objects already created for this
                    // record.
                    SingletonMonoBehaviour<MobilmoManager>.Instance.DeleteAllPartsWreckage();
                }

            }

            // Module record: builds a ModuleCenter, ModuleLeap, ModuleRoll chain, gets module
            // JSON, has ModuleManager build the module, and attaches the chain to an existing
            // object. Unlike the part branch, this branch can yield.
            if (_segetParts.mobility_childPartsList_Parts_Type == "Module")
            {
                // All three holders are tagged 'Module'. The tag must exist in the project's tag
                // list, or assigning it throws.
                GameObject ModuleCenter = new GameObject("ModuleCenter");
                ModuleCenter.tag = "Module";
                GameObject ModuleLeap = new GameObject("ModuleLeap");
                ModuleLeap.tag = "Module";
                ModuleLeap.transform.parent = ModuleCenter.transform;
                // With zeroed local transforms, ModuleLeap and ModuleRoll coincide with
                // ModuleCenter until the saved rotations are applied.
                ModuleLeap.transform.localPosition = Vector3.zero;
                ModuleLeap.transform.localEulerAngles = Vector3.zero;

                GameObject ModuleRoll = new GameObject("ModuleRoll");
                ModuleRoll.tag = "Module";
                ModuleRoll.transform.parent = ModuleLeap.transform;
                ModuleRoll.transform.localPosition = Vector3.zero;
                ModuleRoll.transform.localEulerAngles = Vector3.zero;

                // Module JSON and the built module object both come from this ModuleManager
                // instance.
                ModuleManager moduleMgr = SingletonMonoBehaviour<ModuleManager>.Instance;
                // Kept for the connecting-joint lookups after the module is built.
                int parentPartsJointNo = _segetParts.mobility_childPartsList_parentPartsJoint_No;
                // Stays empty for module id 0 and for negative ids outside -1 to -8, and is then
                // passed to waitCreateModuleObject unchanged.
                string moduleJson = string.Empty;

                // Negative ids select built-in module JSON: -1 maps to index 0, -2 to index 1, and
                // so on to -8 at index 7. An id whose index lies past the end of
                // defualtModuleJsons throws.
                if (_segetParts.mobility_childPartsList_Module_Id < 0)
                {
                    if (_segetParts.mobility_childPartsList_Module_Id == -1)
                    {
                        // レプモジュールがない場合のためにデフォルトで読み込む
                        moduleJson = moduleMgr.defualtModuleJsons[0];
                    }
                    if (_segetParts.mobility_childPartsList_Module_Id == -2)
                    {
                        moduleJson = moduleMgr.defualtModuleJsons[1];
                    }
                    if (_segetParts.mobility_childPartsList_Module_Id == -3)
                    {
                        moduleJson = moduleMgr.defualtModuleJsons[2];
                    }
                    if (_segetParts.mobility_childPartsList_Module_Id == -4)
                    {
                        moduleJson = moduleMgr.defualtModuleJsons[3];
                    }
                    if (_segetParts.mobility_childPartsList_Module_Id == -5)
                    {
                        moduleJson = moduleMgr.defualtModuleJsons[4];
                    }
                    if (_segetParts.mobility_childPartsList_Module_Id == -6)
                    {
                        moduleJson = moduleMgr.defualtModuleJsons[5];
                    }
                    if (_segetParts.mobility_childPartsList_Module_Id == -7)
                    {
                        moduleJson = moduleMgr.defualtModuleJsons[6];
                    }
                    if (_segetParts.mobility_childPartsList_Module_Id == -8)
                    {
                        moduleJson = moduleMgr.defualtModuleJsons[7];
                    }
                }
                else if (_segetParts.mobility_childPartsList_Module_Id > 0)
                {
                    // The shared reply field is cleared first, so the wait below cannot pick up an
                    // earlier reply.
                    SingletonMonoBehaviour<ApiModuleManager>.Instance.getModuleJson = string.Empty;
                    // PlayerPrefs acts as a cache keyed by the module id as text; for example, id
                    // 12 reads key '12'. A hit needs no request.
                    if (PlayerPrefs.HasKey(_segetParts.mobility_childPartsList_Module_Id.ToString()))
                    {
                        moduleJson = PlayerPrefs.GetString(_segetParts.mobility_childPartsList_Module_Id.ToString());
                    }
                    else
                    {
                        // Starts the server request. The wait below reads its reply from
                        // ApiModuleManager.getModuleJson.
                        SingletonMonoBehaviour<ApiModuleManager>.Instance.GetRecreateModuleResponse(_segetParts.mobility_childPartsList_Module_Id.ToString());
                        //通信が終わるまで待機
                        yield return new WaitUntil(() => SingletonMonoBehaviour<ApiModuleManager>.Instance.getModuleJson != string.Empty);
                        // The coroutine stays suspended until that field is no longer empty. No
                        // timeout is applied here, so an empty reply keeps it waiting.
                        moduleJson = SingletonMonoBehaviour<ApiModuleManager>.Instance.getModuleJson;
                    }
                }

                // Waits until ModuleManager has built the module from the JSON; the result is read
                // from _moduleObject right after.
                yield return StartCoroutine(moduleMgr.waitCreateModuleObject(moduleJson, false, true));

                // Counted only after the module object exists.
                m_moduleCount++;


                // Whatever ModuleManager built last is taken, so this must run right after the
                // wait above, before another creation replaces it.
                editModuleObject = moduleMgr._moduleObject;
                // The local position is zeroed before re-parenting, and re-parenting keeps the
                // world position. The module therefore holds an offset under ModuleRoll until the
                // saved position is applied at an attachment point.
                editModuleObject.transform.localPosition = new Vector3(0, 0, 0);
                editModuleObject.SetActive(true);

                // From here the module object moves with ModuleRoll, which moves with ModuleLeap
                // and ModuleCenter.
                editModuleObject.transform.parent = ModuleRoll.transform;
                // The module id is kept as text. The animation id adds the child part name; for
                // example, id 12 and name '3' give '123'.
                editModuleObject.GetComponent<Module>().m_moduleId = _segetParts.mobility_childPartsList_Module_Id.ToString();
                editModuleObject.GetComponent<Module>().m_moduleAnimId = _segetParts.mobility_childPartsList_Module_Id.ToString() + _segetParts.mobility_childPartsList_childParts_Name;
                editModuleObject.GetComponent<Module>().m_ModuleObj = editModuleObject;
                // m_parentModuleNo and childPartsName are stored on the Module. The seven-level
                // check further down compares another module's childPartsName with this record's
                // parentModule_Id.
                editModuleObject.GetComponent<Module>().m_parentModuleNo = _segetParts.mobility_childPartsList_parentModule_Id;
                editModuleObject.GetComponent<Module>().childPartsName = _segetParts.mobility_childPartsList_childParts_Name;
                editModuleObject.GetComponent<Module>().moduleColorId = _segetParts.mobility_childPartsList_childParts_Color;
                // Links the module back to the root's Mobilmo created at the start.
                editModuleObject.GetComponent<Module>().ParentMobilmo = mobilmo.GetComponent<Mobilmo>();
                // In module records the child part name holds a number, which is parsed into
                // m_ModuleNo; a name that is not a number throws here.
                editModuleObject.GetComponent<Module>().m_ModuleNo = int.Parse(_segetParts.mobility_childPartsList_childParts_Name);
                // The module's scale comes from the module_scale values; its position and rotation
                // are set only once an attachment point is found.
                editModuleObject.transform.localScale = new Vector3(_segetParts.mobility_childPartsList_module_scale_X, _segetParts.mobility_childPartsList_module_scale_Y, _segetParts.mobility_childPartsList_module_scale_Z);
                // Passing true includes inactive objects, so joint objects left inactive by the
                // module build are also found and switched on.
                Joint[] jointParents = editModuleObject.transform.GetComponentsInChildren<Joint>(true);
                foreach (Joint jointParent in jointParents)
                {
                    jointParent.gameObject.SetActive(true);
                }

                // Colour id 0 keeps the module's own materials; any other id recolours every part
                // in it with the record's single colour.
                if (editModuleObject.GetComponent<Module>().moduleColorId != 0)
                {

                    foreach (Parts ModulePartsRenderer in editModuleObject.GetComponentsInChildren<Parts>())
                    {
                        // Each .material access gives that renderer its own instance, as with the
                        // core.
                        Material _Mat = ModulePartsRenderer.GetComponent<MeshRenderer>().material;
                        _Mat.EnableKeyword("_EMISSION");
                        _Mat.SetColor("_Color", Color.gray);
                        _Mat.SetColor("_EmissionColor", SingletonMonoBehaviour<ColorManager>.Instance.ColorRGBA[_segetParts.mobility_childPartsList_childParts_Color]);
                        _Mat.SetFloat("_Metallic", 0.7f);
                        _Mat.SetFloat("_Glossiness", 0.4f);
                    }

                }

                //ModuleCenter配下にあるModuleの子ParetsNoをJsonのIdに一列に連ねてあるやつに変更する

                string[] partsIdIndex = _segetParts.mobility_childPartsList_childParts_Id.ToString().Split(',');
                List<string> partsIdList = new List<string>();
                // partsIdIndex is the record's part id string split on commas. The loop walks it
                // backwards from the second-to-last entry, so the last entry is dropped and the
                // rest come out reversed. Example: '5,6,7,' splits into '5', '6', '7' and an empty
                // entry, and the list becomes 7, 6, 5.
                for (int i = partsIdIndex.Length - 1; i >= 1; i--)
                {
                    partsIdList.Add(partsIdIndex[i - 1]);
                }

                // Collects the second child of every active part in the module, in hierarchy
                // order. ModuleCenter has no parent yet, so only this module is scanned.
                List<GameObject> modulePartsList = new List<GameObject>();
                foreach (Transform ModulePartsTransform in ModuleCenter.GetComponentsInChildren<Transform>())
                {

                    if (ModulePartsTransform.GetComponent<Parts>())
                    {
                        // Every part in the module must have a second child; it is the same child
                        // the part branch renames to 'Child' plus an id.
                        modulePartsList.Add(ModulePartsTransform.GetChild(1).gameObject);
                    }
                }
                // The i-th part found gets the i-th id from the reversed list; for example, with
                // 7, 6, 5 the first part becomes 'Child7' with parentNo 7. The list needs at least
                // as many ids as there are parts, or indexing throws.
                for (var i = 0; i < modulePartsList.Count; i++)
                {
                    modulePartsList[i].name = "Child" + partsIdList[i];
                    // Each id is parsed again as an integer, and an entry that is not a number
                    // throws. m_sPartsNo ends up holding the last id assigned.
                    modulePartsList[i].transform.parent.GetComponent<Parts>().parentNo = int.Parse(partsIdList[i]);
                    SingletonMonoBehaviour<CreateManager>.Instance.m_sPartsNo = modulePartsList[i].transform.parent.GetComponent<Parts>().parentNo;
                }

                // The entry key is 'Module' plus the module id plus the child part name; for
                // example, id 12 and name '3' give 'Module123'. Modules store 0 for roll rotation,
                // both here and in the saved JSON data below, which goes to the first Parts found
                // in the module.
                SingletonMonoBehaviour<ApiMobilityManager>.Instance.newMobilityPartsList.Add(
                    "Module" + _segetParts.mobility_childPartsList_Module_Id + _segetParts.mobility_childPartsList_childParts_Name,
                    new ApiMobilityManager.GetChildPartsList
                    (
                        _segetParts.mobility_childPartsList_Parts_Type, // Type
                        _segetParts.mobility_childPartsList_Module_Id, // Id
                        _segetParts.mobility_childPartsList_jointChildParts_Name, // Parent
                        _segetParts.mobility_childPartsList_childParts_Name, // Parts
                        _segetParts.mobility_childPartsList_childParts_Color, // Color
                        _segetParts.mobility_childPartsList_childPartsJoint_No, // JointNo
                        _segetParts.mobility_childPartsList_childParts_Id, // PartsId
                        _segetParts.mobility_childPartsList_parentParts_Name, // ConnectPartsName
                        _segetParts.mobility_childPartsList_parentPartsJoint_No, // ConnectJointNo
                        _segetParts.mobility_childPartsList_parentParts_Id, // ConnectPartsId
                        0, // RollRotationX
                        0, // RollRotationY
                        0, // RollRotationZ
                        _segetParts.mobility_childPartsList_childParts_position_X, // PartsPositionX
                        _segetParts.mobility_childPartsList_childParts_position_Y, // PartsPositionY
                        _segetParts.mobility_childPartsList_childParts_position_Z, // PartsPositionZ
                        _segetParts.mobility_childPartsList_childParts_rotation_X, // PartsRotationX
                        _segetParts.mobility_childPartsList_childParts_rotation_Y, // PartsRotationY
                        _segetParts.mobility_childPartsList_childParts_rotation_Z, // PartsRotationZ
                        _segetParts.mobility_childPartsList_childParts_scale_X, // PartsScaleX
                        _segetParts.mobility_childPartsList_childParts_scale_Y, // PartsScaleY
                        _segetParts.mobility_childPartsList_childParts_scale_Z, // PartsScaleZ
                        _segetParts.mobility_childPartsList_childLeap_rotation_X, // LeapRotationX
                        _segetParts.mobility_childPartsList_childLeap_rotation_Y, // LeapRotationY
                        _segetParts.mobility_childPartsList_childLeap_rotation_Z, // LeapRotationZ
                        _segetParts.mobility_childPartsList_moduleCenter_position_X, // ModuleCenterPositionX
                        _segetParts.mobility_childPartsList_moduleCenter_position_Y, // ModuleCenterPositionY
                        _segetParts.mobility_childPartsList_moduleCenter_position_Z, // ModuleCenterPositionZ
                        _segetParts.mobility_childPartsList_moduleLeap_rotation_X, // ModuleLeapRotationX
                        _segetParts.mobility_childPartsList_moduleLeap_rotation_Y, // ModuleLeapRotationY
                        _segetParts.mobility_childPartsList_moduleLeap_rotation_Z, // ModuleLeapRotationZ
                        _segetParts.mobility_childPartsList_moduleRoll_rotation_X, // ModuleRollRotationX
                        _segetParts.mobility_childPartsList_moduleRoll_rotation_Y, // ModuleRollRotationY
                        _segetParts.mobility_childPartsList_moduleRoll_rotation_Z, // ModuleRollRotationZ
                        _segetParts.mobility_childPartsList_module_scale_X, // ModuleScaleX
                        _segetParts.mobility_childPartsList_module_scale_Y, // ModuleScaleY
                        _segetParts.mobility_childPartsList_module_scale_Z, // ModuleScaleZ
                        _segetParts.mobility_childPartsList_parentModule_Id
                    )
                );

                //Jsonで使用するように
                editModuleObject.GetComponentInChildren<Parts>().m_SaveMobilityJsonData = new Parts.SaveMobilityJsonData(
                    _segetParts.mobility_childPartsList_Parts_Type, // Type
                    _segetParts.mobility_childPartsList_Module_Id, // Id
                    _segetParts.mobility_childPartsList_jointChildParts_Name, // Parent
                    _segetParts.mobility_childPartsList_childParts_Name, // Parts
                    _segetParts.mobility_childPartsList_childParts_Color, // Color
                    _segetParts.mobility_childPartsList_childPartsJoint_No, // JointNo
                    _segetParts.mobility_childPartsList_childParts_Id, // PartsId
                    _segetParts.mobility_childPartsList_parentParts_Name, // ConnectPartsName
                    _segetParts.mobility_childPartsList_parentPartsJoint_No, // ConnectJointNo
                    _segetParts.mobility_childPartsList_parentParts_Id, // ConnectPartsId
                    0, // RollRotationX
                    0, // RollRotationY
                    0, // RollRotationZ
                    _segetParts.mobility_childPartsList_childParts_position_X, // PartsPositionX
                    _segetParts.mobility_childPartsList_childParts_position_Y, // PartsPositionY
                    _segetParts.mobility_childPartsList_childParts_position_Z, // PartsPositionZ
                    _segetParts.mobility_childPartsList_childParts_rotation_X, // PartsRotationX
                    _segetParts.mobility_childPartsList_childParts_rotation_Y, // PartsRotationY
                    _segetParts.mobility_childPartsList_childParts_rotation_Z, // PartsRotationZ
                    _segetParts.mobility_childPartsList_childParts_scale_X, // PartsScaleX
                    _segetParts.mobility_childPartsList_childParts_scale_Y, // PartsScaleY
                    _segetParts.mobility_childPartsList_childParts_scale_Z, // PartsScaleZ
                    _segetParts.mobility_childPartsList_childLeap_rotation_X, // LeapRotationX
                    _segetParts.mobility_childPartsList_childLeap_rotation_Y, // LeapRotationY
                    _segetParts.mobility_childPartsList_childLeap_rotation_Z, // LeapRotationZ
                    _segetParts.mobility_childPartsList_moduleCenter_position_X, // ModuleCenterPositionX
                    _segetParts.mobility_childPartsList_moduleCenter_position_Y, // ModuleCenterPositionY
                    _segetParts.mobility_childPartsList_moduleCenter_position_Z, // ModuleCenterPositionZ
                    _segetParts.mobility_childPartsList_moduleLeap_rotation_X, // ModuleLeapRotationX
                    _segetParts.mobility_childPartsList_moduleLeap_rotation_Y, // ModuleLeapRotationY
                    _segetParts.mobility_childPartsList_moduleLeap_rotation_Z, // ModuleLeapRotationZ
                    _segetParts.mobility_childPartsList_moduleRoll_rotation_X, // ModuleRollRotationX
                    _segetParts.mobility_childPartsList_moduleRoll_rotation_Y, // ModuleRollRotationY
                    _segetParts.mobility_childPartsList_moduleRoll_rotation_Z, // ModuleRollRotationZ
                    _segetParts.mobility_childPartsList_module_scale_X, // ModuleScaleX
                    _segetParts.mobility_childPartsList_module_scale_Y, // ModuleScaleY
                    _segetParts.mobility_childPartsList_module_scale_Z, // ModuleScaleZ
                    _segetParts.mobility_childPartsList_parentModule_Id
                );

                // 子パーツとつなげるパーツの取得
                foreach (Transform PartsObj in mobilmo.GetComponentsInChildren<Transform>())
                {
                    // First way to attach: a part where 'ChildObj0' plus its parentNo equals the
                    // record's parent name; for example, parentNo 3 matches 'ChildObj03'. The
                    // snapshot holds only objects already under the root, so ModuleCenter itself
                    // is never matched.
                    if (PartsObj.GetComponent<Parts>() != null && "ChildObj0" + PartsObj.GetComponent<Parts>().parentNo == _segetParts.mobility_childPartsList_parentParts_Name)
                    {
                        Debug.Log(PartsObj.name);
                        // Applies when the matched part or one of its ancestors carries a Module.
                        // ModuleCenter then goes under that module's first child, and the matched
                        // part becomes the new module's ParentParts.
                        if (PartsObj.GetComponentInParent<Module>() != null)
                        {
                            // Later lookups through ModuleCenter.transform.parent.GetChild(0) read
                            // the first child of that object.
                            ModuleCenter.transform.parent = PartsObj.GetComponentInParent<Module>().transform.GetChild(0);
                            if (PartsObj.transform.GetComponent<Parts>() != null)
                            {
                                editModuleObject.GetComponent<Module>().ParentParts = PartsObj.transform.GetComponent<Parts>();
                            }

                            // Among the new module's parts, the one whose holder has the name in
                            // jointChildParts_Name is the connecting part. It gets the parent
                            // part's joint at parentPartsJointNo as actionPartsParentJoint, and
                            // the module's JointChildParts is set to the holder's first child.
                            // Both joints are then flagged as connected.
                            foreach (Parts parentpartsjoint in editModuleObject.GetComponentsInChildren<Parts>())
                            {
                                var childPartsObj = parentpartsjoint.transform.parent.gameObject;
                                if (childPartsObj.name == _segetParts.mobility_childPartsList_jointChildParts_Name)
                                {
                                    childPartsObj.GetComponentInChildren<Parts>().actionPartsParentJoint = ModuleCenter.transform.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[parentPartsJointNo].transform;
                                    editModuleObject.GetComponent<Module>().JointChildParts = (childPartsObj.GetChild(0)).transform;
                                    childPartsObj.GetComponentInChildren<Parts>().actionPartsParentJoint.GetComponent<Joint>().m_bIsConnect = true;
                                    childPartsObj.GetComponentInChildren<Parts>().m_PartsJointList[_segetParts.mobility_childPartsList_childPartsJoint_No].transform.GetComponent<Joint>().m_bIsConnect = true;
                                }
                            }
                        }
                        // The saved transforms are applied whether or not a containing module was
                        // found. If none was, ModuleCenter keeps whatever parent it has, and these
                        // values are local to that.
                        ModuleCenter.transform.localPosition = new Vector3(_segetParts.mobility_childPartsList_moduleCenter_position_X, _segetParts.mobility_childPartsList_moduleCenter_position_Y, _segetParts.mobility_childPartsList_moduleCenter_position_Z);
                        // ModuleCenter takes the record's childLeap rotation, while ModuleLeap and
                        // ModuleRoll take the module leap and roll rotations; the moduleCenter
                        // values give only the position.
                        ModuleCenter.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_childLeap_rotation_X, _segetParts.mobility_childPartsList_childLeap_rotation_Y, _segetParts.mobility_childPartsList_childLeap_rotation_Z);
                        ModuleLeap.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_moduleLeap_rotation_X, _segetParts.mobility_childPartsList_moduleLeap_rotation_Y, _segetParts.mobility_childPartsList_moduleLeap_rotation_Z);
                        ModuleRoll.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_moduleRoll_rotation_X, _segetParts.mobility_childPartsList_moduleRoll_rotation_Y, _segetParts.mobility_childPartsList_moduleRoll_rotation_Z);
                        // The module object's position and rotation come from the record's
                        // childParts values and are local to ModuleRoll.
                        editModuleObject.transform.localPosition = new Vector3(_segetParts.mobility_childPartsList_childParts_position_X, _segetParts.mobility_childPartsList_childParts_position_Y, _segetParts.mobility_childPartsList_childParts_position_Z);
                        editModuleObject.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_childParts_rotation_X, _segetParts.mobility_childPartsList_childParts_rotation_Y, _segetParts.mobility_childPartsList_childParts_rotation_Z);
                    }

                    //空にペアレント
                    if (PartsObj.name == _segetParts.mobility_childPartsList_parentParts_Name)
                    {
                        // Second way to attach: the transform's name equals the parent name. When
                        // that name matches the root's first child, ChildObj0, the module attaches
                        // to the core holder.
                        if (_segetParts.mobility_childPartsList_parentParts_Name == mobilmo.transform.GetChild(0).name)
                        {

                            // Attaches only when the holder's parent has no Module component.
                            if (!PartsObj.parent.transform.GetComponent<Module>())
                            {
                                // ModuleCenter goes directly under ChildObj0, beside the core.
                                ModuleCenter.transform.parent = PartsObj;

                                // The holder's first child is the core instance created at the
                                // start, so ParentParts and the connecting joint below both come
                                // from the core's Parts.
                                if (PartsObj.transform.GetChild(0).GetComponent<Parts>() != null)
                                {
                                    editModuleObject.GetComponent<Module>().ParentParts = PartsObj.transform.GetChild(0).GetComponent<Parts>();
                                }
                                foreach (Parts parentpartsjoint in editModuleObject.GetComponentsInChildren<Parts>())
                                {
                                    var childPartsObj = parentpartsjoint.transform.parent.gameObject;
                                    if (childPartsObj.name == _segetParts.mobility_childPartsList_jointChildParts_Name)
                                    {
                                        childPartsObj.GetComponentInChildren<Parts>().actionPartsParentJoint = ModuleCenter.transform.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[parentPartsJointNo].transform;
                                        editModuleObject.GetComponent<Module>().JointChildParts = (childPartsObj.GetChild(0)).transform;
                                        childPartsObj.GetComponentInChildren<Parts>().actionPartsParentJoint.GetComponent<Joint>().m_bIsConnect = true;
                                        childPartsObj.GetComponentInChildren<Parts>().m_PartsJointList[_segetParts.mobility_childPartsList_childPartsJoint_No].transform.GetComponent<Joint>().m_bIsConnect = true;
                                    }
                                }
                            }

                            // The saved transforms use the same mapping as the first case and are
                            // applied even when the check above skipped re-parenting.
                            ModuleCenter.transform.localPosition = new Vector3(_segetParts.mobility_childPartsList_moduleCenter_position_X, _segetParts.mobility_childPartsList_moduleCenter_position_Y, _segetParts.mobility_childPartsList_moduleCenter_position_Z);
                            ModuleCenter.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_childLeap_rotation_X, _segetParts.mobility_childPartsList_childLeap_rotation_Y, _segetParts.mobility_childPartsList_childLeap_rotation_Z);
                            ModuleLeap.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_moduleLeap_rotation_X, _segetParts.mobility_childPartsList_moduleLeap_rotation_Y, _segetParts.mobility_childPartsList_moduleLeap_rotation_Z);
                            ModuleRoll.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_moduleRoll_rotation_X, _segetParts.mobility_childPartsList_moduleRoll_rotation_Y, _segetParts.mobility_childPartsList_moduleRoll_rotation_Z);
                            editModuleObject.transform.localPosition = new Vector3(_segetParts.mobility_childPartsList_childParts_position_X, _segetParts.mobility_childPartsList_childParts_position_Y, _segetParts.mobility_childPartsList_childParts_position_Z);
                            editModuleObject.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_childParts_rotation_X, _segetParts.mobility_childPartsList_childParts_rotation_Y, _segetParts.mobility_childPartsList_childParts_rotation_Z);
                        }
                        else
                        {
                            //子のパーツが親のパーツにモジュールをくっつける時
                            Module ConnectModuleCheck = PartsObj.parent.parent.parent.parent.parent.parent.parent.GetComponent<Module>();
                            // Otherwise, the ancestor seven levels up is checked for a Module
                            // component. The named object must have at least seven ancestors; a
                            // shorter chain reaches null and throws, which ends the coroutine.
                            if (ConnectModuleCheck != null)
                            {
                                //すでにくっついているパーツとドッキングパーツIDが一緒ならそこにドッキング
                                //Partsをくっつけていく.
                                if (PartsObj.parent.parent.parent.parent.parent.parent.parent.GetComponent<Module>().childPartsName == _segetParts.mobility_childPartsList_parentModule_Id.ToString())
                                {
                                    // This path continues only when that module's childPartsName
                                    // equals the record's parentModule_Id as text; for example,
                                    // parent module id 3 needs childPartsName '3'. Otherwise this
                                    // match places nothing.
                                    Transform pObj = PartsObj.transform;

                                    if (pObj.name == _segetParts.mobility_childPartsList_parentParts_Name)
                                    {
                                        ModuleCenter.transform.parent = pObj;
                                    }
                                    // ParentParts comes from the first child of the named object's
                                    // great-grandparent, when that child has Parts.
                                    if (pObj.parent.parent.parent.GetChild(0).GetComponent<Parts>() != null)
                                    {
                                        editModuleObject.GetComponent<Module>().ParentParts = pObj.parent.parent.parent.GetChild(0).GetComponent<Parts>();
                                    }
                                    foreach (Parts parentpartsjoint in editModuleObject.GetComponentsInChildren<Parts>())
                                    {
                                        var childPartsObj = parentpartsjoint.transform.parent.gameObject;
                                        if (childPartsObj.name == _segetParts.mobility_childPartsList_jointChildParts_Name)
                                        {
                                            if (ModuleCenter.transform.parent.parent.parent.parent.GetChild(0) != null)
                                            {
                                                // ModuleCenter's parent is now the named object, so
                                                // the ancestor four levels above ModuleCenter is the
                                                // same great-grandparent used for ParentParts, and
                                                // the connecting joint is read from that object's
                                                // first child.
                                                childPartsObj.GetComponentInChildren<Parts>().actionPartsParentJoint = ModuleCenter.transform.parent.parent.parent.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[parentPartsJointNo].transform;
                                            }
                                            editModuleObject.GetComponent<Module>().JointChildParts = (childPartsObj.GetChild(0)).transform;
                                            childPartsObj.GetComponentInChildren<Parts>().actionPartsParentJoint.GetComponent<Joint>().m_bIsConnect = true;
                                            childPartsObj.GetComponentInChildren<Parts>().m_PartsJointList[_segetParts.mobility_childPartsList_childPartsJoint_No].transform.GetComponent<Joint>().m_bIsConnect = true;
                                        }
                                    }
                                    // In this case the saved transforms are applied only inside
                                    // the module-id check.
                                    ModuleCenter.transform.localPosition = new Vector3(_segetParts.mobility_childPartsList_moduleCenter_position_X, _segetParts.mobility_childPartsList_moduleCenter_position_Y, _segetParts.mobility_childPartsList_moduleCenter_position_Z);
                                    ModuleCenter.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_childLeap_rotation_X, _segetParts.mobility_childPartsList_childLeap_rotation_Y, _segetParts.mobility_childPartsList_childLeap_rotation_Z);
                                    ModuleLeap.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_moduleLeap_rotation_X, _segetParts.mobility_childPartsList_moduleLeap_rotation_Y, _segetParts.mobility_childPartsList_moduleLeap_rotation_Z);
                                    ModuleRoll.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_moduleRoll_rotation_X, _segetParts.mobility_childPartsList_moduleRoll_rotation_Y, _segetParts.mobility_childPartsList_moduleRoll_rotation_Z);
                                    editModuleObject.transform.localPosition = new Vector3(_segetParts.mobility_childPartsList_childParts_position_X, _segetParts.mobility_childPartsList_childParts_position_Y, _segetParts.mobility_childPartsList_childParts_position_Z);
                                    editModuleObject.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_childParts_rotation_X, _segetParts.mobility_childPartsList_childParts_rotation_Y, _segetParts.mobility_childPartsList_childParts_rotation_Z);
                                }
                            }
                            else
                            {
                                //Partsをくっつけていく.
                                if (!PartsObj.parent.transform.GetComponent<Module>())
                                {
                                    // With no Module seven levels up, the module attaches straight
                                    // to the named object, provided that object's parent has no
                                    // Module.
                                    ModuleCenter.transform.parent = PartsObj;

                                    // ModuleCenter's parent is the named object, so ModuleCenter's
                                    // fourth ancestor is the named object's great-grandparent;
                                    // ParentParts and the connecting joint both come from that
                                    // object's first child.
                                    if (PartsObj.transform.parent.parent.parent.GetChild(0).GetComponent<Parts>() != null)
                                    {
                                        editModuleObject.GetComponent<Module>().ParentParts = PartsObj.transform.parent.parent.parent.GetChild(0).GetComponent<Parts>();
                                    }
                                    foreach (Parts parentpartsjoint in editModuleObject.GetComponentsInChildren<Parts>())
                                    {
                                        var childPartsObj = parentpartsjoint.transform.parent.gameObject;
                                        if (childPartsObj.name == _segetParts.mobility_childPartsList_jointChildParts_Name)
                                        {
                                            childPartsObj.GetComponentInChildren<Parts>().actionPartsParentJoint = ModuleCenter.transform.parent.parent.parent.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[parentPartsJointNo].transform;
                                            editModuleObject.GetComponent<Module>().JointChildParts = (childPartsObj.GetChild(0)).transform;
                                            childPartsObj.GetComponentInChildren<Parts>().actionPartsParentJoint.GetComponent<Joint>().m_bIsConnect = true;
                                            childPartsObj.GetComponentInChildren<Parts>().m_PartsJointList[_segetParts.mobility_childPartsList_childPartsJoint_No].transform.GetComponent<Joint>().m_bIsConnect = true;
                                        }
                                    }
                                }
                                // The saved transforms are applied even when the parent check
                                // skipped re-parenting.
                                ModuleCenter.transform.localPosition = new Vector3(_segetParts.mobility_childPartsList_moduleCenter_position_X, _segetParts.mobility_childPartsList_moduleCenter_position_Y, _segetParts.mobility_childPartsList_moduleCenter_position_Z);
                                ModuleCenter.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_childLeap_rotation_X, _segetParts.mobility_childPartsList_childLeap_rotation_Y, _segetParts.mobility_childPartsList_childLeap_rotation_Z);
                                ModuleLeap.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_moduleLeap_rotation_X, _segetParts.mobility_childPartsList_moduleLeap_rotation_Y, _segetParts.mobility_childPartsList_moduleLeap_rotation_Z);
                                ModuleRoll.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_moduleRoll_rotation_X, _segetParts.mobility_childPartsList_moduleRoll_rotation_Y, _segetParts.mobility_childPartsList_moduleRoll_rotation_Z);
                                editModuleObject.transform.localPosition = new Vector3(_segetParts.mobility_childPartsList_childParts_position_X, _segetParts.mobility_childPartsList_childParts_position_Y, _segetParts.mobility_childPartsList_childParts_position_Z);
                                editModuleObject.transform.localRotation = Quaternion.Euler(_segetParts.mobility_childPartsList_childParts_rotation_X, _segetParts.mobility_childPartsList_childParts_rotation_Y, _segetParts.mobility_childPartsList_childParts_rotation_Z);

                            }
                        }
                    }
                }
            }
        }

        //Partsがついている場合 
        foreach (Transform parentParts in mobilmo.GetComponentsInChildren<Transform>())
        {
            // Closing pass over the root: every part's second child goes back to plain 'Child',
            // and every Leap's first child goes back to 'Roll', removing the id suffixes that the
            // name matching above relied on. Objects outside the root, such as a ModuleCenter that
            // found no match, keep their names.
            if (parentParts.GetComponent<Parts>())
            {
                // Every Parts object under the root must have a second child here, or GetChild
                // throws.
                parentParts.GetComponent<Parts>().transform.GetChild(1).name = "Child";
            }
            if (parentParts.name == "Leap")
            {
                parentParts.transform.GetChild(0).name = "Roll";
            }
        }

        // Runs WaitEditMobilmo and waits for it to finish before this coroutine ends.
        yield return StartCoroutine(WaitEditMobilmo());
    }


    /// <summary>
    /// Edit button handler. During the tutorial it does nothing. Otherwise it puts CreateManager
    /// into editing mode, resets its part counter, shows loading, and starts fetching the selected
    /// build. WaitEditMobilmo hides loading on success; the early-exit and failure paths hide it
    /// otherwise.
    /// </summary>
    public void ClickEditMobilmoButton()
    {
        // チュートリアル中は押せないようにする.
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial == true)
        {
            return;
        }

        SingletonMonoBehaviour<CreateManager>.Instance.isEditing = true;
        // The counter starts at 0; the rebuild then overwrites it with the part ids it parses.
        SingletonMonoBehaviour<CreateManager>.Instance.m_sPartsNo = 0;

        // Loading stays on through the request and the whole rebuild.
        SingletonMonoBehaviour<UIManager>.Instance.SetLoading(true);

        GetEditMobilmoDate();
        // The tap is logged after the fetch step, whether or not a request was actually sent.
        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.EditMobilmoEvent);

    }



    /// <summary>
    /// Reads the id of the build currently selected on MyPageManager, then clears the shared parts
    /// list and requests that build. CurrentMobility must have a Mobilmo component.
    /// </summary>
    public void GetEditMobilmoDate()
    {
        //ここで選択されたモビの情報を取得する
        int _SelectMobId = SingletonMonoBehaviour<MyPageManager>.Instance.CurrentMobility.GetComponent<Mobilmo>().mobilmoId;

        // Saved builds have positive ids. An id of zero or less does not start a request, and the
        // loading that the edit button turned on ends.
        if (_SelectMobId <= 0)
        {
            SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
            return;
        }
        //初期化
        SingletonMonoBehaviour<ApiMobilityManager>.Instance.newMobilityPartsList.Clear();

        // The list is cleared before the request, so the rebuild fills it only with this build's
        // records.
        GetEditMobilmoResponse(_SelectMobId.ToString());

    }

    /// <summary>
    /// Last step of a rebuild. It moves the root into CreateManager's create area, registers the
    /// core and root, and creates a grid whose model is the core; after one end-of-frame wait it
    /// switches to build mode and shows it. If mobilmo is null, nothing runs, and loading is not
    /// switched off here.
    /// </summary>
    public IEnumerator WaitEditMobilmo()
    {
        if (mobilmo != null)
        {
            mobilmo.transform.parent = SingletonMonoBehaviour<CreateManager>.Instance.m_CreateArea;
            // Local zero puts the build at the create area's origin.
            mobilmo.transform.localPosition = new Vector3(0, 0, 0);

            if (SingletonMonoBehaviour<ModuleManager>.Instance.moduleObj != null)
            {
                // Shown again only if ModuleManager has such an object.
                SingletonMonoBehaviour<ModuleManager>.Instance.moduleObj.SetActive(true);
            }

            // m_Core and m_ModelParent tell CreateManager which objects make up the build being
            // edited.
            SingletonMonoBehaviour<CreateManager>.Instance.m_Core = m_CreObj;
            SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent = mobilmo;
            // The root's Mobilmo gets the same core object, so CreateManager and the build agree
            // on which object is the core.
            SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent.GetComponent<Mobilmo>().m_CoreObj = SingletonMonoBehaviour<CreateManager>.Instance.m_Core;

            // A grid is instantiated from CreateManager's prefab, placed at the create area's
            // origin and given the core as its model.
            SingletonMonoBehaviour<CreateManager>.Instance.m_GridObj = Instantiate(SingletonMonoBehaviour<CreateManager>.Instance.GridPrefab);
            SingletonMonoBehaviour<CreateManager>.Instance.m_GridObj.transform.parent = SingletonMonoBehaviour<CreateManager>.Instance.m_CreateArea;
            SingletonMonoBehaviour<CreateManager>.Instance.m_GridObj.transform.localPosition = new Vector3(0, 0, 0);
            SingletonMonoBehaviour<CreateManager>.Instance.m_GridObj.GetComponent<CreateGrid>().model = SingletonMonoBehaviour<CreateManager>.Instance.m_Core;


            // モビルモ製作に切り替える.
            yield return new WaitForEndOfFrame();

            // The end-of-frame wait above lets the objects moved and created here exist for a
            // frame before the create type changes to MOBILMO.
            SingletonMonoBehaviour<CreateManager>.Instance.ChangeCreateType(CreateTypeExtensions.TypeNo(eCreateType.MOBILMO));

            //　モビルモシーン表示.
            SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);

            // CreateManager's own GameObject is switched on after loading ends.
            SingletonMonoBehaviour<CreateManager>.Instance.gameObject.SetActive(true);

            SingletonMonoBehaviour<MyPageManager>.Instance.OnCreateMobilimo();

            // CreateManager's object must carry DoubleTapPartsScaling, or GetComponent returns
            // null and this line throws.
            SingletonMonoBehaviour<CreateManager>.Instance.GetComponent<DoubleTapPartsScaling>().m_bChild = true;

        }
    }

    //編集ボタン
    public void GetEditMobilmoResponse(string mobilityId)
    {
        //mobilmoIdはギャラリー詳細のモビータンからとってくる
        HTTPRequest request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_MOBILITY_DATA) + "{0}", mobilityId)), HTTPMethods.Get, OnGetEditMobilmoRequestFinished);
        // GetEditMobilmoResponse builds a GET request whose address is the mobility-data API base
        // with the id appended as-is, for example '42', and sets OnGetEditMobilmoRequestFinished
        // as the callback; APIManager then sends it.
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    /// <summary>
    /// BestHTTP callback. Only a finished response with a status below 400 starts the rebuild.
    /// Every other outcome handled here hides loading, except Error, which shows APIManager's
    /// network error dialog instead. States not listed in the switch do nothing.
    /// </summary>
    void OnGetEditMobilmoRequestFinished(HTTPRequest request, HTTPResponse response)
    {

        switch (request.State)
        {
            case HTTPRequestStates.Finished:

                // Any code below 400 counts as success, so a 3xx response that reaches here is
                // also parsed as a build.
                if (response.StatusCode < 400)
                {
                    // The body is logged at error level even on success, then passed as text to
                    // the rebuild coroutine, which runs on this component.
                    Debug.LogError("成功" + response.DataAsText);

                    //ここから操作のために再編集すると思われる
                    StartCoroutine(reEditMobilmo(response.DataAsText));

                }
                else
                {
                    // A failed status logs the body and hides loading; no rebuild runs.
                    Debug.LogError(response.DataAsText);
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                break;

            case HTTPRequestStates.Error:
                // This branch does not switch loading off.
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                break;

            // Abort and both timeout states only hide loading, with no message.
            case HTTPRequestStates.Aborted:

                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;


            case HTTPRequestStates.ConnectionTimedOut:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;

            case HTTPRequestStates.TimedOut:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;

        }
    }
}
