using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameHarness;

namespace Game.Tests
{
    // J18: My Page's family tree of the selected vehicle, its encounter view with the rank from the
    // reply, and the lineage of one of its action parts.
    public class DnaTests
    {
        [Fact]
        public void FamilyTreeEncounterAndModuleLineage()
        {
            using (var game = new GameHarness())
            {
                var s = game.Server.Store;
                int taro = AddUser(s, "Taro", "device-taro").Id, jiro = AddUser(s, "Jiro").Id, saburo = AddUser(s, "Saburo").Id;
                s.UserOf(taro).Points = 9;
                int module = ThreePlayers.Module(s, jiro, taro);
                int beta = ThreePlayers.Vehicle(s, jiro, "Beta");
                int gamma = ThreePlayers.Vehicle(s, taro, "Gamma", beta);
                int deltas = ThreePlayers.Module(s, saburo);
                ThreePlayers.Vehicle(s, saburo, "Delta", gamma, deltas);
                ThreePlayers.Vehicle(s, saburo, "Echo", gamma);
                int zeta = ThreePlayers.Vehicle(s, jiro, "Zeta", 0, module);
                int alpha = ThreePlayers.Vehicle(s, taro, "Alpha", 0, module);
                ThreePlayers.Start(game, taro);
                var myPage = SingletonMonoBehaviour<MyPageManager>.Instance;
                Assert.Equal(gamma, myPage.CurrentMobility.GetComponent<Mobilmo>().mobilmoId);

                // The copy's family tree: each item loads its vehicle and shows its name and core, and
                // Delta its action part (fetched, not kept on this device) on the core.
                game.Run("tap UI/MyPage/DnaButton", "wait 1");
                Assert.Equal(eSCENETYPE.MOBILITY_DNA, Scene);
                var tree = Player.FindPath("UI/DnaFamilyTree").transform;
                Assert.Equal("Beta", Shown("UI/DnaFamilyTree/Parent/MobilityItem(Clone)/Name"));
                Assert.Equal("Gamma", Shown("UI/DnaFamilyTree/Self/MobilityItem(Clone)/Name"));
                var children = tree.Find("Children").GetComponentsInChildren<MobilityItemGo>();
                Assert.Equal(new[] { "Delta", "Echo" }, children.Select(c => c.transform.Find("Name").GetComponent<Text>().text));
                Assert.All(tree.GetComponentsInChildren<MobilityItemGo>(), item => Assert.NotNull(item.transform.Find("partsCube(Clone)")));
                Assert.Equal(deltas.ToString(), children[0].transform.Find("partsCube(Clone)/ModuleCenter/ModuleLeap/Module").GetComponent<Module>().m_moduleId);

                // The encounter of the next vehicle: the server counts it, the rank comes from the reply.
                game.Run("key Space", "wait 1", "tap UI/MyPage/Background/SwitchButtons/Next", "wait 1");
                Assert.Equal(alpha, myPage.CurrentMobility.GetComponent<Mobilmo>().mobilmoId);
                var users = SingletonMonoBehaviour<ApiUserManager>.Instance;
                Assert.Equal("Rank E", users._EmblemImage.sprite.name);
                game.Run("tap UI/MyPage/BilmoListButton", "wait 1");
                Assert.Equal(10, s.UserOf(taro).Points);
                Assert.Equal(taro, (int)s.Vehicles[alpha].Encounters.Single()["encountUserId"]);
                Assert.Equal("Rank D", users._EmblemImage.sprite.name);
                Assert.Equal("20", users._userRankupPointText.text);
                Assert.Equal("0", users._userPointText.text);
                Assert.Equal(0f, users._RankGageImage.fillAmount);
                Assert.Equal("Alpha", Shown("UI/Dna/MobilmoName"));
                Assert.True(Player.FindPath("UI/DnaFamilyTree/CloseButton").activeSelf);

                // The action part's lineage: the vehicles that use it, newest first; none left: the no-data text.
                game.Run("tap UI/Dna/Scroll/Content/OriginalArea/ModuleArea(Clone)", "wait 2");
                var users1 = Player.FindPath("UI/Dna/Scroll/Content/CobilmoArea").transform;
                Assert.Equal(new[] { "Alpha", "Zeta" }, Enumerable.Range(0, users1.childCount).Select(i => users1.GetChild(i).Find("Name").GetComponent<Text>().text));
                Assert.Equal(new[] { alpha, zeta }, users1.GetComponentsInChildren<Mobilmo>().Select(m => m.mobilmoId));
                var noData = Player.FindPath("UI/Dna/NoDataText").GetComponent<Text>();
                Assert.False(noData.enabled);
                s.Vehicles.Remove(alpha);
                s.Vehicles.Remove(zeta);
                game.Run("tap UI/Dna/Scroll/Content/OriginalArea/ModuleArea(Clone)", "wait 1");
                Assert.True(noData.enabled);

                game.Run("tap UI/DnaFamilyTree/CloseButton", "wait 0.5");
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);
                Assert.False(Player.FindPath("UI/Dna").activeSelf);
            }
        }
    }
}
