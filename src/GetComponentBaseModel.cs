/*
 * Parses a dictionary whose ITEMS_INFO array lists components, turning each element into a
 * GetComponentModel. DeSerialize builds a new list in array order, and a null input leaves the
 * list untouched.
 */
using System.Collections.Generic;

public class GetComponentBaseModel : Model {
    public List<GetComponentModel> get_component_model_list{ get; private set;}

    public GetComponentBaseModel () {
    }

    public override void DeSerialize(Dictionary<string, object> item) {
        if (item != null) {

            get_component_model_list = new List<GetComponentModel> ();
            List<Dictionary<string,object>> items = JsonObject.GetListJsonDicForKey (item, DefsJsonKey.ItemData.ITEMS_INFO);
            for (int i = 0; i < items.Count; i++) {
                GetComponentModel componentModel = new GetComponentModel ();
                componentModel.DeSerialize (items [i]);

                get_component_model_list.Add (componentModel);
            }
        }
    }

    public override Dictionary<string, object> Serialize () {
        return null;
    }
}
