using System;
using System.IO;

namespace MelsaVo.Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The data folder is taken from the first argument if given. Otherwise it is searched
            // for upward from the working directory, and then upward from the executable's folder.
            string dataPath = args.Length > 0 ? args[0] : FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory);
            if (dataPath == null)
            {
                Console.Error.WriteLine("No src/Assets folder found here or above: give the data folder as the first argument.");
                Environment.ExitCode = 1;
                return;
            }
            string persistentDataPath = args.Length > 1 ? args[1]
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MelsaVo");
            Player player = new Player(Path.GetFullPath(dataPath), persistentDataPath);
            string line;
            // Reading stops at end of input or as soon as the player sets Quit, so a quit command
            // ends the loop before the next line is read.
            while (!player.Quit && (line = Console.ReadLine()) != null)
            {
                // A failing command is reported and the loop carries on with the next line.
                try
                {
                    string output = player.Execute(line);
                    if (output != null)
                        Console.WriteLine(output);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Exception: " + e);
                }
            }
        }

        /// <summary>
        /// Returns src/Assets under the nearest folder, starting with the given one, that contains
        /// src/Assets/Resources. Returns null if no folder up to the root has it.
        /// </summary>
        private static string FindAssets(string folder)
        {
            for (DirectoryInfo dir = new DirectoryInfo(folder); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "src", "Assets", "Resources")))
                    return Path.Combine(dir.FullName, "src", "Assets");
            return null;
        }
    }
}
