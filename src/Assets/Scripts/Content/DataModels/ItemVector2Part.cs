/*
 * Serializable wrapper around a list of Vector2, so Unity can show and save lists of such lists in
 * the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelsaVo
{
    [System.Serializable]
    public class ItemVector2Part
    {
        [SerializeField] private List<Vector2> vector2s = new List<Vector2>();

        #region
        public List<Vector2> Vector2s { get => vector2s; set => vector2s = value; }
        #endregion

    }
}
