/*
 * Serializable subclass of the argument-less UnityEvent, so its listeners can be set in the
 * Inspector.
 */
using System;
using UnityEngine.Events;

namespace MelsaVo
{
    [Serializable]
    public class ParameterizedEvent : UnityEvent
    {
    }
}
