/*
 * Turns each test into a full game run: Start picks an Assets folder and a fresh save folder and
 * builds a Player, and ToTitle and ToMap advance it through the first scenes. Run, Active and Text
 * then drive and read that game by command and object path. Parallel tests are turned off because
 * game state lives in statics such as ProfilesController.Instance, which tests running at once
 * would share.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using MelsaVo.Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelsaVo.Tests
{
    // Starts the game as host/ does, in a fresh save folder, and drives it with the host's commands.
    public static class Play
    {
        /// <summary>
        /// Resolved once per test run by walking up from the test binaries.
        /// </summary>
        public static readonly string Assets = Find();

        public static Player Start(bool cheats = false, string saves = null, string gameXml = null)
        {
            string dataPath = Assets;
            // Cheats and a custom Game.xml are written into a copy of Resources in a temp folder,
            // so the shared source Assets stay untouched.
            if (cheats || gameXml != null)
            {
                dataPath = Path.Combine(Temp(), "Assets");
                CopyFolder(Path.Combine(Assets, "Resources"), Path.Combine(dataPath, "Resources"));
                if (cheats)
                    File.WriteAllText(Path.Combine(dataPath, "Cheats"), "");
                if (gameXml != null)
                    File.WriteAllText(Path.Combine(dataPath, "Resources", "Game.xml"), gameXml);
            }
            return new Player(dataPath, saves ?? Temp());
        }

        public static Player ToTitle(bool cheats = false, string saves = null)
        {
            Player player = Start(cheats, saves);
            // Seven seconds of game time carry the start-up scenes through to the title.
            player.Wait(7);
            Assert.Equal(Scenes.Title, ScenesController.GetActiveSceneName());
            return player;
        }

        public static Player ToMap(bool cheats = false, Action<Profile> prepare = null)
        {
            Player player = ToTitle(cheats);
            // prepare runs on the title screen, before the map first reads the profile.
            prepare?.Invoke(ProfilesController.Instance.CurrentProfile);
            Run(player, "click Play", "wait 3");
            Assert.Equal(Scenes.Map, ScenesController.GetActiveSceneName());
            return player;
        }

        public static void Run(Player player, params string[] commands)
        {
            foreach (string command in commands)
                Assert.Null(player.Execute(command));
        }

        public static GameObject Active(string path)
        {
            return Player.Find(path);
        }

        public static string Text(string path)
        {
            return Player.Find(path).GetComponent<TMPro.TMP_Text>().text;
        }

        public static string Temp()
        {
            string folder = Path.Combine(Path.GetTempPath(), "melsavo-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowTitle();

        public static string WindowTitle => Marshal.PtrToStringUTF8(GetWindowTitle());

        private static void CopyFolder(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // File.Copy without overwrite throws on an existing file, which cannot happen
                // inside a new GUID folder.
                File.Copy(file, target);
            }
        }

        private static string Find()
        {
            for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "src", "Assets", "Resources")))
                    return Path.Combine(dir.FullName, "src", "Assets");
            throw new DirectoryNotFoundException("src/Assets");
        }
    }
}
