/*
 * Pause window that, while enabled, locks clicks on the current dialog page and the active
 * tutorial, sets Game.AnyWindowActive and pauses the music track. Disabling it unlocks those
 * clicks, recomputes the flag from the base Window's activeWindowsCount and resumes the track.
 */
using UnityEngine;

namespace MelsaVo
{
    public class WindowPause : Window
    {
        private void OnEnable()
        {
            if (DialogsController.Instance != null)
                if (DialogsController.Instance.CurrentPage != null)
                    DialogsController.Instance.IsClickAvailable = false;

            if (TutorialController.Instance != null)
                if (TutorialController.Instance.TutorialIsActive())
                    TutorialController.Instance.IsClickAvailable = false;
            Game.Instance.AnyWindowActive = true;
            AudioController.Instance.PauseTrack();
        }
        private void OnDisable()
        {
            if (DialogsController.Instance != null)
                if (DialogsController.Instance.CurrentPage != null)
                    DialogsController.Instance.UnLockClick();

            if (TutorialController.Instance != null)
                if (TutorialController.Instance.TutorialIsActive())
                    TutorialController.Instance.UnLockClick();
            Game.Instance.AnyWindowActive = activeWindowsCount > 0;
            AudioController.Instance.ResumeTrack();
        }

        /// <summary>
        /// Re-asserts the flag every physics step while enabled, so a false written elsewhere lasts
        /// at most one step.
        /// </summary>
        private void FixedUpdate()
        {
            Game.Instance.AnyWindowActive = true;
        }

        /// <summary>
        /// Destroy(gameObject) here resolves to Unity's Object.Destroy overload, not a recursive
        /// call to this method.
        /// </summary>
        public void Destroy()
        {
            AudioController.Instance.ResumeTrack();
            Destroy(gameObject);
        }
    }
}
