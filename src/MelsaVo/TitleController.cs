/*
 * Drives the title screen. Its public methods show or hide the extras, stories, wallpaper and
 * minigames panels, pass the options and profile windows on to their singleton controllers, and
 * load the map or trophies scene or quit. On Awake it reads two one-shot flags on Game.Instance,
 * so that returning to this scene can reopen extras, or extras together with the minigames panel.
 * It clears each flag after use, so each reopen happens once.
 */
using UnityEngine;

namespace MelsaVo
{
    public class TitleController : MonoBehaviour
    {
        [Space]
        [Header("Windows")]
        [SerializeField]
        private Window extraWindow;

        [SerializeField]
        private Window storysWindow;

        [SerializeField]
        private Window wallpaperWindow;

        /// <summary>
        /// A plain GameObject rather than a Window, so it is toggled with GameObject.SetActive.
        /// </summary>
        [SerializeField]
        private GameObject minigamesWindowObject;

        public Window ExtraWindow
        {
            get
            {
                return extraWindow;
            }

            set
            {
                extraWindow = value;
            }
        }

        public Window StorysWindow
        {
            get
            {
                return storysWindow;
            }

            set
            {
                storysWindow = value;
            }
        }

        public Window WallpaperWindow
        {
            get
            {
                return wallpaperWindow;
            }

            set
            {
                wallpaperWindow = value;
            }
        }
        public GameObject MinigamesWindowObject
        {
            get
            {
                return minigamesWindowObject;
            }

            set
            {
                minigamesWindowObject = value;
            }
        }

        /// <summary>
        /// The minigames flag is checked first and also opens extras; if both flags are set, extras
        /// is simply enabled twice.
        /// </summary>
        private void Awake()
        {
            if (Game.Instance.OpenMinigamesSelect)
            {
                EnableExtrasWindow(true);
                EnableMinigamesWindow(true);
                Game.Instance.OpenMinigamesSelect = false;
            }

            if (Game.Instance.OpenExtrasSelect)
            {
                EnableExtrasWindow(true);
                Game.Instance.OpenExtrasSelect = false;
            }
        }

        public void EnableExtrasWindow(bool value)
        {
            ExtraWindow.SetActive(value);
        }

        public void EnableStorysWindow(bool value)
        {
            StorysWindow.SetActive(value);
        }

        public void EnableWallpaperWindow(bool value)
        {
            WallpaperWindow.SetActive(value);
        }

        public void EnableMinigamesWindow(bool value)
        {
            MinigamesWindowObject.SetActive(value);
        }

        public void EnableOptionsWindow(bool value)
        {
            OptionsController.Instance.EnableOptionsWindows(value);
        }

        /// <summary>
        /// The scene is loaded asynchronously through ScenesController, and nothing here waits for
        /// the load to finish.
        /// </summary>
        public void LoadAwards()
        {
            ScenesController.LoadSceneAsync(Scenes.Trophies);
        }

        public void EnableProfilesWindow(bool value)
        {
            ProfilesController.Instance.EnableProfileWindow(value);
        }

        public void RequestPlay()
        {
            ScenesController.LoadSceneAsync(Scenes.Map);
        }

        /// <summary>
        /// Application.Quit does nothing in the Unity editor and only closes a built player.
        /// </summary>
        public void RequestExit()
        {
            Application.Quit();
        }
    }
}
