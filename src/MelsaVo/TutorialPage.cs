/*
 * Steps through a page of tutorial steps one at a time: only the step at CurrentStep is active,
 * NextStep advances, and running past the last step fires ClosePageEvent and deactivates the page.
 * Start shows the first step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace MelsaVo
{
    public class TutorialPage : MonoBehaviour
    {
        [SerializeField]
        private int id;

        [Space]
        [SerializeField]
        private int levelIdToAvailable;

        [Space]
        [SerializeField]
        private List<TutorialStep> pageSteps;

        [Space]
        [SerializeField]
        private UnityEvent closePageEvent;

        /// <summary>
        /// Without SerializeField this private field is not saved by Unity, so each play session
        /// starts at step 0.
        /// </summary>
        [Space]
        [HideInInspector]
        private int currentStep;

        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public int LevelIdToAvailable
        {
            get
            {
                return levelIdToAvailable;
            }

            private set
            {
                levelIdToAvailable = value;
            }
        }

        public List<TutorialStep> PageSteps
        {
            get
            {
                return pageSteps;
            }

            set
            {
                pageSteps = value;
            }
        }

        public UnityEvent ClosePageEvent
        {
            get
            {
                return closePageEvent;
            }

            set
            {
                closePageEvent = value;
            }
        }

        public int CurrentStep
        {
            get
            {
                return currentStep;
            }

            set
            {
                currentStep = value;
            }
        }

        private void Start()
        {
            ActivateStep();
        }

        public void NextStep()
        {
            CurrentStep++;
            ActivateStep();
        }

        private void ActivateStep()
        {
            // All steps are hidden before the current one is shown, so moving on never leaves the
            // previous step visible.
            for (int i = 0; i < PageSteps.Count; i++)
            {
                PageSteps[i].gameObject.SetActive(false);
            }
            if (CurrentStep < PageSteps.Count)
            {
                PageSteps[CurrentStep].gameObject.SetActive(true);
            }
            else
            {
                // Past the end, e.g. CurrentStep 3 with three steps, the page closes; with an
                // empty list this happens as soon as Start runs.
                if (ClosePageEvent != null)
                {
                    ClosePageEvent.Invoke();
                }
                gameObject.SetActive(false);
            }
        }

        public void Reset()
        {
            // Rewinds to step 0 but does not reactivate the page's own GameObject, so a closed
            // page must be set active separately.
            CurrentStep = 0;
            ActivateStep();
        }
    }
}
