/*
 * Builds a game that has passed its first start and holds one user, Taro, with a single cube
 * vehicle registered on the device, then checks My Page's news, contact and Other pages against
 * the server store. AtTitle stops at the second start's title; AtMyPage taps start from there, and
 * ShellTests reuses both. The news test derives the expected list from the store's notices in the
 * current language. The contact test checks that an incomplete form only shows a dialog and that a
 * complete one reaches the store's Contacts. The last test opens each Other page, closes it, and
 * tries the back key on several screens.
 */
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static Game.Tests.GameHarness;

namespace Game.Tests
{
    using JsonObject = System.Text.Json.Nodes.JsonObject;

    // J20 news, J21 contact and J23 the other pages, from My Page's menu bar.
    public class OtherPagesTests
    {
        /// <summary>
        /// Path prefix shared by every field of the contact form.
        /// </summary>
        const string Form = "UI/Contact/ScrollPanel/Dialog/";

        // The game at My Page: a first start downloads the bundles, then a user with one vehicle who
        // has done the tutorial starts again and logs in.
        public static GameHarness AtMyPage()
        {
            var game = AtTitle();
            // The second start logs in straight to My Page, as the assert checks.
            game.Run(TapStart, "wait 2");
            Assert.Equal(eSCENETYPE.MYPAGE, Scene);
            return game;
        }

        // The same, at the title of the second start.
        public static GameHarness AtTitle()
        {
            var game = new GameHarness();
            // The first run, with no user on the device, downloads the bundles.
            game.Run("wait 10");
            var store = game.Server.Store;
            var user = AddUser(store, "Taro");
            // A minimal vehicle: a name, a cube core and no child parts.
            AddVehicle(store, user.Id, new JsonObject { ["name"] = "Car", ["corePartsName"] = "partsCube", ["childPartsList"] = new JsonArray() });
            OnDevice(user);
            game.Restart("wait 10");
            return game;
        }

        [Fact]
        public void NewsListsTheNoticesAndShowsTheTappedOne()
        {
            using (var game = AtMyPage())
            {
                game.Run("tap UI/MenuBar/NewsButton", "wait 1");
                Assert.Equal(eSCENETYPE.NEWS, Scene);
                // Expected list: the store's notices in the current language, ordered by the
                // createdAt text, largest string first.
                var notices = game.Server.Store.Notices.OfType<JsonObject>().Where(n => (int)n["lang"] == LocalizeManager.Instance.LanguageNo)
                    .OrderByDescending(n => (string)n["createdAt"]).ToList();
                Assert.Equal(notices.Count, Player.FindPath("UI/News/Scroller").transform.childCount);
                for (int i = 0; i < notices.Count; i++)
                {
                    // Only the text before the first space of createdAt is shown as the date.
                    Assert.Equal(((string)notices[i]["createdAt"]).Split(' ')[0], Shown("UI/News/Scroller/Cell " + i + "/Date"));
                    Assert.Equal((string)notices[i]["title"], Shown("UI/News/Scroller/Cell " + i + "/Title"));
                }

                // Tapping Cell 1 requires at least two notices in that language.
                game.Run("tap UI/News/Scroller/Cell 1", "wait 1");
                Assert.Equal(eSCENETYPE.NEWSDETAIL, Scene);
                Assert.Equal((string)notices[1]["title"], Shown("UI/NewsDetail/Title"));
                Assert.Equal(((string)notices[1]["createdAt"]).Split(' ')[0], Shown("UI/NewsDetail/Date"));
                Assert.Equal((string)notices[1]["notice"], Shown("UI/NewsDetail/Text"));

                // Space goes back from the detail to the list.
                game.Run("key Space");
                Assert.Equal(eSCENETYPE.NEWS, Scene);
            }
        }

        [Fact]
        public void ContactPostsTheFilledFormAndRefusesAnEmptyField()
        {
            using (var game = AtMyPage())
            {
                var dialog = SingletonMonoBehaviour<UIManager>.Instance.dialog;
                game.Run("tap UI/MenuBar/OtherButton", "tap UI/Other/Contact");
                Assert.Equal(eSCENETYPE.CONTACT, Scene);
                // The name field is filled in from the user's name.
                Assert.Equal("Taro", Shown(Form + "Name/InputField/Text"));

                // Mail is left empty, so Send shows the all-items dialog and nothing is posted.
                game.Run("type " + Form + "Text/InputField Where is the donut field?", "tap " + Form + "Send", "wait 0.5");
                Assert.True(dialog.gameObject.activeSelf);
                Assert.Equal(Localized(Localization.LocalizeKey.D000_Contact_All_Item), dialog.InfoText.text);
                Assert.Empty(game.Server.Store.Contacts);

                // Ok closes the dialog, the mail field is filled, and the form is sent again with
                // all three fields.
                game.Run("tap UI/Dialog/Panel/Ok", "type " + Form + "Mail/InputField taro@example.com", "tap " + Form + "Send", "wait 0.5");
                Assert.False(dialog.gameObject.activeSelf);
                var contact = Assert.Single(game.Server.Store.Contacts);
                Assert.Equal("taro@example.com", (string)contact["email"]);
                Assert.Equal("Taro", (string)contact["nickName"]);
                Assert.Equal("Where is the donut field?", (string)contact["text"]);
                Assert.True(Player.FindPath("UI/Contact/Toast").activeSelf);
                Assert.Equal(Localized(Localization.LocalizeKey.O050_Toast_Success), Shown("UI/Contact/Toast/Text"));

                // After 1.5 seconds the toast is gone and the form has closed back to the Other
                // page.
                game.Run("wait 1.5");
                Assert.False(Player.FindPath("UI/Contact/Toast").activeSelf);
                Assert.Equal(eSCENETYPE.OTHER, Scene);
            }
        }

        [Fact]
        public void EachOtherPageOpensAndGoesBack()
        {
            using (var game = AtMyPage())
            {
                game.Run("tap UI/MenuBar/OtherButton");
                Assert.Equal(eSCENETYPE.OTHER, Scene);
                // Each name is the button under UI/Other, the page's own path and the parent of
                // its Close button.
                var pages = new[]
                {
                    ("Privacy", eSCENETYPE.PRIVACY), ("Licenses", eSCENETYPE.LICENCES), ("Terms", eSCENETYPE.REGISTION),
                    ("About", eSCENETYPE.ABOUT), ("Contact", eSCENETYPE.CONTACT),
                };
                foreach (var (page, scene) in pages)
                {
                    game.Run("tap UI/Other/" + page);
                    Assert.Equal(scene, Scene);
                    Assert.True(Player.FindPath("UI/" + page).activeInHierarchy);
                    Assert.False(Player.FindPath("UI/Other").activeInHierarchy);
                    game.Run("tap UI/" + page + "/Close");
                    Assert.Equal(eSCENETYPE.OTHER, Scene);
                    Assert.False(Player.FindPath("UI/" + page).activeInHierarchy);
                }
                // The About page shows the Version text asset after a "VERSION : " prefix.
                Assert.Equal("VERSION : " + Resources.Load<TextAsset>("Text/Version").text, Shown("UI/About/Version"));

                game.Run("tap UI/Other/Privacy", "key Escape");
                Assert.Equal(eSCENETYPE.OTHER, Scene);
                // After one frame, a second Escape leaves the Other page for My Page.
                game.Run("frames 1", "key Escape");
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);

                // The back key on the build screens that My Page opens: the mode choice, a core choice, the action set.
                game.Run("tap UI/MenuBar/CreateButton", "wait 1", "key Escape", "wait 1");
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);
                game.Run("tap UI/MenuBar/CreateButton", "wait 1", "tap UI/CreateModeSelect/Select/ModuleButton", "wait 1", "key Escape", "wait 2");
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);
                // The action set screen also goes back to My Page on Escape.
                game.Run("tap UI/MyPage/ActionSetButton", "wait 2", "key Escape", "wait 2");
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);

                game.Run("tap UI/MenuBar/OtherButton", "tap UI/Other/Tutorial");
                Assert.Equal(eSCENETYPE.TUTORIAL, Scene);
                // Opening the tutorial from Other starts it at step 0 with the tutorial flag on.
                Assert.Equal(0, SingletonMonoBehaviour<TutorialManager>.Instance.m_sTutorialNum);
                Assert.True(SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial);
            }
        }
    }
}
