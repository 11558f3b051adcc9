/*
 * Checks the shell around the pages: which language the texts appear in and which audio clips
 * play. ShownIn sets LANG before the game is built at My Page, then reads a dialog produced by
 * sending an empty contact form, the newest notice's title, and the first world-map area's name.
 * The language test restores LANG in a finally block even if an assert fails. The sound test
 * follows clip and lastPlayed names from the title through My Page into the world.
 */
using System;
using UnityEngine;
using Xunit;
using static Game.Tests.GameHarness;

namespace Game.Tests
{
    // J24 the texts in the system's language, J25 the clip that each sound event plays.
    public class ShellTests
    {
        // In that language: the contact form's dialog, the newest notice, and the first area's name
        // on the world map.
        static void ShownIn(string lang, string caption, string info, string notice, string area)
        {
            // LANG is set before AtMyPage so the game picks up the language at start.
            Environment.SetEnvironmentVariable("LANG", lang);
            using (var game = OtherPagesTests.AtMyPage())
            {
                var dialog = SingletonMonoBehaviour<UIManager>.Instance.dialog;
                // Sending the empty form raises the required-fields dialog whose title and text
                // are compared.
                game.Run("tap UI/MenuBar/OtherButton", "tap UI/Other/Contact", "tap UI/Contact/ScrollPanel/Dialog/Send");
                Assert.Equal(caption, dialog.TitleText.text);
                Assert.Equal(info, dialog.InfoText.text);

                game.Run("tap UI/Dialog/Panel/Ok", "tap UI/Contact/Close", "tap UI/MenuBar/NewsButton", "wait 1");
                Assert.Equal(notice, Shown("UI/News/Scroller/Cell 0/Title"));

                game.Run("tap UI/MenuBar/MyPageButton", "tap UI/MyPage/WorldButton", "wait 2", "tap UI/World/WorldMapButton", "wait 1");
                Assert.Equal(area, Shown("UI/WorldMap/AreaPoints/AreaPoint1/Unselected/Name"));
            }
        }

        [Fact]
        public void TextsAreInTheSystemLanguage()
        {
            // The previous LANG is kept so other tests see it unchanged.
            string was = Environment.GetEnvironmentVariable("LANG");
            try
            {
                ShownIn("ja_JP.UTF-8", "注意", "必須項目をすべて入力してください。", "メンテナンスのお知らせ", "ドーナツ平原");
                ShownIn("en_US.UTF-8", "Attention", "Please fill in all required fields.", "Maintenance", "Donuts Plain");
            }
            finally
            {
                Environment.SetEnvironmentVariable("LANG", was);
            }
        }

        [Fact]
        public void EachSoundEventPlaysItsClip()
        {
            using (var game = OtherPagesTests.AtTitle())
            {
                var audio = SingletonMonoBehaviour<AudioManager>.Instance.MainAudio;
                // The title's background clip is already set before the start tap.
                Assert.Equal("start_1", audio.clip.name);
                game.Run(TapStart);
                // lastPlayed holds the start tap's one-shot sound, while clip stays the background
                // track.
                Assert.Equal("Opening_Start_05", audio.lastPlayed.name);

                game.Run("wait 2");
                Assert.Equal("mypage_1", audio.clip.name);
                // Opening and closing Other must leave My Page's track set and still playing.
                game.Run("tap UI/MenuBar/OtherButton", "tap UI/Other/Close", "wait 1");
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);
                Assert.Equal("mypage_1", audio.clip.name);
                Assert.True(audio.isPlaying);

                game.Run("tap UI/MyPage/WorldButton", "wait 2");
                Assert.Equal("w1_donut_field_1", audio.clip.name);
                game.Run("tap UI/World/RecordButton");
                // The record button plays its own one-shot sound.
                Assert.Equal("World_Rec_Start_03", audio.lastPlayed.name);
            }
        }
    }
}
