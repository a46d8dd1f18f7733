/*
 * Tracks the labels a player finds in a minigame. CheckLabel accepts an index only while it is
 * still in LabelIndices. ShowLabel then removes that index, turns on the matching FoundLabels
 * object and waits ShowTime seconds. When that removal emptied the list, the minigame Id is added
 * once to the current profile's completed list. The profile is saved, minigame selection is
 * flagged to open, and the title scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelsaVo
{
    public class MinigameController : MonoBehaviour
    {
        private static MinigameController instance;

        [SerializeField] private int id;
        [Space]
        [SerializeField] private List<int> labelIndices;
        [SerializeField] private List<GameObject> foundLabels;
        [Space]
        [SerializeField] private float showTime = 1f;

        public static MinigameController Instance { get => instance; set => instance = value; }
        public int Id { get => id; set => id = value; }
        public List<int> LabelIndices { get => labelIndices; set => labelIndices = value; }
        public List<GameObject> FoundLabels { get => foundLabels; set => foundLabels = value; }
        public float ShowTime { get => showTime; set => showTime = value; }

        private void Awake()
        {
            Instance = this;
        }

        public void CheckLabel(int index)
        {
            // Indices that are not listed, or that were already found, do nothing. The same value
            // is also used as a position in FoundLabels, so that list must have an entry at that
            // index.
            if (LabelIndices.Contains(index))
                StartCoroutine(ShowLabel(index));
        }

        public IEnumerator ShowLabel(int index)
        {
            LabelIndices.Remove(index);
            // This is decided before the wait. If two labels are found close together, only the
            // coroutine whose removal left the list empty completes the minigame.
            bool lastLabel = LabelIndices.Count == 0;
            FoundLabels[index].SetActive(true);

            yield return new WaitForSeconds(ShowTime);

            if (lastLabel)
            {
                ProfileData profileData = ProfilesController.Instance.CurrentProfile.ProfileData;
                // The check keeps Id from being added a second time when the minigame is replayed.
                if (!profileData.MiniGamesComplite.Contains(Id))
                    profileData.MiniGamesComplite.Add(Id);
                ProfilesController.Instance.SaveProfileData(ProfilesController.Instance.CurrentProfile);

                Game.Instance.OpenMinigamesSelect = true;
                ScenesController.LoadSceneAsync(Scenes.Title);
            }
        }
    }
}
