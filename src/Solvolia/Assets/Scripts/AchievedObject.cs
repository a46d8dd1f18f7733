/*
 * Holds an achievement's id and whether it has been reached, as a serializable pair so Unity can
 * store lists of them in inspector or saved data.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


namespace MelsaVo
{
    /// <summary>
    /// 
    /// Simple achievment object
    /// 
    /// </summary>

    [System.Serializable]
    public class AchievedObject
    {
        [SerializeField] private int id;
        [SerializeField] private bool achieved;

        public int Id { get => id; set => id = value; }
        public bool Achieved { get => achieved; set => achieved = value; }

        public AchievedObject() { }
        public AchievedObject(int id, bool achieved) { Id = id; Achieved = achieved; }
    }
}
