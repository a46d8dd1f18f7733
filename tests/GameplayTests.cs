using MelsaVo.Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace MelsaVo.Tests
{
    public class GameplayTests
    {
        /// <summary>
        /// Read on each use, because every Player starts the game again with its own save folder
        /// and profile.
        /// </summary>
        private static Profile Profile => ProfilesController.Instance.CurrentProfile;

        /// <summary>
        /// The name of a loaded sprite is its Resources path, so a test can compare paths; the
        /// result is null when no sprite is set.
        /// </summary>
        private static string Sprite(string path) => Play.Active(path).GetComponent<Image>().sprite?.name;

        [Fact]
        public void GameplayShowsTheLevelsTableAndFinishingPassesTheLevel()
        {
            Player player = Play.ToMap(cheats: true);
            // The two Skip clicks close the first dialog and the tutorial page that open on a new
            // map.
            Play.Run(player, "click Skip", "click Tutorial Page/Skip", "click Group 1", "click Level 1", "wait 3");
            Assert.Equal("Textures/Gameplay/Background 1", Sprite("Gameplay/Background"));
            Assert.Equal("Textures/Gameplay/Table First Level", Sprite("Gameplay/Table"));
            Assert.NotNull(Play.Active("Seven of Spades/Shirt"));
            Assert.Null(Play.Active("Seven of Spades/Value"));
            Assert.NotNull(Play.Active("Ace of Hearts/Value"));
            Assert.NotNull(Play.Active("King of Diamonds/King"));
            Assert.Null(Play.Active("King of Diamonds/Queen"));
            Assert.Null(Play.Active("King of Diamonds/Jack"));

            // With cheats on, Keypad0 finishes the level; 0.4 s gives the Ace time to reach its
            // place while the King has not yet arrived.
            Play.Run(player, "key Keypad0", "wait 0.4");
            Assert.Equal(new Vector3(600, -300, 0), Play.Active("Ace of Hearts").transform.localPosition);
            Assert.NotEqual(new Vector3(600, -300, 0), Play.Active("King of Diamonds").transform.localPosition);
            // After two more seconds the game is back on the map, with three stars and level 2
            // opened.
            player.Wait(2);
            Assert.Equal(Scenes.Map, ScenesController.GetActiveSceneName());
            Assert.True(Profile.GetLevelData(1).IsPassed);
            Assert.Equal(3, Profile.GetLevelData(1).StarsCount);
            Assert.True(Profile.GetLevelData(2).IsAvailable);
            Assert.Equal(2, Profile.GetCurrentLevel());

            // Level 170 has background 5 and no table sprite, and level 171 moves on to background
            // 6.
            Profile.SetCurrentLevel(170);
            ScenesController.LoadScene(Scenes.Gameplay);
            player.Wait(0.1f);
            Assert.Equal("Textures/Gameplay/Background 5", Sprite("Gameplay/Background"));
            Assert.Null(Sprite("Gameplay/Table"));
            Profile.SetCurrentLevel(171);
            ScenesController.LoadScene(Scenes.Gameplay);
            player.Wait(0.1f);
            Assert.Equal("Textures/Gameplay/Background 6", Sprite("Gameplay/Background"));
        }

        [Fact]
        public void MinigameLabelsAreFoundByClickAndTheEndReturnsToTheMinigamesWindow()
        {
            Player player = Play.ToTitle(cheats: true);
            // Label 2 is clicked twice, but it is marked found only once.
            Play.Run(player, "click Extras", "click Minigames", "click Minigame 1", "wait 3", "click Label 2", "click Label 2");
            Assert.NotNull(Play.Active("Label 2/Found"));
            Assert.Null(Play.Active("Label 1/Found"));
            Assert.Equal(new[] { 0, 2 }, MinigameController.Instance.LabelIndices);
            Play.Run(player, "click Label 1", "wait 3");
            Assert.Equal(Scenes.Minigame, ScenesController.GetActiveSceneName());
            Play.Run(player, "key Keypad0", "wait 4");
            Assert.Equal(Scenes.Title, ScenesController.GetActiveSceneName());
            Assert.NotNull(Play.Active("Minigames Window"));
            Assert.NotNull(Play.Active("Extras Window"));
            Assert.False(Game.Instance.OpenMinigamesSelect);
            // MiniGamesComplite keeps the number of the finished minigame, here 1.
            Assert.Equal(new[] { 1 }, Profile.ProfileData.MiniGamesComplite);
        }

        [Fact]
        public void WithoutTheCheatsFileTheCheatsObjectIsGone()
        {
            Play.Start().Wait(0.1f);
            Assert.Null(Play.Active("Cheats"));
            Play.Start(cheats: true).Wait(0.1f);
            Assert.NotNull(Play.Active("Cheats"));
        }

        [Fact]
        public void CheatKeysAddCoinsPassLevelsGiveTheJokerAndTrophies()
        {
            Player player = Play.ToMap(cheats: true);
            // KeypadPlus adds 500 coins, and F1 toggles the cheats window on the map.
            Play.Run(player, "click Skip", "click Tutorial Page/Skip", "key KeypadPlus", "key F1");
            Assert.Equal(500, Profile.GetCurrency(CurrencyTypes.Coins).Quantity);
            Assert.NotNull(Play.Active("Cheats Map Window"));
            Play.Run(player, "key F1", "key Keypad1", "wait 1");
            Assert.Null(Play.Active("Cheats Map Window"));
            Assert.True(Profile.GetLevelData(1).IsPassed);
            Assert.Equal(2, Profile.GetMaximumAvailableLevel());
            // Keypad1 passes one level, so level 2 is the highest open one; Keypad5 opens five
            // more, up to 7.
            Play.Run(player, "key Keypad5", "wait 1");
            Assert.Equal(7, Profile.GetMaximumAvailableLevel());
            // Keypad7 in gameplay adds a joker without spending coins, so the count stays at 500.
            Play.Run(player, "click Continue", "wait 3", "key Keypad7");
            Assert.Equal(Scenes.Gameplay, ScenesController.GetActiveSceneName());
            Assert.Single(Profile.ProfileData.CollectedWildCards);
            Assert.Equal(500, Profile.GetCurrency(CurrencyTypes.Coins).Quantity);
            // Keypad0 on the map passes the levels up to 200, so Continue has nothing left to
            // open.
            Play.Run(player, "click Back", "wait 3", "key Keypad0", "wait 1");
            Assert.True(Profile.GetLevelData(200).IsPassed);
            Assert.Null(Play.Active("Continue"));

            // F9 grants every trophy and queues ten trophy windows.
            Play.Run(player, "key F9");
            Assert.All(Profile.ProfileData.TrophiesData, trophy => Assert.True(trophy.Achieved));
            Assert.Equal(10, TrophiesWindowsController.Instance.TrophiesQueue.Count);
        }
    }
}
