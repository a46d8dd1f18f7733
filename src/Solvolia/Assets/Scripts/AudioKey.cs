/*
 * Sound and track keys; GameplayController plays LevelWon when a level is finished.
 */
namespace MelsaVo
{
    public enum AudioKey
    {
        Click1,
        CurrencyMovingType1,
        CurrencyMovingType2,
        TrophyAchieved,
        LevelWon,
        LevelLost,
        GameplayTrack1,
        GameplayTrack2,
        GameplayTrack3,
        GameplayTrack4,
        GameplayTrack5,
        ForestSounds
    }
}
