/*
 * Builds the Map, Gameplay and Minigame scenes and the body of the comics prefab, each as a tree
 * of objects under one root whose controller gets its references through Set or through direct
 * field assignment. Map is the largest: it lays out five worlds of eight level groups on a scroll
 * area, then one levels window with five slots, the lock window, the blocker, scroll buttons and a
 * coins panel. It then calls Dialogs and Tutorial, which hook their events onto the map controller
 * and the Items button. Button lambdas and method groups are read only on click, so objects they
 * touch can be filled in after the button exists.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static MelsaVo.Host.Builder;

namespace MelsaVo.Host
{
    public static partial class GameScenes
    {
        /// <summary>
        /// Fills a comics prefab root. Frame pictures load from paths built from the comics index
        /// and a 1-based frame number, so index 1 with 2 frames loads "Comics/Comics 1 Frame 1" and
        /// "Comics/Comics 1 Frame 2". The Next button calls NextFrame on the same Comics component.
        /// </summary>
        private static void ComicsPrefab(GameObject root, int index, int frames)
        {
            Comics comics = root.AddComponent<Comics>();
            List<GameObject> frameObjects = new List<GameObject>();
            // The list keeps frame order with Frame 1 first; a frames value of 0 leaves it empty.
            for (int i = 1; i <= frames; i++)
                frameObjects.Add(Picture("Frame " + i, root, "Comics/Comics " + index + " Frame " + i, false).gameObject);
            Set(comics, ("index", index), ("mainWindow", root), ("frames", frameObjects), ("comicsText", Text("Text", root)));
            Button("Next", root, comics.NextFrame, "next_txt");
        }

        /// <summary>
        /// The controller, blocker and levelsWindow are made at the top because later sections and
        /// lambdas all refer to them.
        /// </summary>
        private static void Map()
        {
            GameObject root = Obj("Map");
            MapController controller = root.AddComponent<MapController>();
            Picture("Background", root, "Map/Background");

            // Clicking the blocker turns off the controller's black blocker and hides the levels
            // window in one step.
            GameObject blocker = Picture("Blocker", root, "UI/Blocker", false).gameObject;
            blocker.AddComponent<Window>();
            // levelsWindow is created before the blocker's button so the lambda can capture it;
            // its contents are added further down.
            GameObject levelsWindow = Obj("Levels Window", root, false);
            Button("Blocker", blocker, () =>
            {
                controller.EnableBlackUIBlocker(false);
                levelsWindow.SetActive(false);
            });

            // The Scrollbar, ScrollRectMover and Map components share one object, and the world
            // objects become its children.
            Scrollbar scrollbar = Obj("Map Scroll", root).AddComponent<Scrollbar>();
            scrollbar.gameObject.AddComponent<ScrollRectMover>();
            Map map = scrollbar.gameObject.AddComponent<Map>();
            List<MapLevelGroup> groups = new List<MapLevelGroup>();
            List<GameObject> worldObjects = new List<GameObject>();
            map.world = new List<MapWorld>();
            // Five worlds of eight groups each give group ids 1 to 40.
            for (int w = 1; w <= 5; w++)
            {
                GameObject worldObject = Obj("World " + w, scrollbar.gameObject);
                worldObjects.Add(worldObject);
                Text("Name", worldObject, "world_" + w + "_name");
                List<MapLevelGroup> worldGroups = new List<MapLevelGroup>();
                for (int g = 1; g <= 8; g++)
                {
                    // Ids run on across worlds: world 3, group 5 gives (3 - 1) * 8 + 5 = 21.
                    int id = (w - 1) * 8 + g;
                    ButtonState state = Button("Group " + id, worldObject, null);
                    GameObject go = state.gameObject;
                    // Groups zigzag upward: even groups sit at x 200, odd ones at x -200, and y is
                    // g * 100, so 100 to 800 within each world.
                    go.transform.localPosition = new Vector3(g % 2 == 0 ? 200 : -200, g * 100, 0);
                    MapLevelGroup group = go.AddComponent<MapLevelGroup>();
                    // group is declared inside the loop, so each listener opens the levels window
                    // for its own group. The listener runs only on click, after the fields below
                    // are filled.
                    state.GetComponent<Button>().onClick.AddListener(() => controller.EnableLCWindow(group));
                    group.Id = id;
                    group.OpenState = Picture("Open", go, "Map/Group Open").gameObject;
                    group.ClosedState = Picture("Closed", go, "Map/Group Closed").gameObject;
                    group.rectTransform = (RectTransform)go.transform;
                    group.NumberStars = Text("Stars", go, null, false);
                    group.animator = go.AddComponent<Animator>();
                    group.buttonState = state;
                    // Three passed-state sprites, in the order their paths name them: normal,
                    // hover, pressed.
                    group.sprites = new[] { Art("Map/Group Passed"), Art("Map/Group Passed Hover"), Art("Map/Group Passed Pressed") };
                    worldGroups.Add(group);
                }
                // groups gathers the groups of every world in id order for the controller, while
                // each MapWorld keeps only its own eight.
                groups.AddRange(worldGroups);
                MapWorld world = worldObject.AddComponent<MapWorld>();
                world.map = map;
                world.id = w;
                world.levelGroups = worldGroups;
                // map.world ends with the five worlds in order, world id 1 first.
                map.world.Add(world);
            }
            

            controller.header = Text("Header", levelsWindow);
            controller.levels = new List<MapLevel>();
            // The map has only one levels window with five slots, and every group button opens
            // this same window through EnableLCWindow.
            for (int i = 1; i <= 5; i++)
            {
                GameObject go = Obj("Level " + i, levelsWindow);
                go.AddComponent<Image>().sprite = Art("Map/Level");
                go.AddComponent<BoxCollider2D>();
                // The slot's ButtonState gets sprites for normal, hover, pressed and disabled; the
                // Image starts with the normal one.
                Add<ButtonState>(go, ("allowInteractable", true), ("normal", Art("Map/Level")), ("hover", Art("Map/Level Hover")),
                    ("pressed", Art("Map/Level Pressed")), ("disable", Art("Map/Level Disabled")));
                List<GameObject> stars = new List<GameObject>();
                // Three star pictures per slot, kept in order from Star 1 to Star 3.
                for (int s = 1; s <= 3; s++)
                    stars.Add(Picture("Star " + s, go, "Map/Star").gameObject);
                // Each MapLevel gets its own state pictures and stars, plus the shared levels
                // window and blocker.
                controller.levels.Add(Add<MapLevel>(go, ("lockLevelWindow", levelsWindow), ("uiBlocker", blocker),
                    ("closedStateObject", Picture("Closed", go, "Map/Level Closed").gameObject), ("openStateObject", Picture("Open", go, "Map/Level Open").gameObject),
                    ("availableStateObject", Picture("Available", go, "Map/Level Available", false).gameObject),
                    ("passedStateObject", Picture("Passed", go, "Map/Level Passed").gameObject), ("starsObjects", stars),
                    ("levelNumberTexts", new List<TMP_Text> { Text("Number", go) })));
            }
            controller.lcWindow = levelsWindow;
            controller.mapLevelGroups = groups;

            // lockWindow is declared before its OK button so the lambda can hide it.
            Window lockWindow = Window<Window>("Lock Level Window", root, "level_locked_txt");
            Button("OK", lockWindow.gameObject, () => lockWindow.SetActive(false), "ok_txt");

            // Five sheets match the five world objects passed as _picture. With a step of 0.25,
            // the positions 0, 0.25, 0.5, 0.75 and 1 cover them if each press moves one step.
            ScrollButton scroll = root.AddComponent<ScrollButton>();
            Set(scroll, ("_maxPicture", 5), ("_step", 0.25f), ("_leftOnSprite", Art("Map/Left On")), ("_leftOffSprite", Art("Map/Left Off")),
                ("_rightOnSprite", Art("Map/Right On")), ("_rightOffSprite", Art("Map/Right Off")), ("_picture", worldObjects.ToArray()), ("_scrollbar", scrollbar),
                ("_nextButton", Button("Scroll Next", root, scroll.NextSheet).GetComponent<Button>()),
                ("_pastButton", Button("Scroll Previous", root, scroll.PastSheet).GetComponent<Button>()));

            // worldPositions holds one offset per world, 1000 apart along y, in world order.
            Set(controller, ("scrollRectMover", scrollbar.GetComponent<ScrollRectMover>()), ("lockLevelWindow", lockWindow), ("blocker", blocker.GetComponent<Image>()),
                ("continueButton", Button("Continue", root, controller.OnClickContinue, "continue_txt").gameObject), ("shiftX", 300f),
                ("worldPositions", new List<Vector2> { new Vector2(0, 0), new Vector2(0, 1000), new Vector2(0, 2000), new Vector2(0, 3000), new Vector2(0, 4000) }));
            // The Items button is kept because the tutorial's second step waits for it.
            ButtonState items = Button("Items", root, () => controller.EnableItems(true), "items_txt");
            Button("Options", root, () => controller.EnableOptionsWindow(true), "options_txt");
            Button("Back", root, () => controller.LoadScene(Scenes.Title), "back_txt");

            GameObject coins = Obj("Coins Panel", root);
            Picture("Icon", coins, "Currency/Coins");
            Add<CurrencyPanel>(coins, ("type", CurrencyTypes.Coins), ("panelText", Text("Quantity", coins)));

            // Dialogs runs before Tutorial; its closing event calls the map controller's
            // CheckAvailableTutorial.
            Dialogs(root, controller);

            GameObject comicsParent = Obj("Comics", root);
            // The two settings load "Comics/Comics 0" and "Comics/Comics 1", which Register maps
            // to ComicsPrefab, so Register must have run before this scene is built.
            Add<ComicsController>(Obj("Comics Controller", root), ("parent", comicsParent), ("comicsSettings", new List<ComicsSettings>
            {
                Data<ComicsSettings>(("id", 0), ("world", 0), ("level", 2), ("autoEnable", true), ("mainObject", Resources.Load<GameObject>("Comics/Comics 0"))),
                Data<ComicsSettings>(("id", 1), ("world", 2), ("level", 41), ("autoEnable", true), ("mainObject", Resources.Load<GameObject>("Comics/Comics 1")))
            }));

            Tutorial(root, items);
        }

        /// <summary>
        /// Builds the dialog box under root: two characters with three emotion pictures each, two
        /// scripted pages, and the controller that plays them.
        /// </summary>
        private static void Dialogs(GameObject root, MapController map)
        {
            GameObject dialog = Obj("Dialog", root);
            DialogsController controller = dialog.AddComponent<DialogsController>();
            Image background = Picture("Dialog Background", dialog, "Dialogs/Background", false);
            List<CharackterEmoji> characters = new List<CharackterEmoji>();
            // The characters are the ids 'M' and 'V'. Each emotion picture loads from "Dialogs/" +
            // id + " " + emotion, for example "Dialogs/V Happy".
            foreach (char id in new[] { 'M', 'V' })
            {
                GameObject character = Obj("Character " + id, background.gameObject);
                List<EmojiElement> emotions = new List<EmojiElement>();
                foreach (EmojiType emoji in new[] { EmojiType.Normal, EmojiType.Happy, EmojiType.Surprised })
                    emotions.Add(new EmojiElement { EmojiIndex = emoji, CharacterEmotions = Picture(emoji.ToString(), character, "Dialogs/" + id + " " + emoji, false).gameObject });
                characters.Add(new CharackterEmoji { CharacterID = id, CharacterEmotions = emotions });
            }
            // Every step shares one background sprite and white colour; only the animation, text
            // key and emotion differ.
            DialogStep Step(DialogAnimations animation, string key, EmojiType emoji)
            {
                return new DialogStep(animation, key, 1, 10, true, false, emoji) { StepBackgroundSprite = Art("Dialogs/Background"), StepColor = Color.white };
            }
            // Page id 0 sets level 1 to Available, and page id 1 does the same for level 2.
            DialogPage first = Data<DialogPage>(("key", "level_1"), ("id", 0), ("levelIdToAvailable", 1), ("levelToAvailableState", LevelStates.Available), ("autoplay", true));
            first.DialogSteps.Add(Step(DialogAnimations.CharacterMTalk, "dialog_1_1", EmojiType.Surprised));
            first.DialogSteps.Add(Step(DialogAnimations.CharacterVTalk, "dialog_1_2", EmojiType.Happy));
            first.DialogSteps.Add(Step(DialogAnimations.CharacterMIdle, "dialog_1_3", EmojiType.Normal));
            DialogPage second = Data<DialogPage>(("key", "level_2"), ("id", 1), ("levelIdToAvailable", 2), ("levelToAvailableState", LevelStates.Available), ("autoplay", true));
            second.DialogSteps.Add(Step(DialogAnimations.CharacterVTalk, "dialog_2_1", EmojiType.Happy));
            second.DialogSteps.Add(Step(DialogAnimations.CharacterMTalk, "dialog_2_2", EmojiType.Normal));
            Set(controller, ("animator", dialog.AddComponent<Animator>()), ("backgroundImage", background), ("dialogText", Text("Text", background.gameObject)),
                ("skipButtonObject", Button("Skip", background.gameObject, controller.SkipDialog, "skip_txt").gameObject), ("characterEmoji", characters),
                ("dialogPages", new List<DialogPage> { first, second }), ("audio", dialog.AddComponent<AudioSource>()));
            controller.ClosingDialogEvent.AddListener(map.CheckAvailableTutorial);
        }

        /// <summary>
        /// Builds one tutorial page of two steps, each step an arrow and a text under the page
        /// object.
        /// </summary>
        private static void Tutorial(GameObject root, ButtonState items)
        {
            TutorialController controller = root.AddComponent<TutorialController>();
            GameObject pageObject = Obj("Tutorial Page", root, false);
            TutorialPage page = pageObject.AddComponent<TutorialPage>();
            TutorialStep Step(string name, string key)
            {
                GameObject go = Obj(name, pageObject, false);
                Picture("Arrow", go, "Tutorial/Arrow");
                Text("Text", go, key);
                return go.AddComponent<TutorialStep>();
            }
            // One shared event moves the page on. Step 1 fires it on a left mouse press, and step
            // 2 fires it when the Items button is used.
            ParameterizedEvent next = new ParameterizedEvent();
            next.AddListener(page.NextStep);
            TutorialStep first = Step("Step 1", "tutorial_1_1");
            first.LeftMouseButtonDownEvents.Add(next);
            TutorialStep second = Step("Step 2", "tutorial_1_2");
            // Step 2 lists the Items button built in Map among its objects.
            second.Objects.Add(items.GetComponent<Button>());
            second.ButtonEvents.Add(next);
            // The chained assignment gives both steps the same 30 no-action limit.
            first.MaxNoActionTime = second.MaxNoActionTime = 30;
            Set(page, ("id", 0), ("levelIdToAvailable", 1), ("pageSteps", new List<TutorialStep> { first, second }));
            // Closing the page calls the controller's GetTutorialAchievement.
            page.ClosePageEvent.AddListener(controller.GetTutorialAchievement);
            Button("Skip", pageObject, controller.Skip, "skip_txt");
            Set(controller, ("pages", new List<TutorialPage> { page }));
        }

        /// <summary>
        /// Builds the Gameplay scene: a background and table that change by level, four cards, a
        /// finish point and a Back button to Map.
        /// </summary>
        private static void Gameplay()
        {
            GameObject root = Obj("Gameplay");
            GameplayController controller = root.AddComponent<GameplayController>();
            Image background = Picture("Background", root, "Gameplay/Background 1");
            List<SpriteValueHolder> backgrounds = new List<SpriteValueHolder>();
            // Six backgrounds cover 40 levels each: i = 0 gives levels 1 to 40 with Background 1,
            // and i = 5 gives levels 201 to 240 with Background 6.
            for (int i = 0; i < 6; i++)
                backgrounds.Add(Data<SpriteValueHolder>(("minimumLevel", i * 40 + 1), ("maximumLevel", i * 40 + 40), ("background", Art("Gameplay/Background " + (i + 1)))));
            Add<BackgroundControllerSprites>(background.gameObject, ("bakcgroundImage", background), ("backgroundsData", backgrounds.ToArray()));
            Image table = Picture("Table", root, "Gameplay/Table");
            // The table keeps two sprites, keyed by the level strings "1" and "40".
            Add<BackgroundController>(table.gameObject, ("bakcgroundImage", table), ("keySpriteValues", new List<KeySpriteValue>
            {
                Data<KeySpriteValue>(("key", "1"), ("value", Art("Gameplay/Table First Level"))),
                Data<KeySpriteValue>(("key", "40"), ("value", Art("Gameplay/Table Boss")))
            }));

            List<GameplayCard> cards = new List<GameplayCard>();
            // Card adds each card to cards as it is made, so the list order is the call order
            // below. Its value picture path is the card name, for example "Cards/Ten of Clubs".
            GameplayCard Card(string name, bool faceUp, int x)
            {
                GameObject go = Obj(name, root);
                go.transform.localPosition = new Vector3(x, 0, 0);
                GameplayCard card = Add<GameplayCard>(go, ("isActive", faceUp));
                Add<CheckShirt>(go, ("shirt", Picture("Shirt", go, "Cards/Shirt").gameObject), ("value", Picture("Value", go, "Cards/" + name).gameObject));
                cards.Add(card);
                return card;
            }
            // Cards stand 150 apart on x, from -300 to 150; only Seven of Spades starts with
            // isActive false.
            Card("Ace of Hearts", true, -300);
            Card("Seven of Spades", false, -150);
            Card("Ten of Clubs", true, 0);
            GameplayCard king = Card("King of Diamonds", true, 150);
            // Only the King card gets an effect, with parameter 5, and the king, queen and jack
            // figure pictures used by KingCheck.
            GameplayCardEffect effect = Add<GameplayCardEffect>(king.gameObject, ("currentEffectParameter", 5));
            Add<KingCheck>(king.gameObject, ("kingObj", Picture("King", king.gameObject, "Cards/King Figure").gameObject),
                ("qeenObj", Picture("Queen", king.gameObject, "Cards/Queen Figure").gameObject),
                ("jaletObj", Picture("Jack", king.gameObject, "Cards/Jack Figure").gameObject), ("kingCardEffect", effect));

            GameObject finish = Obj("Finish", root);
            finish.transform.localPosition = new Vector3(600, -300, 0);
            // finishPosition is the transform of the Finish object at (600, -300).
            Set(controller, ("cards", cards), ("finishPosition", finish.transform));
            LoaderController loader = root.AddComponent<LoaderController>();
            // Back returns to Map through this scene's own LoaderController.
            Button("Back", root, () => loader.LoadScene(Scenes.Map), "back_txt");
        }

        /// <summary>
        /// Builds the Minigame scene: three clickable labels, each with its own Found text, and a
        /// Back button to Title.
        /// </summary>
        private static void Minigame()
        {
            GameObject root = Obj("Minigame");
            MinigameController controller = root.AddComponent<MinigameController>();
            Picture("Background", root, "Minigame/Background");
            Text("Task", root, "minigame_find_txt");
            List<GameObject> found = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                // Label i + 1 gets index i, so labelIndices 0, 1, 2 and foundLabels line up with
                // the labels by position.
                GameObject label = Obj("Label " + (i + 1), root);
                label.AddComponent<BoxCollider2D>();
                Add<ClickableLabel>(label, ("index", i));
                found.Add(Text("Found", label, "label_found_txt", false).gameObject);
            }
            Set(controller, ("id", 1), ("labelIndices", new List<int> { 0, 1, 2 }), ("foundLabels", found));
            LoaderController loader = root.AddComponent<LoaderController>();
            Button("Back", root, () => loader.LoadScene(Scenes.Title), "back_txt");
        }
    }
}
