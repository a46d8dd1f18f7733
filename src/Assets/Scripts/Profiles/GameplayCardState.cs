/*
 * Serializable class in the Saves namespace that has no fields or members.
 */
using System;

namespace Saves
{
    [Serializable]
    public class GameplayCardState
    {
    }
}
