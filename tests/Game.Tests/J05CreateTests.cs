/*
 * These tests build and edit vehicles on the create screen through harness script commands, then
 * read the result back from the server store's JSON and from the scene. PathOf turns a transform
 * into the slash path that touchobj needs. Join picks a part from the bar and connects it: the
 * parent joint is touched through the modelling camera, then the picked part's joint 3 through the
 * sub camera. Car1 writes out the vehicle that the first test saves, so the edit test starts from
 * the same build. The last test fills a single branch until the part limit is reached.
 */
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameHarness;

namespace Game.Tests
{
    using JsonObject = System.Text.Json.Nodes.JsonObject;

    // J5 build a vehicle and J11 edit a saved one, from the title with a logged-in user; and the
    // build rules they rest on.
    public class CreateTests
    {
        const string Mobilmo = "UI/Create/Mobilmo/";
        const string Bar = Mobilmo + "PartsPanel/PartsBar/";
        /// <summary>
        /// The second word of touchobj chooses the camera the touch goes through: the modelling
        /// camera for the vehicle being built, and the sub camera for the part just picked.
        /// </summary>
        const string ModelingCamera = "CameraManager/ModelingCameraCenter/ModelingCamera";
        const string SubCamera = "PartsArea/SubCamera";

        static CreateManager Creates { get { return SingletonMonoBehaviour<CreateManager>.Instance; } }

        static string PathOf(Transform t)
        {
            // The path is built by recursing up to the root, where the parent is null. For
            // example, Joint under partsCube(Clone) under CreateArea gives
            // "CreateArea/partsCube(Clone)/Joint".
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        static void Touch(GameHarness game, Component target, string camera)
        {
            game.Run("touchobj " + PathOf(target.transform) + " " + camera, "wait 0.5");
        }

        static Joint JointOf(GameObject part, int number)
        {
            // The joint number is an index into m_PartsJointList, so 3 is the fourth entry; a
            // number past the end throws.
            return part.GetComponent<Parts>().m_PartsJointList[number];
        }

        // The part picked from the bar, its joint 3 (towards the sub camera) joined to the parent joint.
        static GameObject Join(GameHarness game, string part, Joint parent)
        {
            game.Run("tap " + Bar + "PrimitiveScroll/" + part, "wait 1");
            // CreObj is read right after the pick and before the joining touches, so the object
            // returned is the part that was placed.
            GameObject picked = Creates.CreObj;
            // Both touches go in one Run, parent first and then child; the wait lets the join land
            // before the caller checks it.
            game.Run("touchobj " + PathOf(parent.transform) + " " + ModelingCamera, "touchobj " + PathOf(JointOf(picked, 3).transform) + " " + SubCamera, "wait 1");
            return picked;
        }

        // The free joint of a part nearest the modelling camera.
        static Joint FrontJoint(GameObject part)
        {
            // Joints that are already connected are skipped, and the free joint with the lowest
            // world z is taken. First throws when every joint is connected, so a part with no free
            // joint ends the test.
            return part.GetComponent<Parts>().m_PartsJointList.Where(j => !j.m_bIsConnect).OrderBy(j => j.transform.position.z).First();
        }

        // A drag of 60 points to the right across the part: 30 degrees more tilt.
        static void Tilt(GameHarness game, GameObject part)
        {
            Vector3 at = CameraManager.Instance.ModelingCamera.WorldToScreenPoint(part.transform.position);
            // The {1} is used twice so the drag stays level while it ends 60 points to the right,
            // over 0.3 seconds. InvariantCulture keeps a dot as the decimal mark in the command
            // text on any locale.
            game.Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0} {1} {2} {1} 0.3", at.x, at.y, at.x + 60f), "wait 1");
        }

        static bool Meet(Joint a, Joint b)
        {
            // Two joints count as met when they lie within a thousandth of a unit of each other.
            return Vector3.Distance(a.transform.position, b.transform.position) < 0.001f;
        }

        static JsonObject Row(JsonObject vehicle, string name)
        {
            // OfType skips entries that are not objects. Single throws when a name is missing or
            // appears twice, which is why each build uses distinct part names.
            return ((JsonArray)vehicle["childPartsList"]).OfType<JsonObject>().Single(p => (string)p["childPartsName"] == name);
        }

        [Fact]
        public void BuildsNamesAndSavesAVehicle()
        {
            using (var game = new GameHarness())
            {
                // The log-in stores a vehicle named Old first, so the start lands on MYPAGE; with
                // no vehicle it goes straight to CREATE, as the last test shows.
                game.LogIn("wait 3", "{\"corePartsName\":\"partsCube\",\"corePartsColor\":0,\"corePartsScaleX\":1,\"corePartsScaleY\":1,\"corePartsScaleZ\":1,\"name\":\"Old\",\"parentId\":0,\"childPartsList\":[]}");
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);
                game.Run("tap UI/MenuBar/CreateButton", "tap UI/CreateModeSelect/Select/MobilmoButton", "wait 1");
                Assert.Equal(eSCENETYPE.CREATE, Scene);

                // The carousel: a flick to the left and the right arrow each turn it one core on.
                var carousel = Player.FindPath(Mobilmo + "CoreSelect").GetComponent<CoreSelect>();
                Assert.Equal("partsSphere(Clone)", carousel.GetSelectObj().name);
                // The carousel starts on the sphere, and the flick and the arrow each move it one
                // core on, so after two turns the capsule is selected.
                game.Run("drag 600 300 300 300 0.2", "tap " + Mobilmo + "CoreSelect/Right", "wait 1");
                GameObject core = carousel.GetSelectObj();
                Assert.Equal("partsCapsule(Clone)", core.name);
                Touch(game, core.transform, ModelingCamera);
                Assert.Same(core, Creates.m_Core);

                // Three parts: on the core's front joint, on that part's front joint, on its side.
                game.Run("tap " + Mobilmo + "PartsConect/PartsBarButton", "wait 1", "tap " + Bar + "PrimitivePartsButton");
                GameObject cube = Join(game, "partsCube", JointOf(core, 3));
                // The primitive tab is tapped again after the first join before the next part is
                // picked; the loop in the last test does the same after its first cube.
                game.Run("tap " + Bar + "PrimitivePartsButton");
                GameObject sphere = Join(game, "partsSphere", FrontJoint(cube));
                // The capsule goes on the cube's joint 4, its side, rather than on its front
                // joint.
                GameObject capsule = Join(game, "partsCapsule", JointOf(cube, 4));
                Assert.Equal(3, ApiMobilityManager.Instance.newMobilityPartsList.Count);

                // The sphere tilted by a drag on it and recoloured, the capsule deleted.
                Tilt(game, sphere);
                Touch(game, sphere.transform, ModelingCamera);
                game.Run("tap " + Mobilmo + "PartsConect/ConfigButton", "tap " + Mobilmo + "ConfigPanel/Palette/Color3", "tap " + Mobilmo + "ConfigPanel/CloseButton");
                Touch(game, capsule.transform, ModelingCamera);
                game.Run("tap " + Mobilmo + "PartsConect/ResetPanel/PartsDeleteButton", "wait 1");
                // Unity's bool conversion of a destroyed object is false, so this checks that the
                // capsule was deleted.
                Assert.False(capsule);

                // Complete opens a dialog, and its Ok leads on to the naming scene.
                game.Run("tap " + Mobilmo + "PartsConect/CompleteButton", "wait 1", "tap UI/Dialog/Panel/Ok", "wait 1");
                Assert.Equal(eSCENETYPE.NAME_NEW, Scene);
                game.Run("type UI/NameNew/NameInput Car1", "tap UI/NameNew/OkButton", "wait 3");

                // The predicate is needed because the store also holds Old from the log-in.
                var saved = game.Server.Store.Vehicles.Values.Single(v => (string)v.Body["name"] == "Car1").Body;
                Assert.Equal("partsCapsule", (string)saved["corePartsName"]);
                Assert.Equal(2, ((JsonArray)saved["childPartsList"]).Count);
                var first = Row(saved, "partsCube");
                Assert.Equal("Child", (string)first["parentPartsName"]);
                // "Child" is the core's name as a parent; the core's joint 3 meets the cube's
                // joint 3.
                Assert.Equal(3, (int)first["parentPartsJointNo"]);
                Assert.Equal(3, (int)first["childPartsJointNo"]);
                Assert.Equal(0, (int)first["childPartsColor"]);
                Assert.Equal(180f, (float)first["childPartsRotationY"], 3);
                var second = Row(saved, "partsSphere");
                // A part's parent name is "Child" followed by that parent's childPartsId, so a
                // cube with id "1" gives "Child1", the value Car1 uses.
                Assert.Equal("Child" + (string)first["childPartsId"], (string)second["parentPartsName"]);
                Assert.Equal(2, (int)second["parentPartsJointNo"]);
                Assert.Equal(3, (int)second["childPartsJointNo"]);
                Assert.Equal(3, (int)second["childPartsColor"]);
                // The two leap angles are summed, so the check holds whichever axis carries the
                // 330. One drag from zero gives 330, which means each drag moves the stored angle
                // down by 30 modulo 360.
                Assert.Equal(330f, (float)second["childLeapRotationX"] + (float)second["childLeapRotationZ"], 1);

                // Back on My Page, the new vehicle rebuilt from the server's reply.
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);
                var shown = MyPageManager.Instance.CurrentMobility;
                Assert.Equal("Car1", shown.GetComponent<Mobilmo>().mobilityName);
                // GetComponentsInChildren includes the core, and the names are sorted after
                // "(Clone)" is stripped, so the deleted capsule must not appear twice.
                Assert.Equal(new[] { "partsCapsule", "partsCube", "partsSphere" }, shown.GetComponentsInChildren<Parts>(true).Select(p => p.name.Replace("(Clone)", "")).OrderBy(n => n));
            }
        }

        // Car1 as the build above saves it: a cube on the capsule core's joint 3, a sphere on the
        // cube's joint 2, recoloured (3) and tilted (330 degrees).
        static string Car1()
        {
            // Doubled braces are literal JSON braces for string.Format. The placeholders are: {0}
            // part name (used for both name fields), {1} colour, {2} id (a string in childPartsId,
            // a number in parentPartsId), {3} parent name, {4} parent joint, {5} leap X, {6}
            // position Z, {7} rotation Y.
            string row = "{{\"partsType\":\"Parts\",\"moduleId\":0,\"childPartsName\":\"{0}\",\"jointChildPartsName\":\"{0}\",\"childPartsColor\":{1},"
                + "\"childPartsJointNo\":3,\"childPartsId\":\"{2}\",\"parentPartsName\":\"{3}\",\"parentPartsId\":{2},\"parentPartsJointNo\":{4},"
                + "\"childObjPositionX\":0,\"childObjPositionY\":0,\"childObjPositionZ\":0,\"childLeapRotationX\":{5},\"childLeapRotationY\":0,\"childLeapRotationZ\":0,"
                + "\"childPartsPositionX\":0,\"childPartsPositionY\":0,\"childPartsPositionZ\":{6},\"childPartsRotationX\":0,\"childPartsRotationY\":{7},\"childPartsRotationZ\":0,"
                + "\"childPartsScaleX\":1,\"childPartsScaleY\":1,\"childPartsScaleZ\":1,\"moduleScaleX\":0,\"moduleScaleY\":0,\"moduleScaleZ\":0,"
                + "\"moduleCenterX\":0,\"moduleCenterY\":0,\"moduleCenterZ\":0,\"moduleLeapX\":0,\"moduleLeapY\":0,\"moduleLeapZ\":0,"
                + "\"moduleRollX\":0,\"moduleRollY\":0,\"moduleRollZ\":0,\"parentModuleId\":0}}";
            // The cube gets id 1 on Child's joint 3, with z −1 and a 180 turn. The sphere gets
            // colour 3 and id 2 on Child1's joint 2, with a 330 tilt and z 1.
            return "{\"corePartsId\":0,\"childPartsList\":[" + string.Format(row, "partsCube", 0, 1, "Child", 3, 0, -1, 180) + ","
                + string.Format(row, "partsSphere", 3, 2, "Child1", 2, 330, 1, 0) + "],\"name\":\"Car1\",\"situation\":\"MAIN\",\"description\":\"MyCar is Cool\","
                + "\"parentId\":0,\"corePartsColor\":0,\"corePartsScaleX\":1,\"corePartsScaleY\":1,\"corePartsScaleZ\":1,\"corePartsName\":\"partsCapsule\"}";
        }

        [Fact]
        public void EditsASavedVehicleAndSavesTheChange()
        {
            using (var game = new GameHarness())
            {
                game.LogIn("wait 3", Car1());
                Assert.Equal("Car1", MyPageManager.Instance.CurrentMobility.GetComponent<Mobilmo>().mobilityName);
                game.Run("tap UI/MyPage/EditButton", "wait 2");

                // The build screen holds the saved parts where they were saved.
                Assert.Equal(eSCENETYPE.CREATE, Scene);
                Assert.True(Creates.isEditing);
                GameObject core = Creates.m_Core;
                Assert.Equal("partsCapsule(Clone)", core.name);
                // A loaded child sits at Child/ChildObj plus its id under its parent, so the cube
                // (id 1) is under ChildObj1 and the sphere (id 2) is under ChildObj2.
                GameObject cube = core.transform.Find("Child/ChildObj1/partsCube(Clone)").gameObject;
                GameObject sphere = cube.transform.Find("Child/ChildObj2/partsSphere(Clone)").gameObject;
                Assert.True(Meet(JointOf(core, 3), JointOf(cube, 3)));
                Assert.True(Meet(JointOf(cube, 2), JointOf(sphere, 3)));
                Assert.Equal(3, sphere.GetComponent<Parts>().ColorId);
                // The list counts only the two children; the core is not in it.
                Assert.Equal(2, ApiMobilityManager.Instance.newMobilityPartsList.Count);

                // The sphere keeps its saved tilt, and a drag tilts it 30 degrees further.
                Assert.Equal(330f, sphere.transform.parent.Find("Center/Leap").localEulerAngles.x, 1);
                // From the loaded 330 this drag brings the tilt to 300, which the saved row checks
                // below.
                Tilt(game, sphere);

                // A capsule on the sphere's front joint, then saved under a new name.
                game.Run("tap " + Mobilmo + "PartsConect/PartsBarButton", "wait 1");
                // The primitive tab is tapped only when it shows, because the bar may open on it
                // already.
                if (Player.FindPath(Bar + "PrimitivePartsButton").activeInHierarchy)
                {
                    game.Run("tap " + Bar + "PrimitivePartsButton");
                }
                // The joint is kept before the join so that its JointNum can be compared with the
                // saved row after the save.
                Joint front = FrontJoint(sphere);
                Join(game, "partsCapsule", front);
                game.Run("tap " + Mobilmo + "PartsConect/CompleteButton", "wait 1", "tap UI/Dialog/Panel/Ok", "wait 1",
                    "type UI/NameNew/NameInput Car2", "tap UI/NameNew/OkButton", "wait 3");

                var saved = game.Server.Store.Vehicles.Values.Single(v => (string)v.Body["name"] == "Car2").Body;
                Assert.Equal("partsCapsule", (string)saved["corePartsName"]);
                Assert.Equal(3, ((JsonArray)saved["childPartsList"]).Count);
                Assert.Equal("Child", (string)Row(saved, "partsCube")["parentPartsName"]);
                var sphereRow = Row(saved, "partsSphere");
                Assert.Equal("Child1", (string)sphereRow["parentPartsName"]);
                Assert.Equal(3, (int)sphereRow["childPartsColor"]);
                Assert.Equal(300f, (float)sphereRow["childLeapRotationX"], 1);
                var added = Row(saved, "partsCapsule");
                // The sphere has id 2, so the capsule hung on it names Child2 as its parent.
                Assert.Equal("Child2", (string)added["parentPartsName"]);
                Assert.Equal(front.JointNum, (int)added["parentPartsJointNo"]);
                Assert.Equal(3, (int)added["childPartsJointNo"]);
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);
            }
        }

        [Fact]
        public void PartsMeetAtTheTappedJointsAndABranchTakesEightParts()
        {
            using (var game = new GameHarness())
            {
                // With no vehicle yet, the start goes on to the build screen by itself.
                game.LogIn("wait 3");
                Assert.Equal(eSCENETYPE.CREATE, Scene);
                GameObject core = Player.FindPath(Mobilmo + "CoreSelect").GetComponent<CoreSelect>().GetSelectObj();
                Touch(game, core.transform, ModelingCamera);
                game.Run("tap " + Mobilmo + "PartsConect/PartsBarButton", "wait 1", "tap " + Bar + "PrimitivePartsButton");

                // A branch of nine cubes, each on the free joint of the one before that faces the camera.
                var limit = Player.FindPath(Mobilmo + "PartsConect/LimitError");
                var complete = Player.FindPath(Mobilmo + "PartsConect/CompleteButton").GetComponent<Image>();
                // Slot 0 holds the core and slots 1 to 9 hold the cubes, so each cube can find the
                // one before it.
                var branch = new GameObject[10];
                branch[0] = core;
                for (int i = 1; i <= 9; i++)
                {
                    // The first cube goes on the core's joint 3; each later one goes on the
                    // previous cube's free joint with the lowest z.
                    Joint parent = i == 1 ? JointOf(core, 3) : FrontJoint(branch[i - 1]);
                    branch[i] = Join(game, "partsCube", parent);
                    if (i == 1) game.Run("tap " + Bar + "PrimitivePartsButton");
                    // newMobilityPartsList is keyed by the part's PartsName.
                    var row = ApiMobilityManager.Instance.newMobilityPartsList[branch[i].GetComponent<Parts>().PartsName];
                    Assert.Equal(parent.JointNum, row.parentPartsJointNo);
                    Assert.Equal(3, row.childPartsJointNo);
                    Assert.True(Meet(parent, JointOf(branch[i], 3)));
                    Assert.True(parent.m_bIsConnect);
                    // The limit message appears only with the ninth cube, so a branch holds eight
                    // parts.
                    Assert.Equal(i == 9, limit.activeSelf);
                }
                // Over the limit the complete button is greyed to 0.5 grey at 0.3 alpha, and each
                // cube's Joint child is hidden.
                Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.3f), complete.color);
                Assert.All(branch.Skip(1), part => Assert.False(part.transform.Find("Joint").gameObject.activeSelf));
                game.Run("tap " + Mobilmo + "PartsConect/CompleteButton", "wait 1");
                // Tapping complete while over the limit opens no dialog.
                Assert.False(UIManager.Instance.dialog.gameObject.activeInHierarchy);

                // Deleting the ninth brings the branch back under the limit and frees the joint it sat on.
                Joint freed = branch[9].GetComponent<Parts>().parentJoint.GetComponent<Joint>();
                Touch(game, branch[9].transform, ModelingCamera);
                game.Run("tap " + Mobilmo + "PartsConect/ResetPanel/PartsDeleteButton", "wait 1");
                Assert.False(branch[9]);
                Assert.False(limit.activeSelf);
                Assert.Equal(Color.white, complete.color);
                // Back at eight parts, the last cube shows its joints again and its connection is
                // cleared.
                Assert.True(branch[8].transform.Find("Joint").gameObject.activeSelf);
                Assert.Equal(8, ApiMobilityManager.Instance.newMobilityPartsList.Count);
                Assert.False(freed.m_bIsConnect);
            }
        }
    }
}
