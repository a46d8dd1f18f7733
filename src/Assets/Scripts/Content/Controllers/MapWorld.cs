/*
 * Component that stores a world's id, a map reference and its list of level groups, and calls
 * CheckOpenState from Awake.
 */
using System.Collections.Generic;

using UnityEngine;

using TMPro;

namespace MelsaVo
{
    public class MapWorld : MonoBehaviour
    {
        public Map map;

        public int id;
        public List<MapLevelGroup> levelGroups;
        private void Awake()
        {
            CheckOpenState();
        }

        public void CheckOpenState()
        {
            
        }
    }
}
