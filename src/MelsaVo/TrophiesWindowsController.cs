/*
 * Queues trophy notifications and shows them one at a time in a single TrophyWindow. ShowTrophy
 * appends a type to the queue and starts showing only if the window is hidden. ShowNextTrophy
 * takes the head of the queue, plays the sound, displays that trophy and marks it as shown in the
 * current profile. Once the queue is empty, it hides the window instead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelsaVo
{
    public class TrophiesWindowsController : MonoBehaviour
    {
        private static TrophiesWindowsController instance;

        [SerializeField]
        private TrophyWindow trophyWindow;

        [Space]
        [SerializeField]
        private List<TrophiesTypes> trophiesQueue;

        public static TrophiesWindowsController Instance
        {
            get
            {
                return instance;
            }

            set
            {
                instance = value;
            }
        }

        public TrophyWindow TrophyWindow
        {
            get
            {
                return trophyWindow;
            }

            set
            {
                trophyWindow = value;
            }
        }

        public List<TrophiesTypes> TrophiesQueue
        {
            get
            {
                return trophiesQueue;
            }

            set
            {
                trophiesQueue = value;
            }
        }

        /// <summary>
        /// The most recent Awake becomes Instance, and DontDestroyOnLoad keeps this object alive
        /// across scene loads, so queued trophies are kept through a scene change.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Example: with the window hidden, ShowTrophy(A) shows A at once; calling ShowTrophy(B)
        /// while A is visible leaves B in the queue until ShowNextTrophy runs again.
        /// </summary>
        public void ShowTrophy(TrophiesTypes type)
        {
            TrophiesQueue.Add(type);
            if (!TrophyWindow.gameObject.activeInHierarchy)
            {
                ShowNextTrophy();
            }
        }

        public void ShowNextTrophy()
        {
            if (TrophiesQueue.Count > 0)
            {
                AudioController.Instance.PlaySound(AudioKey.TrophyAchieved);
                TrophyWindow.Enable(TrophiesQueue[0]);
                ProfilesController.Instance.CurrentProfile.SetTrophyShowedState(TrophiesQueue[0], true);
                TrophiesQueue.RemoveAt(0);
            }
            else
            {
                TrophyWindow.Disable();
            }
        }
    }
}
