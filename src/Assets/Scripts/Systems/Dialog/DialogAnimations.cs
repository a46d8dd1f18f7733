/*
 * Two enums: dialog animation keys, beginning with a NULL entry, and character emoji moods.
 */
namespace MelsaVo
{
    public enum DialogAnimations
    {
        NULL,
        CharacterMIdle,
        CharacterMTalk,
        CharacterVIdle,
        CharacterVTalk
    }

    public enum EmojiType
    {
        Normal,
        Happy,
        Sad,
        Surprised
    }
}
