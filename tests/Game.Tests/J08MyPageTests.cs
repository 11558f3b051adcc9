/*
 * Drives the game through the harness from the title to My Page for a user whose vehicles are
 * seeded into the harness's server store, then taps, drags and types on the UI and checks both the
 * shown text and the store. Saved seeds the user and vehicles, and StartOnMyPage puts that user on
 * the device and taps through the title. Each test then acts on My Page. Logged captures stderr
 * around a run of commands so that Count can tell how many requests of one kind went out. Every
 * test creates its own GameHarness in a using block and disposes it at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.GameHarness;

namespace Game.Tests
{
    // J8 the My Page carousel, J9 rename, J10 delete, J22 profile settings, and their refusals: a user
    // with saved vehicles starts the game again and lands on My Page.
    public class MyPageTests
    {
        /// <summary>
        /// Path prefixes joined with control names such as "Name" or "NickName": Infos for the
        /// vehicle info texts on My Page, Setting for the profile settings controls.
        /// </summary>
        const string Infos = "UI/MyPage/Background/BilmoInfos/";
        const string Setting = "UI/Profile/UserSetting/";

        // The user "Tester" with the vehicles Car1, Car2, ... saved in that order.
        static Store.User Saved(GameHarness game, int vehicles)
        {
            // The user gets country 1 so that the settings test has a country to change from.
            var store = game.Server.Store;
            var user = AddUser(store, "Tester", "tester");
            user.CountryNo = 1;
            // For example, vehicles = 3 saves Car1, Car2 and Car3, and 0 saves none. Later tests
            // rely on ids following this order: Car1 gets 1, Car2 gets 2 and Car3 gets 3.
            for (int i = 1; i <= vehicles; i++)
                AddVehicle(store, user.Id, new System.Text.Json.Nodes.JsonObject { ["name"] = "Car" + i, ["corePartsName"] = "partsCube", ["corePartsScaleX"] = 1, ["corePartsScaleY"] = 1, ["corePartsScaleZ"] = 1, ["childPartsList"] = new JsonArray() });
            return user;
        }

        // The start with the user stored on the device (after the first start's downloads have begun),
        // through the title to My Page.
        static void StartOnMyPage(GameHarness game, Store.User user)
        {
            game.Run("frames 1");
            OnDevice(user);
            // The assert that follows stops a test early if the start ended on any scene other
            // than My Page.
            game.Run("wait 10", TapStart, "wait 3");
            Assert.Equal(eSCENETYPE.MYPAGE, Scene);
        }

        // What the game logs to stderr while the commands run: each request that it sends logs its URL or body.
        static string Logged(GameHarness game, params string[] commands)
        {
            // The old writer is restored in the finally block, so a command that throws does not
            // leave stderr redirected for the following code and tests.
            var was = Console.Error;
            var log = new StringWriter();
            Console.SetError(log);
            try { game.Run(commands); }
            finally { Console.SetError(was); }
            return log.ToString();
        }

        static int Count(string log, string part)
        {
            // Counts lines, not occurrences, so a line that names the part twice counts once; one
            // update request gives 1.
            return log.Split('\n').Count(line => line.Contains(part));
        }

        /// <summary>
        /// Checks the four My Page labels together: the vehicle's name, its two-digit number, its
        /// heart count and its medal count.
        /// </summary>
        static void AssertShown(string name, string number, string hearts, string medals)
        {
            Assert.Equal(name, Shown(Infos + "Name"));
            Assert.Equal(number, Shown(Infos + "Number"));
            Assert.Equal(hearts, Shown("UI/MyPage/Heart"));
            Assert.Equal(medals, Shown("UI/MyPage/Medal"));
        }

        [Fact]
        public void TheCarouselShowsEachVehicleWithItsNameNumberAndCounts()
        {
            using (var game = new GameHarness())
            {
                var user = Saved(game, 3);
                // Car2 is found by name rather than by id so that its reactions and prizes can be
                // set before the start.
                var car2 = game.Server.Store.Vehicles.Values.Single(v => (string)v.Body["name"] == "Car2");
                // One reacting user (99) with two reaction kinds gives Car2 a heart count of "2",
                // one in each of panel slots 0 and 4. The single prize gives a medal count of "1".
                car2.Reactions[99] = new HashSet<string> { "FUNNY", "LIKE" };
                car2.Prizes.Add(4);
                StartOnMyPage(game, user);

                // The carousel opens on the last saved vehicle, Car3 with number "03", and the
                // count reads 3 of a limit of 50.
                AssertShown("Car3", "03", "0", "0");
                Assert.Equal("03/50", Shown("UI/MyPage/MobilmoCount"));
                // Next steps back through older vehicles (Car3, then Car2, then Car1), and Prev
                // steps forward again.
                game.Run("tap UI/MyPage/Background/SwitchButtons/Next", "wait 1");
                AssertShown("Car2", "02", "2", "1");
                Assert.Equal("1", Shown("UI/MyPage/ReactionPanel/Reaction0"));
                Assert.Equal("1", Shown("UI/MyPage/ReactionPanel/Reaction4"));
                game.Run("tap UI/MyPage/Background/SwitchButtons/Next", "wait 1");
                AssertShown("Car1", "01", "0", "0");
                game.Run("tap UI/MyPage/Background/SwitchButtons/Prev", "wait 1");
                AssertShown("Car2", "02", "2", "1");

                // A flick to the left shows the next vehicle, to the right the previous one.
                game.Run("drag 500 600 200 600 0.3", "wait 1");
                AssertShown("Car1", "01", "0", "0");
                game.Run("drag 200 600 500 600 0.3", "wait 1");
                AssertShown("Car2", "02", "2", "1");
                // The manager's selected id follows the shown vehicle after flicks as well as
                // after taps.
                Assert.Equal(car2.Id, SingletonMonoBehaviour<MyPageManager>.Instance.SelectMoblityId);
            }
        }

        [Fact]
        public void RenameUpdatesTheVehicleAndMyPageShowsTheNewName()
        {
            using (var game = new GameHarness())
            {
                StartOnMyPage(game, Saved(game, 3));
                // Id 2 is Car2, the second vehicle saved; one Next from Car3 shows it.
                var car2 = game.Server.Store.Vehicles[2];
                game.Run("tap UI/MyPage/Background/SwitchButtons/Next", "wait 1");

                // The whole rename runs inside Logged, so exactly one update request must be
                // logged for one OK.
                string log = Logged(game, "tap UI/MyPage/NameEditButton", "type UI/NameEdit/NameInput Racer", "tap UI/NameEdit/OkButton", "wait 1");
                Assert.Equal(1, Count(log, "api/v1/mobility/update"));
                Assert.Equal("Racer", (string)car2.Body["name"]);
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);
                Assert.Equal("Racer", Shown(Infos + "Name"));
                Assert.Equal("02", Shown(Infos + "Number"));

                // A second rename, this time with a space in the name, again sends one request and
                // must leave the other two vehicles' names untouched.
                log = Logged(game, "tap UI/MyPage/NameEditButton", "type UI/NameEdit/NameInput Racer Two", "tap UI/NameEdit/OkButton", "wait 1");
                Assert.Equal(1, Count(log, "api/v1/mobility/update"));
                Assert.Equal("Racer Two", (string)car2.Body["name"]);
                Assert.Equal("Racer Two", Shown(Infos + "Name"));
                Assert.Equal(new[] { "Car1", "Car3" }, game.Server.Store.Vehicles.Values.Where(v => v != car2).Select(v => (string)v.Body["name"]).OrderBy(n => n));
            }
        }

        [Fact]
        public void DeleteRemovesTheShownVehicleFromTheList()
        {
            using (var game = new GameHarness())
            {
                StartOnMyPage(game, Saved(game, 3));
                var vehicles = game.Server.Store.Vehicles;
                // Two Nexts from Car3 reach Car1, the oldest vehicle.
                game.Run("tap UI/MyPage/Background/SwitchButtons/Next", "wait 1", "tap UI/MyPage/Background/SwitchButtons/Next", "wait 1");
                Assert.Equal("Car1", Shown(Infos + "Name"));

                // Delete first opens a confirmation panel that names the shown vehicle; only its
                // OK removes the vehicle.
                game.Run("tap UI/MyPage/DeleteButton", "wait 1");
                Assert.Equal("Car1", Shown("UI/MobilityDelete/Name"));
                game.Run("tap UI/MobilityDelete/OkButton", "wait 2");
                // Keys 2 and 3 remain, so the deleted Car1 had id 1.
                Assert.Equal(new[] { 2, 3 }, vehicles.Keys.OrderBy(k => k));
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);
                Assert.Equal("02/50", Shown("UI/MyPage/MobilmoCount"));
                string shown = Shown(Infos + "Name");
                // Which remaining vehicle is shown after the deletion is not pinned down, only
                // that it is one of the two left.
                Assert.Contains(shown, new[] { "Car2", "Car3" });

                // The vehicle now shown is the one deleted next.
                game.Run("tap UI/MyPage/DeleteButton", "wait 1", "tap UI/MobilityDelete/OkButton", "wait 2");
                var left = Assert.Single(vehicles.Values);
                Assert.NotEqual(shown, (string)left.Body["name"]);
                Assert.Equal((string)left.Body["name"], Shown(Infos + "Name"));
                Assert.Equal("01/50", Shown("UI/MyPage/MobilmoCount"));
            }
        }

        [Fact]
        public void ProfileSettingsStoreAndShowTheNewNameAndCountry()
        {
            using (var game = new GameHarness())
            {
                var user = Saved(game, 1);
                // A start value is set here so the test can check later that saving the profile
                // leaves the start point untouched.
                user.Start[0] = 25;
                StartOnMyPage(game, user);

                game.Run("tap UI/Profile/UserName", "wait 1");
                var setting = Player.FindPath("UI/Profile/UserSetting").GetComponent<UserSetting>();
                Assert.True(setting.gameObject.activeInHierarchy);
                // The country dropdown lists the store's country names in the store's order.
                Assert.Equal(game.Server.Store.Countries.Select(c => (string)c["countryName"]), setting.dropDown.options.Select(o => o.text));

                // Typing into Country picks the dropdown option with that text; the caption then
                // shows it.
                game.Run("type " + Setting + "NickName Speedy", "type " + Setting + "Country Canada");
                Assert.Equal("Canada", Shown(Setting + "Country/Caption"));
                game.Run("tap " + Setting + "OkButton", "wait 1");
                Assert.Equal("Speedy", user.Name);
                // Here Canada is dropdown index 3 and country number 4. The index is kept in
                // PlayerPrefs as DropValue, and the number is kept on the user.
                Assert.Equal(4, user.CountryNo);
                Assert.Equal(25, user.Start[0]);
                Assert.Equal("Speedy", Shown("UI/Profile/UserName"));
                Assert.Equal("Speedy", PlayerPrefs.GetString("userName"));
                Assert.Equal(3, PlayerPrefs.GetInt("DropValue"));
                Assert.False(setting.gameObject.activeInHierarchy);

                // The country alone: the name stays.
                game.Run("tap UI/Profile/UserName", "wait 1", "type " + Setting + "Country France");
                game.Run("tap " + Setting + "OkButton", "wait 1");
                Assert.Equal("Speedy", user.Name);
                Assert.Equal(6, user.CountryNo);
                Assert.Equal(25, user.Start[0]);
                Assert.Equal("Speedy", Shown("UI/Profile/UserName"));
                Assert.False(setting.gameObject.activeInHierarchy);

                // The name alone: the country chosen before stays.
                game.Run("tap UI/Profile/UserName", "wait 1", "type " + Setting + "NickName Zoom", "tap " + Setting + "OkButton", "wait 1");
                Assert.Equal("Zoom", user.Name);
                Assert.Equal(6, user.CountryNo);
            }
        }

        [Fact]
        public void TheLastVehicleAnNgWordAndATakenNameAreRefused()
        {
            using (var game = new GameHarness())
            {
                var store = game.Server.Store;
                var user = Saved(game, 1);
                // A second user named Taken makes that nickname already in use.
                AddUser(store, "Taken");
                StartOnMyPage(game, user);
                var dialog = SingletonMonoBehaviour<UIManager>.Instance.dialog;

                // With a single vehicle, deleting it is refused with a dialog, and the store still
                // holds the vehicle.
                game.Run("tap UI/MyPage/DeleteButton", "wait 1", "tap UI/MobilityDelete/OkButton", "wait 1");
                Assert.True(dialog.gameObject.activeInHierarchy);
                Assert.Equal(Localized(Localization.LocalizeKey.D000_Delete_Caption_Can_Not_Once), dialog.TitleText.text);
                Assert.Single(store.Vehicles);

                // The dialog is dismissed and the delete panel closed before the profile settings
                // are opened.
                game.Run("tap UI/Dialog/Panel/Ok", "tap UI/MobilityDelete/CloseButton", "wait 1", "tap UI/Profile/UserName", "wait 1");
                // A nickname that the game rejects as an NG word brings up its dialog and leaves
                // the stored name as Tester.
                game.Run("type " + Setting + "NickName shitcar", "tap " + Setting + "OkButton", "wait 1");
                Assert.True(dialog.gameObject.activeInHierarchy);
                Assert.Equal(Localized(Localization.LocalizeKey.D000_Ngword_Caption_Used), dialog.TitleText.text);
                Assert.Equal("Tester", user.Name);

                // A nickname held by another user brings up the duplication dialog; both the store
                // and the label keep the old name.
                game.Run("tap UI/Dialog/Panel/Ok", "type " + Setting + "NickName Taken", "tap " + Setting + "OkButton", "wait 1");
                Assert.True(dialog.gameObject.activeInHierarchy);
                Assert.Equal(Localized(Localization.LocalizeKey.D000_Nickname_Caption_Duplication), dialog.TitleText.text);
                Assert.Equal("Tester", user.Name);
                Assert.Equal("Tester", Shown("UI/Profile/UserName"));
            }
        }
    }
}
