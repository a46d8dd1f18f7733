/*
 * Shows a comic frame by frame with localized captions. Start shows the starting frame and marks
 * the comic as shown in the current profile, NextFrame advances, and stepping past the last frame
 * calls Close.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace MelsaVo
{
    public class Comics : Window
    {
        [SerializeField] int index = 0;
        [SerializeField] GameObject mainWindow = null;
        [SerializeField] List<GameObject> frames;
        [SerializeField] TextMeshProUGUI comicsText = null;
        [SerializeField] int currentFrame = 0;

        public int Index { get => index; set => index = value; }
        public GameObject MainWindow { get => mainWindow; set => mainWindow = value; }
        public List<GameObject> Frames { get => frames; set => frames = value; }
        public TextMeshProUGUI ComicsText { get => comicsText; set => comicsText = value; }
        public int CurrentFrame { get => currentFrame; set => currentFrame = value; }

        private void Start()
        {
            EnableFrame(CurrentFrame);
            // Marking happens on Start, so the comic counts as shown even if it is closed before
            // its last frame.
            ProfilesController.Instance.CurrentProfile.SetComicsShowedStateWithId(Index, true);
        }

        public void NextFrame()
        {
            // The counter is raised before the bounds check: with 3 frames, a call on frame 2
            // makes it 3 and closes the window.
            CurrentFrame += 1;
            if (CurrentFrame < Frames.Count)
            {
                for (int i = 0; i < Frames.Count; i++)
                {
                    Frames[i].SetActive(false);
                }
                EnableFrame(CurrentFrame);
            }
            else
            {
                Close();
            }
        }

        public void Close()
        {
            if (TutorialController.Instance != null)
            {
                TutorialController.Instance.Reset();
            }
            Destroy(MainWindow);
            // Comics with Index 1 or 6 skip the scene reload; every other comic reloads the active
            // scene after its window is destroyed.
            if (
                Index != 1 && 
                Index != 6
                )
            {
                ScenesController.LoadScene(ScenesController.GetActiveSceneName());
            }
        }

        void EnableFrame(int index)
        {
            Frames[index].SetActive(true);
            // The parameter shadows the field, so the comic id comes from the property. Index 2
            // with frame 0 gives key "comics_2_step_1".
            ComicsText.text = Localizator.GetText("comics_" + Index + "_step_" + (index + 1));
        }
    }
}
