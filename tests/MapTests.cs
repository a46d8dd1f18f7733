/*
 * Drives the map scene end to end: each test prepares the current profile on the title screen
 * through Play.ToMap, then clicks through groups, levels, dialogs, comics, the tutorial page and
 * the store by object path. It checks both the objects and texts on screen and the profile state
 * behind them. A null from Play.Active is how these tests check that something is hidden or gone.
 * Each test starts a new game with its own temporary save folder, so progress from one test does
 * not reach the next.
 */
using MelsaVo.Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace MelsaVo.Tests
{
    public class MapTests
    {
        /// <summary>
        /// Read again on each use, so it gives the profile of the game the running test started,
        /// not one kept from an earlier test.
        /// </summary>
        private static Profile Profile => ProfilesController.Instance.CurrentProfile;

        [Fact]
        public void MapShowsGroupsAndLevelsAndLoadsTheAvailableOnes()
        {
            // Level 1 gets the flags it later shows as Passed, with two stars. Level 2 is open but
            // not available, the split RuleTests checks through GetMaximumOpenLevel. Level 6 is
            // open and available but not passed.
            Player player = Play.ToMap(prepare: profile =>
            {
                profile.SetLevelData(1, 2, true, true, true);
                profile.SetLevelData(2, 0, true, false, false);
                profile.SetLevelData(6, 0, true, true, false);
            });
            // On a first visit the first dialog and then the tutorial page open over the map, so
            // both are skipped before the map can be clicked.
            Play.Run(player, "click Skip", "click Tutorial Page/Skip");
            Assert.NotNull(Play.Active("Group 1/Open"));
            Assert.NotNull(Play.Active("Group 2/Open"));
            Assert.NotNull(Play.Active("Group 3/Closed"));
            // The 2 comes from level 1, the only level in group 1 given stars.
            Assert.Equal("2", MapController.Instance.MapLevelGroups[0].NumberStars.text);
            Assert.True(MapController.Instance.ContinueButton.activeSelf);

            // Group 3 shows as Closed, so clicking it opens no levels window.
            Play.Run(player, "click Group 3");
            Assert.Null(Play.Active("Levels Window"));
            Play.Run(player, "click Group 1");
            Assert.Equal("Green Forest", Play.Text("Levels Window/Header"));
            Assert.NotNull(Play.Active("Level 1/Passed"));
            Assert.NotNull(Play.Active("Level 1/Star 2"));
            Assert.Null(Play.Active("Level 1/Star 3"));
            Assert.NotNull(Play.Active("Level 3/Closed"));

            // Level 2 is open but not available, so it brings up the lock window instead of
            // loading. After OK the test opens group 1 again, and "wait 3" gives the scene change
            // time to finish.
            Play.Run(player, "click Level 2");
            Assert.NotNull(Play.Active("Lock Level Window"));
            Play.Run(player, "click Lock Level Window/OK", "click Group 1", "click Level 1", "wait 3");
            Assert.Equal(Scenes.Gameplay, ScenesController.GetActiveSceneName());
            Assert.Equal(1, Profile.GetCurrentLevel());

            // Continue leads to level 6, the open and available level, not to level 1, which was
            // the last one played.
            Play.Run(player, "click Back", "wait 3", "click Continue", "wait 3");
            Assert.Equal(Scenes.Gameplay, ScenesController.GetActiveSceneName());
            Assert.Equal(6, Profile.GetCurrentLevel());
        }

        [Fact]
        public void NewWorldOpensWithItsAnimationWhenItsFirstLevelOpens()
        {
            // Opening level 41 starts the second world. While its opening animation runs, the map
            // is blocked and counts as showing a window; two seconds later the blocker is gone.
            Player player = Play.ToMap(prepare: profile => profile.SetLevelData(41, 0, true, true, false));
            Assert.Equal(2, Profile.ProfileData.CurrentWorld);
            Assert.NotNull(Play.Active("Map/Blocker"));
            Assert.True(Game.Instance.AnyWindowActive);
            player.Wait(2);
            Assert.Null(Play.Active("Map/Blocker"));
            // MapLevelGroups is zero-based while object names count from 1, so index 8 is Group 9.
            // Indices 8 and 15 have played the Levels state, and 16 stays in ClosedLevel.
            Assert.Equal("Levels", MapController.Instance.MapLevelGroups[8].animator.CurrentState);
            Assert.Equal("Levels", MapController.Instance.MapLevelGroups[15].animator.CurrentState);
            Assert.Equal("ClosedLevel", MapController.Instance.MapLevelGroups[16].animator.CurrentState);
            Assert.NotNull(Play.Active("Group 9/Open"));
        }

        [Fact]
        public void FirstLevelDialogGoesOnByClickAndByItselfAndSkips()
        {
            // The lambda ignores the profile and only turns voice on, so the check after Skip that
            // no voice plays means something.
            Player player = Play.ToMap(prepare: profile => Game.Instance.voice = true);
            Assert.Equal("Vo, look! The forest path is open again.", Play.Text("Dialog Background/Text"));
            Assert.NotNull(Play.Active("Character M/Surprised"));
            Assert.Equal("CharacterMTalk", DialogsController.Instance.Animator.CurrentState);
            Play.Run(player, "click Background");
            Assert.Equal("Then let's lay out the cards and go!", Play.Text("Dialog Background/Text"));
            Assert.NotNull(Play.Active("Character V/Happy"));
            // A second click on the same line leaves it in place; only the 10.1 second wait moves
            // the dialog on by itself.
            Play.Run(player, "click Background");
            Assert.Equal("Then let's lay out the cards and go!", Play.Text("Dialog Background/Text"));
            player.Wait(10.1f);
            Assert.Equal("Each solved table takes us one step further.", Play.Text("Dialog Background/Text"));
            // After Skip, the voice source is sampled over 50 frames, so a clip that started a
            // frame late would still be caught.
            Play.Run(player, "click Skip");
            AudioSource voice = Play.Active("Dialog").GetComponent<AudioSource>();
            bool voiced = false;
            for (int i = 0; i < 50; i++)
            {
                player.Wait(Player.FrameTime);
                voiced |= voice.isPlaying;
            }
            Assert.False(voiced);
            Assert.Null(Play.Active("Dialog Background"));
            Assert.True(Profile.GetDialogsShowedStateWithId(0).Achieved);
            Assert.NotNull(Play.Active("Tutorial Page"));
        }

        [Fact]
        public void ComicsOfTheLevelOpensByItselfAndIsMarkedShown()
        {
            // Passing level 1 and moving the current level on makes comics 0 open by itself on
            // arrival at the map.
            Player player = Play.ToMap(prepare: profile =>
            {
                profile.SetLevelData(1, 3, true, true, true);
                profile.IncreaseLevel();
            });
            // The comics is an instantiated copy, hence the (Clone) suffix in every path under it.
            Assert.Equal("Once upon a time Melsa found an old deck of cards.", Play.Text("Comics 0(Clone)/Text"));
            Play.Run(player, "click Comics 0(Clone)/Next");
            Assert.Equal("The cards began to glow.", Play.Text("Comics 0(Clone)/Text"));
            Assert.Null(Play.Active("Comics 0(Clone)/Frame 1"));
            Assert.NotNull(Play.Active("Comics 0(Clone)/Frame 2"));
            Assert.Equal("We made it through the first table!", DialogsController.Instance.DialogText.text);
            // Three Next clicks pass the last frame. The one-second wait lets the comics close
            // before its shown state is checked, and the scene stays Map.
            Play.Run(player, "click Comics 0(Clone)/Next", "click Comics 0(Clone)/Next", "wait 1");
            Assert.True(Profile.GetComicsShowedStateWithId(0).Achieved);
            Assert.Null(Play.Active("Comics 0(Clone)"));
            Assert.Equal(Scenes.Map, ScenesController.GetActiveSceneName());
        }

        [Fact]
        public void TutorialPageOpensOnceGoesOnByClicksAndGivesItsTrophy()
        {
            Player player = Play.ToMap();
            // The short wait lets the tutorial page appear after the dialog is skipped. The page
            // is marked achieved as soon as step 1 shows.
            Play.Run(player, "click Skip", "wait 0.1");
            Assert.NotNull(Play.Active("Tutorial Page/Step 1"));
            Assert.True(Profile.GetTutorialPagesOnMapStatesWithId(0).Achieved);
            Play.Run(player, "click Background");
            Assert.NotNull(Play.Active("Tutorial Page/Step 2"));
            // Step 2 does not move on with a background click. It waits for the click on
            // Map/Items, which closes the page and grants the first trophy.
            Play.Run(player, "click Background");
            Assert.NotNull(Play.Active("Tutorial Page/Step 2"));
            Play.Run(player, "click Map/Items");
            Assert.Null(Play.Active("Tutorial Page"));
            Assert.True(Profile.GetTrophy(TrophiesTypes.TrophiesType1).Achieved);
            Assert.Equal("First steps", Play.Text("Trophy Window/Trophy/Name"));
            // Going back to the title and into the map again checks that the page does not open a
            // second time.
            Play.Run(player, "click Store Window/Close", "click Back", "wait 3", "click Play", "wait 3");
            Assert.Null(Play.Active("Tutorial Page"));
        }

        [Fact]
        public void StoreSellsItemsForEnoughCoinsAndAsksForMore()
        {
            // Item 0 costs 100, so 150 coins leave 50, and that brings up the Not Enough Coins
            // mark.
            Player player = Play.ToMap(prepare: profile => profile.AddCurrency(CurrencyTypes.Coins, 150));
            Play.Run(player, "click Skip", "click Tutorial Page/Skip", "click Map/Items");
            Assert.Equal("150", Play.Text("Coins Panel/Quantity"));
            Assert.Null(Play.Active("Not Enough Coins"));
            // Item 1 opens at level 10, so it has no Buy button yet.
            Assert.Equal("Opens\nat level 10 ", Play.Text("Item 1/Open In Level"));
            Assert.Null(Play.Active("Item 1/Buy"));
            Play.Run(player, "click Item 0/Buy");
            Assert.Equal("Buy for 100 coins?", Play.Text("Buy Item Window/Body"));
            Play.Run(player, "click Buy Item Window/Yes");
            Assert.Null(Play.Active("Buy Item Window"));
            // The store still counts as an open window after the buy dialog closes.
            Assert.True(Game.Instance.AnyWindowActive);
            Assert.Equal(50, Profile.GetCurrency(CurrencyTypes.Coins).Quantity);
            Assert.True(Profile.GetItemStateWithId(0).Achieved);
            Assert.NotNull(Play.Active("Item 0/Purchased"));
            Assert.Null(Play.Active("Item 0/Buy"));
            Assert.Equal("50", Play.Text("Coins Panel/Quantity"));
            Assert.NotNull(Play.Active("Not Enough Coins"));

            // A Joker costs more than the 50 coins left, so the No Currency Window opens instead
            // of the buy dialog.
            Play.Run(player, "click Joker/Buy");
            Assert.NotNull(Play.Active("No Currency Window"));
            Assert.Null(Play.Active("Buy Item Window"));
            Play.Run(player, "click No Currency Window/OK");

            // 50 + 1300 gives 1350 coins. Four Jokers leave 150, so each costs (1350 − 150) / 4 =
            // 300, and 150 is too little for a fifth.
            Profile.AddCurrency(CurrencyTypes.Coins, 1300);
            for (int i = 0; i < 4; i++)
                Play.Run(player, "click Joker/Buy", "click Buy Item Window/Yes");
            Assert.Equal(4, Profile.ProfileData.CollectedWildCards.Count);
            Assert.Equal(150, Profile.GetCurrency(CurrencyTypes.Coins).Quantity);
            Assert.False(Play.Active("Joker/Buy").GetComponent<Button>().interactable);
            Play.Run(player, "click Joker/Buy");
            Assert.Null(Play.Active("Buy Item Window"));
        }
    }
}
