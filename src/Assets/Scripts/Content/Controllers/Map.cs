/*
 * On Awake, has every listed world except the first re-check its open state.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace MelsaVo
{
    public class Map : MonoBehaviour
    {
        public List<MapWorld> world;

        void Awake()
        {
            for (int i = 1; i < world.Count; i++)
                world[i].CheckOpenState();
        }
    }
}
