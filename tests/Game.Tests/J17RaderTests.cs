/*
 * Sets up users, vehicles and action parts directly in the harness's server store, starts the game
 * as the player registered on this device, then drives the UI with scripted "tap", "touch" and
 * "wait" commands and checks both the screen and what the store received. ThreePlayers builds each
 * vehicle from one fixed cube-core JSON body, optionally with a single action part child, and each
 * action part from the first entry of DefModule.txt. In both tests, Start runs only after the
 * store holds every user and vehicle. RaderTests touch radar vehicles at their screen positions,
 * toggle reaction buttons, and compare the store's reaction sets, the heart count and the posted
 * JSON.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static Game.Tests.GameHarness;

namespace Game.Tests
{
    // Three players' vehicles on the server; Taro plays on this device and comes back to My Page.
    static class ThreePlayers
    {
        // A cube core, copied from parent (0: none), with the action part module on the core (0: none).
        public static int Vehicle(GameServer.Store s, int user, string name, int parent = 0, int module = 0)
        {
            // The core is a cube at scale 1 with an empty child list; name and parent are written
            // afterwards so one template serves every vehicle.
            var body = JsonNode.Parse("{\"corePartsId\":0,\"corePartsName\":\"partsCube\",\"corePartsColor\":1,\"corePartsScaleX\":1,\"corePartsScaleY\":1,\"corePartsScaleZ\":1,\"situation\":\"MAIN\",\"description\":\"\",\"childPartsList\":[]}").AsObject();
            body["name"] = name;
            body["parentId"] = parent;
            // A non-zero module adds exactly one Module child, joined at joint 0 of ChildObj0; the
            // id is spliced into the JSON text as a bare number.
            if (module != 0)
                body["childPartsList"].AsArray().Add(JsonNode.Parse("{\"partsType\":\"Module\",\"moduleId\":" + module + ",\"childPartsName\":\"1\",\"childPartsColor\":0,\"childPartsId\":\"0\",\"parentPartsName\":\"ChildObj0\",\"parentPartsJointNo\":0,\"childPartsJointNo\":0,\"childPartsScaleX\":1,\"childPartsScaleY\":1,\"childPartsScaleZ\":1,\"moduleScaleX\":1,\"moduleScaleY\":1,\"moduleScaleZ\":1,\"parentModuleId\":0}"));
            // The returned Id is what the tests later compare with each Mobilmo's mobilmoId.
            return AddVehicle(s, user, body).Id;
        }

        // An action part made by user (the first built-in one's parts and motion), copied by the others given.
        public static int Module(GameServer.Store s, int user, params int[] copiedBy)
        {
            // Only the first line of DefModule.txt, read from the test output directory, is used,
            // and only its "item" object.
            var item = JsonNode.Parse(File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Resources/Text/DefModule.txt")).First())["item"].AsObject();
            // DeepClone detaches the motion from the parsed item, so it can sit on the module
            // while the item itself is then stripped.
            var m = new GameServer.Store.Module { Id = s.NewModuleId(), UserId = user, Motion = item["registerdMotion"].DeepClone().AsObject() };
            // Motion and the file's own moduleId are taken out of the body; the module keeps the
            // store-assigned id instead.
            item.Remove("registerdMotion");
            item.Remove("moduleId");
            m.Body = item;
            s.Modules[m.Id] = m;
            // The maker comes first, then each copier, and every one of them gets the id in their
            // own module list.
            foreach (int u in new[] { user }.Concat(copiedBy)) s.UserOf(u).Modules.Add(m.Id);
            return m.Id;
        }

        // The first run downloads the bundles; then Taro, signed up on this device, starts again into My Page.
        public static void Start(GameHarness game, int me)
        {
            // This first run has no device user yet; it only gets past the download.
            game.Run("wait 10");
            OnDevice(game.Server.Store.UserOf(me));
            // The user is registered on the device and its name is stored in the prefs before the
            // restart, so the second start begins as that user.
            PlayerPrefs.SetString("userName", game.Server.Store.UserOf(me).Name);
            game.Restart("wait 10", TapStart, "wait 3");
        }
    }

    // J17: the radar places the other players' vehicles; a touch on one shows its hearts; the toggled
    // reactions are sent.
    public class RaderTests
    {
        /// <summary>
        /// Projects the vehicle's world position through MobilityCamera and touches that screen
        /// point, then waits half a second.
        /// </summary>
        static void TouchVehicle(GameHarness game, GameObject vehicle)
        {
            Vector3 p = SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.WorldToScreenPoint(vehicle.transform.position);
            // InvariantCulture writes the coordinates with a dot whatever the current culture.
            game.Run(string.Format(CultureInfo.InvariantCulture, "touch {0} {1}", p.x, p.y), "wait 0.5");
        }

        /// <summary>
        /// Returns the user's reactions on the vehicle, sorted so that comparisons don't depend on
        /// HashSet order, or an empty array if the user has none.
        /// </summary>
        static string[] Mine(GameServer.Store s, int vehicle, int user)
        {
            var v = s.Vehicles[vehicle];
            return v.Reactions.ContainsKey(user) ? v.Reactions[user].OrderBy(r => r).ToArray() : new string[0];
        }

        [Fact]
        public void RaderPlacesTheVehiclesAndSendsTheToggledReactions()
        {
            using (var game = new GameHarness())
            {
                var s = game.Server.Store;
                int taro = AddUser(s, "Taro", "device-taro").Id, jiro = AddUser(s, "Jiro").Id, saburo = AddUser(s, "Saburo").Id;
                int alpha = ThreePlayers.Vehicle(s, taro, "Alpha"), beta = ThreePlayers.Vehicle(s, jiro, "Beta"), gamma = ThreePlayers.Vehicle(s, saburo, "Gamma");
                // Saburo's FUNNY gives Beta one heart before Taro does anything.
                s.Vehicles[beta].Reactions[saburo] = new System.Collections.Generic.HashSet<string> { "FUNNY" };
                ThreePlayers.Start(game, taro);

                game.Run("tap UI/MenuBar/RaderButton", "wait 1");
                var raders = SingletonMonoBehaviour<ApiRaderManager>.Instance;
                Assert.Equal(eSCENETYPE.BILMO_RADER, Scene);
                // The radar lists all three vehicles, Taro's own included, in the reverse of their
                // creation order.
                Assert.Equal(new[] { gamma, beta, alpha }, raders.raderObjList.Select(v => v.GetComponent<Mobilmo>().mobilmoId));
                for (int i = 0; i < 3; i++)
                {
                    Assert.Equal(raders.raderArea, raders.raderObjList[i].transform.parent);
                    // Each vehicle is parented to raderArea and sits at the x and y of the slot
                    // with the same index; z is dropped by the Vector2 cast.
                    Assert.Equal((Vector2)raders.raderAreaPos[i].localPosition, (Vector2)raders.raderObjList[i].transform.localPosition);
                }

                // Index 1 is Beta, following the order checked above.
                TouchVehicle(game, raders.raderObjList[1]);
                Assert.Equal(beta, raders.selectedModId);
                Assert.Equal("Beta", Shown("UI/Dna/MobilmoName"));
                Assert.Equal("Jiro", Shown("UI/Dna/UserName"));
                // "1" is Saburo's FUNNY alone.
                Assert.Equal("1", Shown("UI/Dna/HeartCount"));
                // While the DNA view is open, the other radar vehicles are hidden.
                Assert.False(raders.raderObjList[0].activeSelf);

                // The first heart tap opens the reaction panel, Like and Cute are switched on, and
                // the second heart tap sends them.
                game.Run("tap UI/Dna/HeartButton", "wait 0.5", "tap UI/Dna/ReactionPanel/Like", "tap UI/Dna/ReactionPanel/Cute", "tap UI/Dna/HeartButton", "wait 0.5");
                Assert.Equal(new[] { "CUTE", "LIKE" }, Mine(s, beta, taro));
                // 3 = Saburo's FUNNY + Taro's LIKE and CUTE.
                Assert.Equal("3", Shown("UI/Dna/HeartCount"));

                // The second send: the reply turned LIKE and CUTE back on; CUTE is taken off.
                var reactions = SingletonMonoBehaviour<ApiReactionManager>.Instance;
                game.Run("tap UI/Dna/HeartButton", "wait 0.5");
                // FUNNY stays off because it is Saburo's reaction, not Taro's.
                Assert.True(reactions.LIKEBtn.isOn && reactions.CUTEBtn.isOn && !reactions.FUNNYBtn.isOn);
                game.Run("tap UI/Dna/ReactionPanel/Cute", "tap UI/Dna/HeartButton", "wait 0.5");
                Assert.Equal(new[] { "LIKE" }, Mine(s, beta, taro));
                // Taking CUTE off leaves Saburo's FUNNY + Taro's LIKE = 2.
                Assert.Equal("2", Shown("UI/Dna/HeartCount"));

                game.Run("tap UI/Rader/DnaCloseButton", "wait 0.5");
                // Closing the DNA view brings every radar vehicle back.
                Assert.True(raders.raderObjList.All(v => v.activeSelf));
                Assert.False(Player.FindPath("UI/Dna").activeSelf);
                Assert.True(Player.FindPath("UI/Rader/Tabs").activeSelf);

                // Left for My Page with a DNA open, the radar comes back with its tabs and takes a touch.
                TouchVehicle(game, raders.raderObjList[1]);
                // The DNA view is left open on purpose before going to My Page and back.
                game.Run("tap UI/MenuBar/MyPageButton", "wait 2", "tap UI/MenuBar/RaderButton", "wait 1");
                Assert.True(Player.FindPath("UI/Rader/Tabs").activeSelf);
                // Index 0 is Gamma, the newest vehicle.
                TouchVehicle(game, raders.raderObjList[0]);
                Assert.Equal("Gamma", Shown("UI/Dna/MobilmoName"));
            }
        }

        // Nothing toggled sends nothing; the toggles show the user's own reactions from the reply; each
        // send posts the five toggles of that moment, whatever earlier sends left.
        [Fact]
        public void ReactionRules()
        {
            using (var game = new GameHarness())
            {
                var s = game.Server.Store;
                int taro = AddUser(s, "Taro", "device-taro").Id, jiro = AddUser(s, "Jiro").Id;
                ThreePlayers.Vehicle(s, taro, "Alpha");
                int beta = ThreePlayers.Vehicle(s, jiro, "Beta"), delta = ThreePlayers.Vehicle(s, jiro, "Delta");
                // Delta starts with Taro's COOL and AMAZING, so its toggles should come back from
                // the reply already on.
                s.Vehicles[delta].Reactions[taro] = new System.Collections.Generic.HashSet<string> { "COOL", "AMAZING" };
                ThreePlayers.Start(game, taro);
                game.Run("tap UI/MenuBar/RaderButton", "wait 1");
                var raders = SingletonMonoBehaviour<ApiRaderManager>.Instance;
                var reactions = SingletonMonoBehaviour<ApiReactionManager>.Instance;
                // Reads the private reactionNewJson by reflection; it stays null until a reaction
                // body is posted.
                var posted = typeof(ApiReactionManager).GetField("reactionNewJson", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

                // Here the radar order is Delta, Beta, Alpha, so index 1 is Beta.
                TouchVehicle(game, raders.raderObjList[1]);
                Assert.Equal(beta, raders.selectedModId);
                // Opening and closing the panel with nothing toggled must post nothing and store
                // nothing.
                game.Run("tap UI/Dna/HeartButton", "wait 0.5", "tap UI/Dna/HeartButton", "wait 0.5");
                Assert.Empty(s.Vehicles[beta].Reactions);
                Assert.Null(posted.GetValue(reactions));
                Assert.Equal("0", Shown("UI/Dna/HeartCount"));
                game.Run("tap UI/Rader/DnaCloseButton", "wait 0.5");

                TouchVehicle(game, raders.raderObjList[0]);
                Assert.Equal(delta, raders.selectedModId);
                Assert.Equal("2", Shown("UI/Dna/HeartCount"));
                // The toggles are listed in the order FUNNY, AMAZING, CUTE, COOL, LIKE; only
                // AMAZING and COOL are on, from Taro's stored pair.
                Assert.Equal(new[] { false, true, false, true, false },
                    new[] { reactions.FUNNYBtn, reactions.AMAZINGBtn, reactions.CUTEBtn, reactions.COOLBtn, reactions.LIKEBtn }.Select(t => t.isOn));
                // Amazing is switched off and Funny on, so COOL and FUNNY remain.
                game.Run("tap UI/Dna/HeartButton", "wait 0.5", "tap UI/Dna/ReactionPanel/Amazing", "tap UI/Dna/ReactionPanel/Funny", "tap UI/Dna/HeartButton", "wait 0.5");
                Assert.Equal(new[] { "COOL", "FUNNY" }, Mine(s, delta, taro));
                var body = JsonNode.Parse((string)posted.GetValue(reactions)).AsObject();
                Assert.Equal(delta, (int)body["mobilityId"]);
                Assert.Equal(taro, (int)body["userId"]);
                // The body carries all five types in toggle order, flg 1 for on and 0 for off, not
                // just the changed ones.
                Assert.Equal(new[] { "FUNNY:1", "AMAZING:0", "CUTE:0", "COOL:1", "LIKE:0" },
                    body["reactions"].AsArray().Select(r => (string)r["reactionType"] + ":" + (int)r["flg"]));
            }
        }
    }
}
