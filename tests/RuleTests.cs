/*
 * Checks game rules mostly without clicking: profile levels, currencies, items and trophies, scene
 * components, store receipts and perk saving. Each profile test starts a fresh game only to take
 * its new profile. The scene test builds its own scene in code with the Builder helpers, registers
 * it with SceneManager and loads it over the title screen. The numbers asserted here are the ones
 * the game works with: level ids 1 to 200, item ids 0 to 4, a trophy target of 30 and a default
 * music volume of 0.5.
 */
using System;
using System.Collections.Generic;
using MelsaVo.Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static MelsaVo.Host.Builder;

namespace MelsaVo.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// The returned Player is dropped; the game it started stays current, and the profile comes
        /// from that game.
        /// </summary>
        private static Profile NewProfile()
        {
            Play.Start();
            return ProfilesController.Instance.CurrentProfile;
        }

        [Fact]
        public void ProfileLevelsOpenInTurnAndStopAtTheLastLevel()
        {
            Profile profile = NewProfile();
            // Level ids run from 1 to 200, and ids outside that range give null.
            Assert.Null(profile.GetLevelData(0));
            Assert.Null(profile.GetLevelData(201));
            Assert.Equal(200, profile.GetLevelData(200).Id);
            Assert.True(profile.GetLevelData(1).IsAvailable);
            Assert.False(profile.GetLevelData(2).IsOpen);
            Assert.Equal(1, profile.GetCurrentLevel());

            // Marking level 3 open without making it available raises the maximum open level to 3
            // but leaves the maximum available at 1.
            profile.SetLevelData(3, 0, true, false, false);
            Assert.Equal(3, profile.GetMaximumOpenLevel());
            Assert.Equal(1, profile.GetMaximumAvailableLevel());

            // IncreaseLevel moves the current level on and makes the new one both open and
            // available.
            profile.IncreaseLevel();
            Assert.Equal(2, profile.GetCurrentLevel());
            Assert.True(profile.GetLevelData(2).IsOpen && profile.GetLevelData(2).IsAvailable);
            Assert.Equal(2, profile.GetMaximumAvailableLevel());

            // From 199, two increases stop at 200, the last level, rather than going past it.
            profile.SetCurrentLevel(199);
            profile.IncreaseLevel();
            profile.IncreaseLevel();
            Assert.Equal(200, profile.GetCurrentLevel());
            Assert.Equal(200, profile.GetMaximumAvailableLevel());
        }

        [Fact]
        public void MaximumCompleteLevelIsTheHighestPassedOneOfItsWorld()
        {
            Profile profile = NewProfile();
            // World ids are zero-based, and a world with no passed level gives null.
            Assert.Null(profile.GetMaxCompleteLevelInWorld(0));
            profile.SetLevelData(1, 3, true, true, true);
            profile.SetLevelData(2, 1, true, true, true);
            profile.SetLevelData(41, 2, true, true, true);
            // The highest id wins, not the most stars: level 2 with one star beats level 1 with
            // three. Level 41 falls in world 1.
            Assert.Equal(2, profile.GetMaxCompleteLevelInWorld(0).Id);
            Assert.Equal(41, profile.GetMaxCompleteLevelInWorld(1).Id);
            Assert.Null(profile.GetMaxCompleteLevelInWorld(2));
        }

        [Fact]
        public void NewProfileStartsEmptyAndKeepsOneCurrencyObjectOfEachType()
        {
            Profile profile = NewProfile();
            Currency coins = profile.GetCurrency(CurrencyTypes.Coins);
            Assert.Equal(0, coins.Quantity);
            profile.AddCurrency(CurrencyTypes.Coins, 30);
            profile.AddCurrency(CurrencyTypes.Lolipop, 5);
            // Adding currency updates the object GetCurrency returned earlier rather than
            // replacing it.
            Assert.Same(coins, profile.GetCurrency(CurrencyTypes.Coins));
            Assert.Equal(30, coins.Quantity);
            Assert.Equal(5, profile.GetCurrency(CurrencyTypes.Lolipop).Quantity);
            Assert.Equal(4, profile.GetItemStateWithId(4).Id);
            Assert.Null(profile.GetItemStateWithId(5));
            Assert.False(profile.GetComicsShowedStateWithId(1).Achieved);
            // The profile holds its own trophy object, not the one in Game.Instance.TrophiesData.
            Assert.NotSame(Game.Instance.TrophiesData[0], profile.GetTrophy(TrophiesTypes.TrophiesType1));
            Assert.Equal(0.5f, profile.ProfileData.MusicVolumeValue);
        }

        [Fact]
        public void AchievedTrophyGainsNoMoreProgress()
        {
            Profile profile = NewProfile();
            TrophyData trophy = profile.GetTrophy(TrophiesTypes.TrophiesType3);
            // Achieve fills the trophy to its target, 30 for this type. Once it is achieved,
            // IncreaseQuanity leaves the quantity alone, so the 5 set by hand stays.
            trophy.Achieve();
            Assert.Equal(30, trophy.CurrentQuantity);
            Assert.True(trophy.Achieved);
            trophy.CurrentQuantity = 5;
            trophy.IncreaseQuanity(10);
            Assert.Equal(5, trophy.CurrentQuantity);
        }

        [Fact]
        public void ScenePartsMoveCoinsFillBarsPlaceImpactsAndRaiseEvents()
        {
            Player player = Play.ToTitle();
            bool arrived = false, animationEvent = false;
            object clicked = "none";
            int triggered = 0;
            CurrencyMovingObject coin = null;
            FilledSizeBar bar = null;
            Impact impact = null;
            AnimationEvents animationEvents = null;
            List<GameObject> levels = new List<GameObject>();
            // The scene is built only when LoadScene runs, so the captured locals are filled in by
            // the time the wait returns.
            SceneManager.Register("Parts", () =>
            {
                GameObject root = Obj("Parts");
                // The root sits at x = 10, which the impact check below depends on.
                root.transform.localPosition = new Vector3(10, 0, 0);
                GameObject coinObject = Obj("Coin", root);
                coin = Add<CurrencyMovingObject>(coinObject, ("currentCurrency", new Currency(CurrencyTypes.Coins, 5)),
                    ("sprite", Art("Currency/Coins")), ("mainSpriteRenderer", coinObject.AddComponent<SpriteRenderer>()));
                GameObject barObject = Obj("Bar", root);
                bar = Add<FilledSizeBar>(barObject, ("rectTransform", barObject.transform), ("minimumSize", new Vector2(0, 10)),
                    ("maximumSize", new Vector2(100, 10)), ("maximumPosition", new Vector3(50, 0, 0)));
                impact = Obj("Impact", root).AddComponent<Impact>();
                animationEvents = Obj("Animated", root).AddComponent<AnimationEvents>();
                CustomEvent hit = Data<CustomEvent>(("name", "Hit"));
                hit.MainEvent.AddListener(() => animationEvent = true);
                animationEvents.Events.Add(hit);
                ColliderEvenets colliderEvents = Obj("Clickable", root).AddComponent<ColliderEvenets>();
                colliderEvents.OnMouseDownEvent.AddListener(data => clicked = data);
                ScrollRectMoverTrigger trigger = Add<ScrollRectMoverTrigger>(Obj("Trigger", root), ("onTriggerEnterColliderName", "Edge"));
                trigger.OnTriggerEnterEvent.AddListener(() => triggered++);
                for (int i = 0; i < 3; i++)
                    levels.Add(Obj("Level " + i, root));
                // Levels are laid out from startPosition by step, so level 2 lands at y = 100 + 2
                // × 50 = 200.
                Add<MapLevelsSpaceMaker>(Obj("Space Maker", root), ("startPosition", new Vector3(0, 100, 0)), ("step", new Vector3(0, 50, 0)), ("levelsObjects", levels));
                Obj("Edge", root).AddComponent<BoxCollider2D>();
                Obj("Wall", root).AddComponent<BoxCollider2D>();
            });
            SceneManager.LoadScene("Parts");
            player.Wait(0.1f);

            Assert.Equal(new Vector3(0, 200, 0), levels[2].transform.localPosition);

            // The move is asked to take 0.3 seconds, so the one-second wait covers it. At the end
            // the coin hides itself and calls back.
            coin.MoveTo(new Vector3(100, 0, 0), 0.3f, Vector3.one * 2, new Vector2(20, 20), () => arrived = true);
            Assert.Equal(AudioKey.CurrencyMovingType2, AudioController.Instance.CurrentSound.Key);
            Assert.True(coin.IsMove);
            player.Wait(1);
            Assert.True(arrived);
            Assert.False(coin.IsMove);
            Assert.False(coin.gameObject.activeSelf);
            Assert.True(Vector3.Distance(new Vector3(100, 0, 0), coin.transform.localPosition) <= 0.1f);

            // SetValue clamps 1.5 to 1, which gives the full maximumSize at once.
            bar.SetValue(1.5f);
            Assert.Equal(1, bar.CurrentValue);
            Assert.Equal(new Vector2(100, 10), bar.RectTransform.sizeDelta);
            // SetToValue animates. After 2.5 seconds the bar is halfway: (0 + 100) / 2 = 50 wide,
            // at half of maximumPosition, x = 25.
            bar.SetToValue(0.5f);
            player.Wait(2.5f);
            Assert.Equal(new Vector2(50, 10), bar.RectTransform.sizeDelta);
            Assert.Equal(new Vector3(25, 0, 0), bar.RectTransform.localPosition);

            // Without IsLocal the x given is a world value, so 50 minus the root's 10 gives local
            // 40. With IsLocal, the y of 7 is set as a local value.
            impact.SetPositionX(50);
            Assert.Equal(40, impact.transform.localPosition.x);
            impact.IsLocal = true;
            impact.SetPositionY(7);
            Assert.Equal(new Vector3(40, 7, 0), impact.transform.localPosition);

            animationEvents.EnableEventWithName("Hit");
            Assert.True(animationEvent);
            animationEvents.Disable();
            Assert.Null(Play.Active("Animated"));

            // The click passes null data to its listener, replacing the "none" set above.
            Play.Run(player, "click Clickable");
            Assert.Null(clicked);
            // Only a collider named Edge counts: the Wall contact adds nothing, so the count ends
            // at 1.
            Play.Active("Trigger").SendMessage("OnTriggerEnter2D", Play.Active("Wall").GetComponent<Collider2D>());
            Play.Active("Trigger").SendMessage("OnTriggerEnter2D", Play.Active("Edge").GetComponent<Collider2D>());
            Assert.Equal(1, triggered);
        }

        [Fact]
        public void GooglePlayReceiptIsReadToItsOrder()
        {
            // Payload is JSON inside a JSON string, and its json field is JSON inside that again,
            // so the escaping doubles at each level. FromJson has to read all three layers.
            string receipt = "{\"Store\":\"GooglePlay\",\"TransactionID\":\"GPA.3301-5555\",\"Payload\":"
                + "\"{\\\"json\\\":\\\"{\\\\\\\"orderId\\\\\\\":\\\\\\\"GPA.3301-5555\\\\\\\",\\\\\\\"productId\\\\\\\":\\\\\\\"coins_500\\\\\\\","
                + "\\\\\\\"purchaseTime\\\\\\\":1765440000000,\\\\\\\"purchaseState\\\\\\\":0}\\\",\\\"signature\\\":\\\"c2lnbmVk\\\"}\"}";
            GooglePurchase purchase = GooglePurchase.FromJson(receipt);
            Assert.Equal("GooglePlay", purchase.Store);
            Assert.Equal("c2lnbmVk", purchase.PayloadData.signature);
            Assert.Equal("GPA.3301-5555", purchase.PayloadData.JsonData.orderId);
            Assert.Equal("coins_500", purchase.PayloadData.JsonData.productId);
            // purchaseTime is above the int range, so it is read as a long.
            Assert.Equal(1765440000000, purchase.PayloadData.JsonData.purchaseTime);
        }

        [Fact]
        public void PerkKeepsItsLifeTimeAsText()
        {
            DateTime lifeTime = new DateTime(2026, 12, 11, 8, 30, 15);
            // Affect keeps its lifetime as text in day.month.year hours:minutes:seconds form.
            // Those two fields are all JsonUtility writes for it, and reading the JSON back must
            // give the same DateTime and active flag.
            Affect affect = new Affect(true, lifeTime);
            Assert.Equal(lifeTime, affect.GetLifeTime());
            Assert.Equal("{\"isActive\":true,\"lifeTimeInString\":\"11.12.2026 08:30:15\"}", JsonUtility.ToJson(affect));
            Affect copy = JsonUtility.FromJson<Affect>(JsonUtility.ToJson(affect));
            Assert.Equal(lifeTime, copy.GetLifeTime());
            Assert.True(copy.IsActive);
        }
    }
}
