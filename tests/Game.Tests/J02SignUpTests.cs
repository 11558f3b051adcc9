/*
 * Each test makes a GameHarness, drives it with script commands such as wait, tap and type through
 * Run, then checks the server store, PlayerPrefs and Scene. The first test signs up from the
 * title. The second signs up and then restarts twice to see where a returning user lands. The
 * third tries names that the register form must refuse.
 */
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameHarness;

namespace Game.Tests
{
    // J2 sign-up and J3 log-in again, from the title's start button.
    public class SignUpTests
    {
        const string Panel = "UI/Regis/NameCreate/UserNameCreator/NamePanel/";
        const string Input = Panel + "Input";
        const string Register = Panel + "Buttons/Register";

        static void Start(GameHarness game)
        {
            // TapStart comes from GameHarness through the static using, and the trailing wait
            // comes before any read of Scene.
            game.Run("wait 10", TapStart, "wait 2");
        }

        [Fact]
        public void SignUpStoresTheUserAndGoesOnToTheTutorial()
        {
            using (var game = new GameHarness())
            {
                Start(game);
                // With no user stored yet, the start lands on registration.
                Assert.Equal(eSCENETYPE.REGIS, Scene);
                game.Run("type " + Input + " Taro", "tap " + Register, "wait 1");

                // Assert.Single fails on zero users or on more than one, so a double registration
                // fails here too.
                var user = Assert.Single(game.Server.Store.Users.Values);
                Assert.Equal("Taro", user.Name);
                Assert.Equal(user.Id, PlayerPrefs.GetInt("userId"));
                Assert.Equal("Taro", PlayerPrefs.GetString("userName"));

                game.Run("wait 16");
                Assert.Equal("Taro", Shown("UI/Regis/SystemInput/NamePanel/NameText"));
                Assert.Equal("100", Shown("UI/Regis/SystemInput/InputPanel/Count"));
                Assert.True(SingletonMonoBehaviour<UIManager>.Instance.IsCirclesSave);
                Assert.Equal(eSCENETYPE.TUTORIAL, Scene);
            }
        }

        [Fact]
        public void SecondStartLoadsTheProfileAndResumesTheTutorialOrOpensMyPage()
        {
            using (var game = new GameHarness())
            {
                game.SignUp();
                var user = game.Server.Store.Users.Values.Single();
                // The points are set on the stored user, so the 12 reaches the game only through
                // the log-in after the restart; at 12 points the header is expected to read Rank
                // D.
                user.Points = 12;

                // Restart is called without commands here, so Start has to tap the title again.
                game.Restart();
                Start(game);
                var users = SingletonMonoBehaviour<ApiUserManager>.Instance;
                Assert.Equal(user.Id, users.loginedUserId);
                Assert.Equal("Taro", users._userNameText.text);
                Assert.Equal("Rank D", users._userRankText.text);
                Assert.Equal("Rank D", users._EmblemImage.sprite.name);
                Assert.Equal(eSCENETYPE.TUTORIAL, Scene);

                // The start goes to MYPAGE instead of the tutorial once the server holds a vehicle
                // and EndTutorial is 1.
                AddVehicle(game.Server.Store, user.Id, new System.Text.Json.Nodes.JsonObject { ["name"] = "Car", ["corePartsName"] = "partsCube", ["childPartsList"] = new JsonArray() });
                PlayerPrefs.SetInt("EndTutorial", 1);
                game.Restart();
                Start(game);
                Assert.Equal("Taro", SingletonMonoBehaviour<ApiUserManager>.Instance._userNameText.text);
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);
            }
        }

        [Fact]
        public void EmptyLongNgAndTakenNamesAreRefused()
        {
            using (var game = new GameHarness())
            {
                AddUser(game.Server.Store, "Hanako");
                Start(game);
                var trigger = Player.FindPath(Register).GetComponent<UnityEngine.EventSystems.EventTrigger>();
                var explain = Player.FindPath("UI/Regis/NameCreate/UserNameCreator/ExplainText").GetComponent<Text>();

                // Typing Jiro and then an empty string checks that an empty name turns the
                // register trigger off again.
                game.Run("type " + Input + " Jiro", "type " + Input);
                Assert.False(trigger.enabled);
                // A name of 21 characters is refused and shows the explanation fully opaque, while
                // one of 20 characters is accepted and hides it, so 20 is the longest name
                // allowed.
                game.Run("type " + Input + " " + new string('a', 21));
                Assert.False(trigger.enabled);
                Assert.Equal(1f, explain.color.a);
                game.Run("type " + Input + " " + new string('a', 20));
                Assert.True(trigger.enabled);
                Assert.Equal(0f, explain.color.a);

                var dialog = SingletonMonoBehaviour<UIManager>.Instance.dialog;
                game.Run("type " + Input + " bakaばか", "tap " + Register, "wait 1");
                Assert.True(dialog.gameObject.activeInHierarchy);
                Assert.Equal(Localized(Localization.LocalizeKey.D000_Ngword_Caption_Used), dialog.TitleText.text);
                Assert.Single(game.Server.Store.Users);

                // After the NG-word dialog is closed with Ok, the taken name is refused, no userId
                // is written and the scene stays on REGIS.
                game.Run("tap UI/Dialog/Panel/Ok", "type " + Input + " Hanako", "tap " + Register, "wait 1");
                Assert.True(dialog.gameObject.activeInHierarchy);
                Assert.Equal(Localized(Localization.LocalizeKey.D000_Nickname_Caption_Duplication), dialog.TitleText.text);
                Assert.Single(game.Server.Store.Users);
                Assert.False(PlayerPrefs.HasKey("userId"));
                Assert.Equal(eSCENETYPE.REGIS, Scene);
            }
        }
    }
}
