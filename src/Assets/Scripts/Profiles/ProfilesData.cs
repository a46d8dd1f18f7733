/*
 * Serializable list of profile names plus the name of the selected profile; both fields start as
 * null until assigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelsaVo
{
    [Serializable]
    public class ProfilesData
    {
        [Space]
        [SerializeField] List<string> profilesNames = null;
        [Space]
        [SerializeField] string currentProfileName = null;

        public List<string> ProfilesNames { get => profilesNames; set => profilesNames = value; }
        public string CurrentProfileName { get => currentProfileName; set => currentProfileName = value; }
    }
}
