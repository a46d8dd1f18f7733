/*
 * Drives the game from text commands. The constructor resets the engine, registers the scenes and
 * loads Loader; Execute then turns each line into a click, key press, focus change, wait or a dump
 * of the active object tree. Input commands end by running fixed frames of FrameTime, so their
 * effects show up for the next command. Objects are addressed by slash-separated name paths,
 * matched against active objects only.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace MelsaVo.Host
{
    // Unity's part: the player that loads the scenes, runs the frames and hands on the typed commands.
    public class Player
    {
        /// <summary>
        /// Seconds per simulated frame; 50 frames make one second.
        /// </summary>
        public const float FrameTime = 0.02f;

        public Player(string dataPath, string persistentDataPath)
        {
            // Order matters: the engine is reset and paths set before registering and loading, and
            // one frame runs so Loader has stepped once before the first command.
            Engine.Reset();
            Application.dataPath = dataPath;
            Application.persistentDataPath = persistentDataPath;
            GameScenes.Register();
            SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("Scene loaded: " + scene.name);
            SceneManager.LoadScene(Scenes.Loader);
            Engine.Frame(FrameTime);
        }

        public bool Quit => Application.QuitRequested;

        public string Execute(string line)
        {
            // Splits at the first space only, so the argument may contain spaces, as in "click
            // Levels Window/Level 1".
            string[] words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "wait":
                    if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                        return "wait takes a number of seconds";
                    Wait(seconds);
                    return null;
                case "click":
                    return Click(argument);
                case "key":
                    // Key names match without regard to case; the help list leaves out the first
                    // enum name.
                    if (!Enum.TryParse(argument, true, out KeyCode key))
                        return "Keys: " + string.Join(", ", Enum.GetNames<KeyCode>().Skip(1));
                    Input.PressKey(key);
                    Engine.Frame(FrameTime);
                    return null;
                case "focus":
                    // Only the exact argument "on" sends true; any other argument sends false.
                    Engine.Broadcast("OnApplicationFocus", argument == "on");
                    Engine.Frame(FrameTime);
                    return null;
                case "show":
                    return Show();
                case "quit":
                    Application.Quit();
                    return null;
                // A blank line does nothing, and an unknown command returns the usage text.
                case "":
                    return null;
                default:
                    return "Commands: wait SECONDS, click NAME, key KEYCODE, focus on|off, show, quit";
            }
        }

        public void Wait(float seconds)
        {
            // Stops half a frame early so float drift cannot add a frame: 1 second runs 50 frames,
            // and 0 or less runs none.
            for (float time = 0; time < seconds - FrameTime / 2; time += FrameTime)
                Engine.Frame(FrameTime);
        }

        /// <summary>
        /// Matches from the last path part upward through the parents, so the path need not start
        /// at a root: "Levels Window/Level 1" finds a Level 1 under any Levels Window. The first
        /// match in Active order wins.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            return Active().FirstOrDefault(go =>
            {
                Transform t = go.transform;
                for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                    if (t == null || t.name != parts[i])
                        return false;
                return true;
            });
        }

        /// <summary>
        /// Lists objects active in the hierarchy under active roots, each root first and then its
        /// descendants.
        /// </summary>
        private static GameObject[] Active()
        {
            return Engine.Roots.Where(root => root.activeInHierarchy).SelectMany(root => root.GetComponentsInChildren<Transform>())
                .Select(t => t.gameObject).Where(go => go.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// Plays one click on the object itself, not its children: enter, down, up, onClick, exit,
        /// then OnMouseDown, then it releases mouse button 0 and runs a frame. onClick fires only
        /// when the Button is enabled and interactable.
        /// </summary>
        private string Click(string path)
        {
            GameObject go = Find(path);
            if (go == null)
                return "No active object " + path;
            PointerEventData data = new PointerEventData();
            foreach (IPointerEnterHandler handler in go.GetComponentsInChildren<IPointerEnterHandler>().Where(h => ((Component)h).gameObject == go))
                handler.OnPointerEnter(data);
            foreach (IPointerDownHandler handler in go.GetComponentsInChildren<IPointerDownHandler>().Where(h => ((Component)h).gameObject == go))
                handler.OnPointerDown(data);
            foreach (IPointerUpHandler handler in go.GetComponentsInChildren<IPointerUpHandler>().Where(h => ((Component)h).gameObject == go))
                handler.OnPointerUp(data);
            Button button = go.GetComponent<Button>();
            if (button != null && button.enabled && button.interactable)
                button.onClick.Invoke();
            foreach (IPointerExitHandler handler in go.GetComponentsInChildren<IPointerExitHandler>().Where(h => ((Component)h).gameObject == go))
                handler.OnPointerExit(data);
            // A handler may have destroyed the object, so it is checked again before SendMessage.
            if (go)
                go.SendMessage("OnMouseDown");
            Input.ReleaseMouseButton(0);
            Engine.Frame(FrameTime);
            return null;
        }

        /// <summary>
        /// Starts with a line naming the active scene, then adds the tree of each active root.
        /// </summary>
        public string Show()
        {
            StringBuilder text = new StringBuilder("Scene " + SceneManager.GetActiveScene().name + "\n");
            foreach (GameObject root in Engine.Roots.Where(root => root.activeInHierarchy))
                Show(root.transform, 0, text);
            return text.ToString();
        }

        /// <summary>
        /// Writes one line per object: two spaces of indent per level and the name. Then come the
        /// text in quotes with newlines escaped, sprite names in angle brackets, the scrollbar
        /// value, the animator state, and the audio clip with its play state and volume.
        /// </summary>
        private static void Show(Transform t, int depth, StringBuilder text)
        {
            text.Append(' ', depth * 2).Append(t.name);
            TMP_Text label = t.GetComponent<TMP_Text>();
            if (label != null)
                text.Append(" \"" + label.text.Replace("\n", "\\n") + "\"");
            Image image = t.GetComponent<Image>();
            if (image != null && image.sprite != null)
                text.Append(" <" + image.sprite.name + ">");
            SpriteRenderer spriteRenderer = t.GetComponent<SpriteRenderer>();
            if (spriteRenderer != null && spriteRenderer.sprite != null)
                text.Append(" <" + spriteRenderer.sprite.name + ">");
            Scrollbar scrollbar = t.GetComponent<Scrollbar>();
            if (scrollbar != null)
                text.Append(" value " + scrollbar.value.ToString("0.##", CultureInfo.InvariantCulture));
            Animator animator = t.GetComponent<Animator>();
            if (animator != null && animator.enabled && animator.CurrentState != null)
                text.Append(" [" + animator.CurrentState + "]");
            AudioSource audio = t.GetComponent<AudioSource>();
            if (audio != null)
                text.Append(" (" + audio.clip?.name + (audio.isPlaying ? " playing" : audio.isPaused ? " paused" : " stopped")
                    + " volume " + audio.volume.ToString("0.##", CultureInfo.InvariantCulture) + ")");
            text.Append('\n');
            // A child that is inactive in itself is skipped along with all its descendants.
            foreach (Transform child in t)
                if (child.gameObject.activeSelf)
                    Show(child, depth + 1, text);
        }
    }
}
