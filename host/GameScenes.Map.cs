namespace MelsaVo.Host
{
    public static partial class GameScenes
    {
        private static void Map()
        {
        }

        private static void Gameplay()
        {
        }

        private static void Minigame()
        {
        }
    }
}
