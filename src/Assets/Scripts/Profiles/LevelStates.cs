/*
 * Three named level states: open, available and passed.
 */
namespace MelsaVo
{
    public enum LevelStates
    {
        Open,
        Available,
        Passed
    }
}
