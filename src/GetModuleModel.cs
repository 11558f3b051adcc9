/*
 * Builds a module from a JSON dictionary whose fields sit under a nested info object rather than
 * at the top level. DeSerialize reads the module's ids, core part name, color, creator id, and
 * rotation and scale triples from that object. It then fills a child part list by handing each
 * list entry to GetModuleChildPartsListModel.DeSerialize. Finally it builds one registered motion
 * object from a further nested dictionary, and that motion object carries its own list of motion
 * data.
 */
using System.Collections.Generic;

public class GetModuleModel : Model
{
    //!<Itemデータ_Wiki_ID
    public int module_Id { get; private set; }
    //!<新規モジュール_戻り値
    public int module_parent_Id { get; private set; }
    //!<モジュール_modulePartsId
    public int module_coreParts_Id { get; private set; }
    //!<モジュール_moduleRotation_X
    public float module_Rotation_X { get; private set; }
    //!<モジュール_moduleRotation_Y
    public float module_Rotation_Y { get; private set; }
    //!<モジュール_moduleRotation_Z
    public float module_Rotation_Z { get; private set; }
    //!<モジュール_module_Scale_X
    public float module_Scale_X { get; private set; }
    //!<モジュール_module_Scale_Y
    public float module_Scale_Y { get; private set; }
    //!<モジュール_module_Scale_Z
    public float module_Scale_Z { get; private set; }
    //!<モジュール_モジュール名
    public string module_coreParts_Name { get; private set; }
    //!<モジュール_ModuleParts_color
    public int module_coreParts_ColorId { get; private set; }
    //!<モジュール_CreateUser_Id
    public int module_createUserId { get; private set; }
    //!<childPartsList
    public List<GetModuleChildPartsListModel> _module_childParts_list { get; private set; }
    //!<registerMotionList
    public GetModuleRegisterdMotionList _module_registerMotion_Data { get; private set; }

    public GetModuleModel()
    {
    }

    /// <summary>
    /// The outer dictionary is used only to find the info object, so a MODULE_ID at the top level
    /// would be ignored.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            Dictionary<string, object> infoData = new Dictionary<string, object>();
            infoData = JsonObject.GetJsonDicForKey(item, DefsJsonKey.ItemData.ITEMDATA_INFO);
            // If item or the info object is null, nothing is assigned: the ids stay 0, and both
            // the child list and the motion object stay null, so callers must check them.
            if (infoData != null)
            {
                Dictionary<string, object> itemMotion = new Dictionary<string, object>();
                module_Id = JsonObject.GetIntegerForKey(infoData, DefsJsonKey.Module.MODULE_ID);
                module_coreParts_Name = JsonObject.GetStringForKey(infoData, DefsJsonKey.Module.MODULE_COREPARTS_NAME);
                module_parent_Id = JsonObject.GetIntegerForKey(infoData, DefsJsonKey.Module.MODULE_PARENT_ID);
                module_coreParts_Id = JsonObject.GetIntegerForKey(infoData, DefsJsonKey.Module.MODULE_COREPARTS_ID);
                // Rotation keys carry MOBILMO in their names and scale keys carry COREPARTS; they
                // fill the module_Rotation and module_Scale triples.
                module_Rotation_X = JsonObject.GetFloatForKey(infoData, DefsJsonKey.Module.MODULE_MOBILMO_ROTATION_X);
                module_Rotation_Y = JsonObject.GetFloatForKey(infoData, DefsJsonKey.Module.MODULE_MOBILMO_ROTATION_Y);
                module_Rotation_Z = JsonObject.GetFloatForKey(infoData, DefsJsonKey.Module.MODULE_MOBILMO_ROTATION_Z);
                module_Scale_X = JsonObject.GetFloatForKey(infoData, DefsJsonKey.Module.MODULE_COREPARTS_SCALE_X);
                module_Scale_Y = JsonObject.GetFloatForKey(infoData, DefsJsonKey.Module.MODULE_COREPARTS_SCALE_Y);
                module_Scale_Z = JsonObject.GetFloatForKey(infoData, DefsJsonKey.Module.MODULE_COREPARTS_SCALE_Z);
                module_coreParts_ColorId = JsonObject.GetIntegerForKey(infoData, DefsJsonKey.Module.MODULE_COREPARTS_COLOR);
                module_createUserId = JsonObject.GetIntegerForKey(infoData, DefsJsonKey.Module.MODULE_CREATE_USER_ID);

                // The child list is created new on each call and then filled in JSON order, one
                // element per dictionary.
                _module_childParts_list = new List<GetModuleChildPartsListModel>();
                List<Dictionary<string, object>> childPartsListData = JsonObject.GetListJsonDicForKey(infoData, DefsJsonKey.Module.MODULE_CHILDPARTSLIST);
                for (int i = 0; i < childPartsListData.Count; i++)
                {
                    var element = new GetModuleChildPartsListModel();
                    element.DeSerialize(childPartsListData[i]);
                    _module_childParts_list.Add(element);
                }

                //モジュールモーション
                _module_registerMotion_Data = new GetModuleRegisterdMotionList();
                itemMotion = JsonObject.GetJsonDicForKey(infoData, DefsJsonKey.ModuleMotion.MODULE_REGISTERMOTION);
                // The motion object is created even when itemMotion is null. Its DeSerialize then
                // skips everything, leaving the motion and action ids at 0 and its motion data
                // list null.
                _module_registerMotion_Data.DeSerialize(itemMotion);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
