/*
 * Runs the game's first start with no user and checks the title in two stages: at 3 seconds it is
 * not complete and its start button is disabled; at 10 seconds every bundle named in
 * GameStart.BundleNames is in the data directory, and the title is complete, tappable and playing
 * start_1.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Game.Tests.GameHarness;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartDownloadsTheBundlesAndShowsTheTitle()
        {
            using (var game = new GameHarness())
            {
                game.Run("wait 3");
                var title = Player.FindPath("UI/Title").GetComponent<TitleAnimator>();
                Assert.Equal(eSCENETYPE.TITLE, Scene);
                Assert.False(title.IsComplete);
                Assert.False(title.StartButtonEvent.enabled);

                // 7 more seconds brings the total to 10, the same wait the other tests use for the
                // download.
                game.Run("wait 7");
                foreach (string name in GameStart.BundleNames)
                    Assert.True(File.Exists(Path.Combine(game.DataDir, name)), name);
                Assert.True(title.gameObject.activeInHierarchy);
                Assert.True(title.IsComplete);
                Assert.True(title.StartButtonEvent.enabled);
                Assert.Equal("start_1", SingletonMonoBehaviour<AudioManager>.Instance.MainAudio.clip.name);
            }
        }
    }
}
