/*
 * Registers each scene builder and prefab builder under its name, and holds the builders for the
 * Loader, Title and Trophies scenes. Loader builds the game-wide objects: game data, profiles,
 * audio, options, store, trophy popup, loading screen, splash screens and cheats, with the joker
 * store item handed on to Cheats. Title wires its buttons to TitleController and builds the
 * extras, stories, wallpaper, authors and minigames windows, while Trophies lays out twelve trophy
 * views. Builders are passed as delegates and run only when their scene or prefab is asked for, so
 * Register must run before the first load.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static MelsaVo.Host.Builder;

namespace MelsaVo.Host
{
    // The game's scenes and its one prefab, built in code as the scene files would hold them.
    public static partial class GameScenes
    {
        /// <summary>
        /// Nothing is built here. The comics lambdas fix the index and frame count: 3 frames for
        /// Comics 0 and 2 for Comics 1.
        /// </summary>
        public static void Register()
        {
            SceneManager.Register(Scenes.Loader, Loader);
            SceneManager.Register(Scenes.Title, Title);
            SceneManager.Register(Scenes.Trophies, Trophies);
            SceneManager.Register(Scenes.Map, Map);
            SceneManager.Register(Scenes.Gameplay, Gameplay);
            SceneManager.Register(Scenes.Minigame, Minigame);
            Resources.RegisterPrefab("Pause Window", PauseWindow);
            Resources.RegisterPrefab("Comics/Comics 0", root => ComicsPrefab(root, 0, 3));
            Resources.RegisterPrefab("Comics/Comics 1", root => ComicsPrefab(root, 1, 2));
        }

        /// <summary>
        /// Builds the Loader scene, which Player loads first; it holds Game, the controllers and
        /// the Cheats objects.
        /// </summary>
        private static void Loader()
        {
            List<TrophyData> trophies = new List<TrophyData>();
            // Trophy types 1 to 12 come from casting the loop counter. Type 1 needs 1 and every
            // other type needs i * 10, so type 2 needs 20 and type 12 needs 120.
            for (int i = 1; i <= 12; i++)
                trophies.Add(new TrophyData { Type = (TrophiesTypes)i, QuantityToGet = i == 1 ? 1 : i * 10, MinimumGetLevel = 1 });
            // comicsCount 2 matches the two comics prefabs registered above.
            Add<Game>(Obj("Game"), ("trophiesData", trophies), ("comicsCount", 2), ("skillsCount", 5),
                ("currencyDatas", new List<CurrencyData>
                {
                    new CurrencyData { Name = "Coins", Type = CurrencyTypes.Coins, Sprite = Art("Currency/Coins") },
                    new CurrencyData { Name = "Lolipop", Type = CurrencyTypes.Lolipop, Sprite = Art("Currency/Lolipop") }
                }));

            Profiles(Obj("Profiles Controller"));
            Audio(Obj("Audio Controller"));
            Options(Obj("Options Controller"));
            // Store returns the joker item, which Cheats gets below as jokerItem, so Store must
            // run before Cheats.
            StoreItem joker = Store(Obj("Store Controller"));
            TrophiesPopup(Obj("Trophies Popup"));
            Loading(Obj("Loading Screen"));

            GameObject splash = Obj("Splash Screens");
            Add<SplashScreensController>(splash, ("splashScreens", new List<GameObject>
            {
                Picture("Splash 1", splash, "Splash/Studio", false).gameObject,
                Picture("Splash 2", splash, "Splash/Game", false).gameObject
            }));

            GameObject cheats = Obj("Cheats");
            // The text key uses the second word of the name, lower-cased: "Cheats Map Window"
            // gives "cheats_map_txt". A name with no space would throw.
            TMP_Text CheatsWindow(string name) => Text(name, cheats, "cheats_" + name.Split(' ')[1].ToLowerInvariant() + "_txt", false);
            Add<Cheats>(cheats, ("mapWindowObject", CheatsWindow("Cheats Map Window").gameObject),
                ("gameplayWindowObject", CheatsWindow("Cheats Gameplay Window").gameObject),
                ("minigameWindowObject", CheatsWindow("Cheats Minigame Window").gameObject),
                ("tropheWindowObject", CheatsWindow("Cheats Trophies Window").gameObject),
                ("numberOfLevelsToOpen", 5), ("jokerItem", joker));
        }

        /// <summary>
        /// Builds the profiles window with four profile buttons plus Create and Close.
        /// </summary>
        private static void Profiles(GameObject root)
        {
            ProfilesController controller = root.AddComponent<ProfilesController>();
            Window window = Window<Window>("Profiles Window", root, "profiles_txt");
            List<TMP_Text> names = new List<TMP_Text>();
            for (int i = 0; i < 4; i++)
            {
                // A copy per iteration is needed: the lambda would otherwise capture the shared
                // loop variable, and every button would call ChooseProfile(4).
                int index = i;
                // Each name text is a child of its profile button, and names keeps profile order 0
                // to 3.
                names.Add(Text("Name", Button("Profile " + (i + 1), window.gameObject, () => controller.ChooseProfile(index)).gameObject));
            }
            Button("Create", window.gameObject, controller.CreateProfile, "create_profile_txt");
            Button("Close", window.gameObject, () => controller.EnableProfileWindow(false), "close_txt");
            Set(controller, ("profilesWindow", window), ("profilesNamesTexts", names));
        }

        /// <summary>
        /// Builds an AudioSource with a created clip for each track and sound, then hands both
        /// lists to AudioController by key.
        /// </summary>
        private static void Audio(GameObject root)
        {
            AudioObject Source(string name, AudioKey key, float seconds, float volume, bool loop = false)
            {
                AudioSource source = Obj(name, root).AddComponent<AudioSource>();
                // The sample count is seconds times 44100, with 2 channels at 44100 Hz. For
                // example, 0.2 seconds gives 8820 samples, and the int cast drops any fraction.
                source.clip = AudioClip.Create("Audio/" + name, (int)(seconds * 44100), 2, 44100, false);
                source.volume = volume;
                source.loop = loop;
                return new AudioObject { Key = key, Source = source };
            }
            List<AudioObject> tracks = new List<AudioObject> { Source("Title Theme", AudioKey.GameplayTrack1, 90, 0.8f) };
            // Gameplay Track i gets key GameplayTrack1 + i - 1, so Track 1 maps to GameplayTrack1
            // and Track 5 to the key four places later.
            for (int i = 1; i <= 5; i++)
                tracks.Add(Source("Gameplay Track " + i, AudioKey.GameplayTrack1 + i - 1, 120, 0.8f));
            // Only the Forest sound is created with loop set.
            List<AudioObject> sounds = new List<AudioObject>
            {
                Source("Click", AudioKey.Click1, 0.2f, 1),
                Source("Coin Lolipop", AudioKey.CurrencyMovingType1, 0.5f, 1),
                Source("Coin", AudioKey.CurrencyMovingType2, 0.5f, 1),
                Source("Trophy Achieved", AudioKey.TrophyAchieved, 1.5f, 1),
                Source("Level Won", AudioKey.LevelWon, 2, 1),
                Source("Level Lost", AudioKey.LevelLost, 2, 1),
                Source("Forest", AudioKey.ForestSounds, 60, 0.6f, true)
            };
            Add<AudioController>(root, ("tracks", tracks), ("sounds", sounds));
        }

        /// <summary>
        /// Builds the options window: each volume has a scrollbar and - and + buttons that call the
        /// controller with false or true.
        /// </summary>
        private static void Options(GameObject root)
        {
            OptionsController controller = root.AddComponent<OptionsController>();
            Window window = Window<Window>("Options Window", root, "options_txt");
            Text("Music", window.gameObject, "music_txt");
            Scrollbar music = Obj("Music Volume", window.gameObject).AddComponent<Scrollbar>();
            Button("Music -", window.gameObject, () => controller.ChangeMusicVolume(false));
            Button("Music +", window.gameObject, () => controller.ChangeMusicVolume(true));
            Text("Sound", window.gameObject, "sound_txt");
            Scrollbar sound = Obj("Sound Volume", window.gameObject).AddComponent<Scrollbar>();
            Button("Sound -", window.gameObject, () => controller.ChangeSoundVolume(false));
            Button("Sound +", window.gameObject, () => controller.ChangeSoundVolume(true));
            Button("Close", window.gameObject, () => controller.EnableOptionsWindows(false), "close_txt");
            Set(controller, ("optionsWindow", window), ("musicVolumeScrollbar", music), ("soundVolumeScrollbar", sound));
        }

        /// <summary>
        /// Builds the store window, its items, the coin hint, the buy confirmation window and the
        /// no-currency window, then returns the joker.
        /// </summary>
        private static StoreItem Store(GameObject root)
        {
            StoreController controller = root.AddComponent<StoreController>();
            Window window = Window<Window>("Store Window", root, "items_txt");
            // item is created before Set so its Buy method can be bound to the Buy button in the
            // same call.
            StoreItem Item(string name, int id, int level, int price)
            {
                GameObject go = Obj(name, window.gameObject);
                Picture("Icon", go, "Items/" + name);
                Text("Name", go, "item_" + id + "_name");
                StoreItem item = go.AddComponent<StoreItem>();
                Set(item, ("id", id), ("levelForEmerged", level), ("price", new Currency(CurrencyTypes.Coins, price)),
                    ("priceText", Text("Price", go)), ("buyButtonObject", Button("Buy", go, item.Buy, "buy_txt", true).gameObject),
                    ("purchasedTextObject", Text("Purchased", go, "purchased_txt", false).gameObject), ("openInLevelText", Text("Open In Level", go, null, false)));
                return item;
            }
            // Item 0 costs 100 at level 1. Items 1 to 4 use level i * 10 and price 100 + i * 100,
            // so item 4 comes at level 40 for 500 coins.
            List<StoreItem> items = new List<StoreItem> { Item("Item 0", 0, 1, 100) };
            for (int i = 1; i <= 4; i++)
                items.Add(Item("Item " + i, i, i * 10, 100 + i * 100));
            // The joker uses id -1, level 1 and price 300, and is added last, making six store
            // items.
            StoreItem joker = Item("Joker", -1, 1, 300);
            items.Add(joker);
            GameObject hint = Text("Not Enough Coins", window.gameObject, "not_enough_coins_txt", false).gameObject;
            // The hint text follows the trigger: ConditionMet shows it and ConditionNotMet hides
            // it. The trigger compares coins with 100 using Less.
            CurrencyDependenceTrigger trigger = Add<CurrencyDependenceTrigger>(Obj("Coins Check", window.gameObject),
                ("currencyType", CurrencyTypes.Coins), ("value", 100), ("booleanOperationType", BooleanOperationTypes.Less));
            trigger.ConditionMet.AddListener(() => hint.SetActive(true));
            trigger.ConditionNotMet.AddListener(() => hint.SetActive(false));
            Button("Close", window.gameObject, () => controller.EnableStoreWindow(false), "close_txt");

            BuyItemWindow buyWindow = Window<BuyItemWindow>("Buy Item Window", root, "buy_txt");
            Set(buyWindow, ("windowBodyText", Text("Body", buyWindow.gameObject)));
            // Yes confirms through the controller, while No only hides the buy window.
            Button("Yes", buyWindow.gameObject, () => controller.ConfirmBuyItem(true), "yes_txt");
            Button("No", buyWindow.gameObject, () => buyWindow.SetActive(false), "no_txt");

            Window noCurrency = Window<Window>("No Currency Window", root, "no_currency_txt");
            Button("OK", noCurrency.gameObject, () => controller.EnableNoCurrencyWindow(false), "ok_txt");

            Set(controller, ("storeWindow", window), ("storeItems", items), ("buyItemWindow", buyWindow), ("noCurrencyWindow", noCurrency));
            return joker;
        }

        /// <summary>
        /// Builds the trophy popup: one trophy view, a 0.5 second Disable clip and an event that
        /// moves on to the next trophy.
        /// </summary>
        private static void TrophiesPopup(GameObject root)
        {
            TrophiesWindowsController controller = root.AddComponent<TrophiesWindowsController>();
            GameObject popup = Obj("Trophy Window", root, false);
            Trophy trophy = TrophyView("Trophy", popup, (TrophiesTypes)1);
            Animator animator = popup.AddComponent<Animator>();
            // The clip's event carries the name "Disable", the same name given to the CustomEvent
            // below, whose MainEvent calls ShowNextTrophy.
            animator.AddClip("Disable", 0.5f, "EnableEventWithName", "Disable");
            AnimationEvents events = popup.AddComponent<AnimationEvents>();
            CustomEvent disable = Data<CustomEvent>(("name", "Disable"));
            disable.MainEvent.AddListener(controller.ShowNextTrophy);
            events.Events.Add(disable);
            TrophyWindow window = Add<TrophyWindow>(popup, ("trophy", trophy), ("animator", animator));
            // Close goes through RequstDisable on the window rather than deactivating the popup
            // directly.
            Button("Close", popup, window.RequstDisable, "close_txt");
            Set(controller, ("trophyWindow", window));
        }

        /// <summary>
        /// Used by both the popup and the Trophies scene: a frame icon, a lock picture, and name
        /// and description texts, starting in the BronzeIcons state.
        /// </summary>
        private static Trophy TrophyView(string name, GameObject parent, TrophiesTypes type)
        {
            GameObject go = Obj(name, parent);
            Image icon = Picture("Icon", go, "Trophies/Frame");
            GameObject lockImage = Picture("Lock", go, "Trophies/Lock").gameObject;
            return Add<Trophy>(go, ("type", type), ("throphyState", ThrophyState.BronzeIcons), ("mainImage", icon), ("lockImageObject", lockImage),
                ("nameText", Text("Name", go)), ("discriptionText", Text("Description", go)));
        }

        /// <summary>
        /// Builds the loading screen on its own Canvas. The Hide state is entered through the "Is
        /// Hide" transition, and its 0.3 second clip raises Disable.
        /// </summary>
        private static void Loading(GameObject root)
        {
            GameObject loading = Obj("Loading", root, false);
            Picture("Background", loading, "Loading/Background");
            Text("Label", loading, "loading_txt");
            Animator animator = loading.AddComponent<Animator>();
            animator.AddTransition("Is Hide", "Hide");
            animator.AddClip("Hide", 0.3f, "Disable");
            loading.AddComponent<AnimationEvents>();
            Add<LoadingScreen>(root, ("canvas", root.AddComponent<Canvas>()), ("animator", animator), ("loadingObject", loading),
                ("loadingText", Text("Dots", loading, null, false)));
        }

        /// <summary>
        /// Fills the pause prefab; Close calls Destroy on the WindowPause component.
        /// </summary>
        private static void PauseWindow(GameObject root)
        {
            WindowPause window = root.AddComponent<WindowPause>();
            Text("Title", root, "pause_txt");
            Button("Close", root, window.Destroy, "close_txt");
        }

        private static void Title()
        {
            GameObject root = Obj("Title");
            TitleController title = root.AddComponent<TitleController>();
            Picture("Background", root, "Title/Background");
            Text("Game Name", root, "game_name_txt");
            Button("Play", root, title.RequestPlay, "play_txt");
            Button("Awards", root, title.LoadAwards, "awards_txt");
            Button("Options", root, () => title.EnableOptionsWindow(true), "options_txt");
            Button("Profiles", root, () => title.EnableProfilesWindow(true), "profiles_txt");
            Button("Extras", root, () => title.EnableExtrasWindow(true), "extras_txt");
            Button("Exit", root, title.RequestExit, "exit_txt");

            Window extras = Window<Window>("Extras Window", root, "extras_txt");
            Window stories = Window<Window>("Stories Window", root, "stories_txt");
            Window wallpaper = Window<Window>("Wallpaper Window", root, "wallpaper_txt");
            GameObject minigames = Obj("Minigames Window", root, false);
            // Authors is a child of the extras window, not of root, and is opened and closed with
            // SetActive rather than through a controller call.
            GameObject authors = Obj("Authors Window", extras.gameObject, false);
            Button("Stories", extras.gameObject, () => title.EnableStorysWindow(true), "stories_txt");
            Button("Wallpaper", extras.gameObject, () => title.EnableWallpaperWindow(true), "wallpaper_txt");
            Button("Authors", extras.gameObject, () => authors.SetActive(true), "authors_txt");
            Button("Minigames", extras.gameObject, () => title.EnableMinigamesWindow(true), "minigames_txt");
            Button("Close", extras.gameObject, () => title.EnableExtrasWindow(false), "close_txt");

            // Two story pictures and ten wallpapers load by number, for example
            // "Wallpapers/Wallpaper 10".
            for (int i = 1; i <= 2; i++)
                Picture("Story " + i, stories.gameObject, "Stories/Story " + i);
            Button("Close", stories.gameObject, () => title.EnableStorysWindow(false), "close_txt");

            Scrollbar scrollbar = Obj("Wallpapers", wallpaper.gameObject).AddComponent<Scrollbar>();
            for (int i = 1; i <= 10; i++)
                Picture("Wallpaper " + i, scrollbar.gameObject, "Wallpapers/Wallpaper " + i);
            Scroll scroll = wallpaper.gameObject.AddComponent<Scroll>();
            // scroll exists before Set so its Prev and Next can be bound to the buttons passed in.
            Set(scroll, ("scrollbar", scrollbar), ("left", Button("Previous", wallpaper.gameObject, scroll.Prev)), ("right", Button("Next", wallpaper.gameObject, scroll.Next)));
            Button("Close", wallpaper.gameObject, () => title.EnableWallpaperWindow(false), "close_txt");

            GameObject page1 = Obj("Page 1", authors);
            Text("Authors Text", page1, "authors_page_1_txt");
            GameObject page2 = Obj("Page 2", authors);
            // Page 2 sits 1500 units to the right of page 1.
            page2.transform.localPosition = new Vector3(1500, 0, 0);
            Text("Authors Text", page2, "authors_page_2_txt");
            Authors authorsPages = authors.AddComponent<Authors>();
            authorsPages.page1 = page1;
            authorsPages.page2 = page2;
            authorsPages.left = Button("Left", authors, authorsPages.Left);
            authorsPages.right = Button("Right", authors, authorsPages.Right);
            Button("Close", authors, () => authors.SetActive(false), "close_txt");

            // The minigames window has its own LoaderController for the Minigame 1 button.
            LoaderController loader = minigames.AddComponent<LoaderController>();
            Button("Minigame 1", minigames, () => loader.LoadScene(Scenes.Minigame), "minigame_1_txt");
            Button("Close", minigames, () => title.EnableMinigamesWindow(false), "close_txt");

            Set(title, ("extraWindow", extras), ("storysWindow", stories), ("wallpaperWindow", wallpaper), ("minigamesWindowObject", minigames));
        }

        /// <summary>
        /// Lays out one view per trophy type, 1 to 12, the same types as Loader's trophy data; Back
        /// returns through LoadLastScene.
        /// </summary>
        private static void Trophies()
        {
            GameObject root = Obj("Trophies");
            TrophiesController controller = root.AddComponent<TrophiesController>();
            Text("Title", root, "awards_txt");
            for (int i = 1; i <= 12; i++)
                TrophyView("Trophy " + i, root, (TrophiesTypes)i);
            Button("Back", root, controller.LoadLastScene, "back_txt");
        }
    }
}
