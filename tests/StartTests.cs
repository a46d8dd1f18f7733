/*
 * These xUnit tests drive the whole game through the host harness. `Play.Start`, `Play.ToTitle` or
 * `Play.ToMap` boot it and return a `Player`. `Player.Wait` and the `Play.Run` commands ("click",
 * "wait", "focus off") then advance simulated time or act on objects named by slash paths. The
 * tests assert on the singletons the game exposes, such as `Game.Instance`,
 * `AudioController.Instance` and `ProfilesController.Instance`. Within one test a fresh start may
 * follow an earlier one, and what the test checks afterwards reflects the newest start.
 */
using System;
using System.Linq;
using MelsaVo.Host;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace MelsaVo.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheSplashScreensThenTheTitleWithMusic()
        {
            // The timeline is cumulative: first splash at 1 s, second splash at 3 s, title scene
            // with music at 7 s.
            Player player = Play.Start();
            player.Wait(1);
            Assert.Equal("en", Game.Instance.Language);
            Assert.Equal("Melsa and Vo", Play.WindowTitle);
            Assert.NotNull(Play.Active("Splash 1"));
            player.Wait(2);
            Assert.Null(Play.Active("Splash 1"));
            Assert.NotNull(Play.Active("Splash 2"));
            player.Wait(4);
            Assert.Equal(Scenes.Title, ScenesController.GetActiveSceneName());
            Assert.Null(Play.Active("Splash Screens"));
            Assert.Null(Play.Active("Loading"));
            Assert.Contains("Game Name \"Melsa and Vo: Solitaire Tales\"", player.Show());
            // The title plays the first entry of `Tracks` and loops forest sounds as the separate
            // extra sound.
            Assert.Same(AudioController.Instance.Tracks[0], AudioController.Instance.CurrentTrack);
            Assert.True(AudioController.Instance.CurrentTrack.Source.isPlaying);
            Assert.Equal(AudioKey.ForestSounds, AudioController.Instance.ExtraSound.Key);
            Assert.True(AudioController.Instance.ExtraSound.Source.isPlaying);
            // At 92 s the first track must have been replaced by another track that is playing, so
            // music moves on by itself after a track ends.
            player.Wait(85);
            Assert.NotSame(AudioController.Instance.Tracks[0], AudioController.Instance.CurrentTrack);
            Assert.True(AudioController.Instance.CurrentTrack.Source.isPlaying);
        }

        [Fact]
        public void GameXmlChoosesTheLanguageOrTheSystemsOneWithAutoLocalization()
        {
            // Both variables are saved so the finally block can restore them and later tests see
            // the machine's real locale.
            string lang = Environment.GetEnvironmentVariable("LANG"), all = Environment.GetEnvironmentVariable("LC_ALL");
            try
            {
                // In POSIX locale lookup `LC_ALL` takes precedence over `LANG`, so it is cleared
                // to let `LANG` decide the system language.
                Environment.SetEnvironmentVariable("LC_ALL", null);
                Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
                // With `autoLocalization` true the system language wins over the XML's "en".
                // Waiting 7 s reaches the title, where the Play label exists.
                Play.Start(gameXml: "<Game language=\"en\" autoLocalization=\"true\" />").Wait(7);
                Assert.Equal("ru", Game.Instance.Language);
                Assert.Equal("Мелса и Во", Play.WindowTitle);
                Assert.Equal("Играть", Play.Text("Play/Label"));

                // Japanese has no translation here, so auto localization falls back to English
                // rather than to the XML's "ru".
                Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
                Play.Start(gameXml: "<Game language=\"ru\" autoLocalization=\"true\" />").Wait(0.1f);
                Assert.Equal("en", Game.Instance.Language);

                // With `autoLocalization` false the XML language is kept whatever `LANG` says.
                Play.Start(gameXml: "<Game language=\"ru\" autoLocalization=\"false\" />").Wait(0.1f);
                Assert.Equal("ru", Game.Instance.Language);
            }
            finally
            {
                // Passing null removes a variable, so one that was unset before the test ends up
                // unset again.
                Environment.SetEnvironmentVariable("LANG", lang);
                Environment.SetEnvironmentVariable("LC_ALL", all);
            }
        }

        [Fact]
        public void LocalizatorFallsBackToEnglishAndReplacesMarks()
        {
            // German has no texts, which exercises the English fallback.
            Player player = Play.Start(gameXml: "<Game language=\"de\" autoLocalization=\"false\" />");
            player.Wait(0.1f);
            Assert.Equal("de", Game.Instance.Language);
            Assert.Equal("Play", Localizator.GetText("play_txt"));
            // Builds a Button object with a child Label, then attaches the module to the Button
            // with its serialized key and target text.
            TMP_Text label = Builder.Text("Label", Builder.Obj("Button"));
            Builder.Add<LocalizationModule>(label.transform.parent.gameObject, ("key", "play_txt"), ("localizableText", label));
            // One short wait lets the module run and write the translated text into the label.
            player.Wait(0.1f);
            Assert.Equal("Play", label.text);
            // An unknown key comes back unchanged as its own text.
            Assert.Equal("no_such_key", Localizator.GetText("no_such_key"));
            // The "%s" mark in the English text is replaced by "10".
            Assert.Equal("Opens at level 10", Localizator.GetRegexText("open_in_level_txt", "%s", "10"));
        }

        [Fact]
        public void ProfilesAreCreatedChosenAndComeBackAtTheNextStart()
        {
            // The same saves folder is passed to both starts, so the second one reads what the
            // first one wrote.
            string saves = Play.Temp();
            Player player = Play.ToTitle(saves: saves);
            Assert.Equal("", ProfilesController.Instance.CurrentProfile.ProfileData.Name);
            Assert.Equal(0.4f, AudioController.Instance.CurrentTrack.Source.volume, 3);
            // After these clicks the selected profile gets the default name "Player 2", and the
            // list marks the current entry with "> ".
            Play.Run(player, "click Profiles", "click Create", "click Create", "click Profile 2");
            Assert.Equal("Player 2", ProfilesController.Instance.CurrentProfile.ProfileData.Name);
            Assert.Equal("> Player 2", Play.Text("Profile 2/Name"));
            Assert.Equal(1, ProfilesController.Instance.CurrentProfile.GetCurrentLevel());
            Assert.Equal("Empty", Play.Text("Profile 3/Name"));
            // The assertion fixes the profile count at 4 after three more Create clicks.
            Play.Run(player, "click Create", "click Create", "click Create");
            Assert.Equal(4, ProfilesController.Instance.ProfilesData.ProfilesNames.Count);
            // These changes are made in code, not through the UI, yet the next start must restore
            // them without any explicit save call in the test.
            ProfilesController.Instance.CurrentProfile.AddCurrency(CurrencyTypes.Coins, 70);
            ProfilesController.Instance.CurrentProfile.IncreaseLevel();

            Play.ToTitle(saves: saves);
            Assert.Equal("Player 2", ProfilesController.Instance.CurrentProfile.ProfileData.Name);
            Assert.Equal(70, ProfilesController.Instance.CurrentProfile.GetCurrency(CurrencyTypes.Coins).Quantity);
            Assert.Equal(2, ProfilesController.Instance.CurrentProfile.GetCurrentLevel());
            Assert.Equal(4, ProfilesController.Instance.ProfilesData.ProfilesNames.Count);
        }

        [Fact]
        public void TitleMenuOpensItsWindowsAndScenes()
        {
            Player player = Play.ToTitle();
            // Each Next moves the scrollbar by 0.1: two clicks give 0.2, and two Previous clicks
            // return it to 0, where Previous is disabled.
            Play.Run(player, "click Extras", "click Wallpaper", "click Wallpaper Window/Next", "click Wallpaper Window/Next");
            Assert.Equal(0.2f, Play.Active("Wallpapers").GetComponent<Scrollbar>().value, 3);
            Assert.False(Play.Active("Wallpaper Window/Previous").GetComponent<ButtonState>().OnDisabled);
            Play.Run(player, "click Wallpaper Window/Previous", "click Wallpaper Window/Previous");
            Assert.Equal(0, Play.Active("Wallpapers").GetComponent<Scrollbar>().value, 3);
            Assert.True(Play.Active("Wallpaper Window/Previous").GetComponent<ButtonState>().OnDisabled);
            // One Right click brings page 2 to x = 0 and disables Right, so Authors has two pages.
            Play.Run(player, "click Wallpaper Window/Close", "click Authors", "click Right");
            Assert.Equal(0, Play.Active("Page 2").transform.localPosition.x);
            Assert.True(Play.Active("Authors Window/Right").GetComponent<ButtonState>().OnDisabled);
            Play.Run(player, "click Authors Window/Close", "click Stories");
            Assert.NotNull(Play.Active("Story 1"));
            // "wait 3" lets each scene transition finish before the scene name is checked.
            Play.Run(player, "click Stories Window/Close", "click Minigames", "click Minigame 1", "wait 3");
            Assert.Equal(Scenes.Minigame, ScenesController.GetActiveSceneName());
            Play.Run(player, "click Back", "wait 3", "click Awards", "wait 3");
            Assert.Equal(Scenes.Trophies, ScenesController.GetActiveSceneName());
            // Exit only sets `Quit` on the player; the Title scene stays loaded.
            Play.Run(player, "click Back", "wait 3", "click Exit");
            Assert.Equal(Scenes.Title, ScenesController.GetActiveSceneName());
            Assert.True(player.Quit);
        }

        [Fact]
        public void OptionsChangeTheVolumesThatAudioControllerUses()
        {
            Player player = Play.ToTitle();
            // Volumes move in steps of 0.1 from 0.5: Music + gives 0.6, two Sound - clicks give
            // 0.3.
            Play.Run(player, "click Options", "click Music +", "click Sound -", "click Sound -");
            ProfileData data = ProfilesController.Instance.CurrentProfile.ProfileData;
            Assert.Equal(0.6f, data.MusicVolumeValue, 3);
            Assert.Equal(0.3f, data.SoundVolumeValue, 3);
            // The track plays at 0.8 times the music setting and the extra sound at 0.6 times the
            // sound setting.
            Assert.Equal(0.8f * 0.6f, AudioController.Instance.CurrentTrack.Source.volume, 3);
            Assert.Equal(0.6f * 0.3f, AudioController.Instance.ExtraSound.Source.volume, 3);
            Assert.Equal(0.6f, Play.Active("Music Volume").GetComponent<Scrollbar>().value, 3);
            // Five more decrements from 0.3 would reach -0.2, but the value stops at 0.
            for (int i = 0; i < 5; i++)
                Play.Run(player, "click Sound -");
            Assert.Equal(0, data.SoundVolumeValue);
        }

        [Fact]
        public void TrophiesReachTheirGoalShowOnceAndAppearUnlocked()
        {
            Player player = Play.ToTitle();
            Profile profile = ProfilesController.Instance.CurrentProfile;
            // 15 points stay below the goal, so the trophy is not achieved and no window opens.
            profile.IncreaseTrophyQuanity(TrophiesTypes.TrophiesType2, 15);
            Assert.False(profile.GetTrophy(TrophiesTypes.TrophiesType2).Achieved);
            Assert.Null(Play.Active("Trophy Window"));
            profile.IncreaseTrophyQuanity(TrophiesTypes.TrophiesType2, 15);
            profile.IncreaseTrophyQuanity(TrophiesTypes.TrophiesType3, 100);
            profile.CheckAllTrophies();
            // 30 points were added, but `CurrentQuantity` stops at the goal of 20.
            Assert.Equal(20, profile.GetTrophy(TrophiesTypes.TrophiesType2).CurrentQuantity);
            Assert.True(profile.GetTrophy(TrophiesTypes.TrophiesType2).Achieved);
            // The first achieved trophy is on screen while the second waits in `TrophiesQueue`.
            Assert.Equal("Beginner", Play.Text("Trophy Window/Trophy/Name"));
            Assert.Equal(new[] { TrophiesTypes.TrophiesType3 }, TrophiesWindowsController.Instance.TrophiesQueue);
            // After 5.6 s the window moves on to the queued trophy.
            player.Wait(5.6f);
            Assert.Equal("Collector", Play.Text("Trophy Window/Trophy/Name"));
            Play.Run(player, "click Trophy Window/Close", "wait 0.6");
            Assert.Null(Play.Active("Trophy Window"));
            // Trophies that are already achieved are not queued again, so each one is shown only
            // once.
            profile.CheckAllTrophies();
            Assert.Empty(TrophiesWindowsController.Instance.TrophiesQueue);

            // On the Awards scene achieved trophies show their icon and locked ones show a lock.
            Play.Run(player, "click Awards", "wait 3");
            Assert.Null(Play.Active("Trophy 2/Lock"));
            Assert.NotNull(Play.Active("Trophy 2/Icon"));
            Assert.NotNull(Play.Active("Trophy 4/Lock"));
            Assert.Null(Play.Active("Trophy 4/Icon"));
            Assert.Equal("Reach 20 points of progress", Play.Text("Trophy 2/Description"));
            Play.Run(player, "click Back", "wait 3");
            Assert.Equal(Scenes.Title, ScenesController.GetActiveSceneName());
        }

        [Fact]
        public void LosingFocusOpensThePauseWindowThatPausesTheMusicAndBlocksClicks()
        {
            Player player = Play.Start();
            // Losing focus during the splash screens opens no pause window.
            Play.Run(player, "focus off");
            Assert.Null(Play.Active("Pause Window(Clone)"));
            player = Play.ToMap();
            // Two focus losses on the map still leave exactly one pause window.
            Play.Run(player, "click Skip", "click Tutorial Page/Skip", "click Group 1", "focus off", "focus off");
            Assert.Single(Engine.Roots, root => root.name == "Pause Window(Clone)");
            Assert.True(AudioController.Instance.CurrentTrack.Source.isPaused);
            // While the pause window is open, clicks on the map are blocked and the scene stays
            // Map.
            Play.Run(player, "click Level 1", "wait 3");
            Assert.Equal(Scenes.Map, ScenesController.GetActiveSceneName());
            // Closing the pause window clears `AnyWindowActive` and resumes the music.
            Play.Run(player, "click Pause Window(Clone)/Close");
            Assert.Null(Play.Active("Pause Window(Clone)"));
            Assert.False(Game.Instance.AnyWindowActive);
            Assert.True(AudioController.Instance.CurrentTrack.Source.isPlaying);
            Play.Run(player, "click Level 1", "wait 3");
            Assert.Equal(Scenes.Gameplay, ScenesController.GetActiveSceneName());
        }
    }
}
