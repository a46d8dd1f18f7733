/*
 * Keeps a scene-wide handle to the tutorial and its pages. EnablePage shows the page with a given
 * Id, hides all the others and makes the shown page CurrentPage; TutorialIsActive, Skip and Reset
 * then act on that page. TutorialStep reads IsClickAvailable before it reacts to mouse clicks, and
 * UnLockClick sets the flag back to true after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelsaVo
{
    public class TutorialController : MonoBehaviour
    {
        private static TutorialController instance;

        [SerializeField]
        private List<TutorialPage> pages;

        [SerializeField]
        private TutorialPage currentPage;

        [Space]
        [SerializeField]
        private bool isClickAvailable = true;

        public static TutorialController Instance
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

        public List<TutorialPage> Pages
        {
            get
            {
                return pages;
            }

            set
            {
                pages = value;
            }
        }

        public TutorialPage CurrentPage
        {
            get
            {
                return currentPage;
            }

            set
            {
                currentPage = value;
            }
        }

        public bool IsClickAvailable
        {
            get
            {
                return isClickAvailable;
            }

            set
            {
                isClickAvailable = value;
            }
        }

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Unity also calls a MonoBehaviour's Reset in the editor when the component is added or
        /// reset; the null check covers the case where no page has been chosen yet.
        /// </summary>
        public void Reset()
        {
            if(CurrentPage != null)
            {
                CurrentPage.Reset();
            }
        }

        public void UnLockClick()
        {
            // A 0.15 second delay; if the flag was cleared, TutorialStep ignores clicks released
            // during that time.
            StartCoroutine(UnLockClick(0.15f));
        }

        IEnumerator UnLockClick(float time)
        {
            yield return new WaitForSeconds(time);
            IsClickAvailable = true;
        }

        /// <summary>
        /// Any exception, such as one from a null CurrentPage or PageSteps, counts as the tutorial
        /// not being active.
        /// </summary>
        public bool TutorialIsActive()
        {
            try
            {
                return CurrentPage.CurrentStep < CurrentPage.PageSteps.Count;
            }
            catch
            {
                return false;
            }
        }

        public void Skip()
        {
            // Needs a CurrentPage to be set; the step index is moved past the last step before
            // NextStep runs.
            CurrentPage.CurrentStep = CurrentPage.PageSteps.Count;
            CurrentPage.NextStep();
        }

        /// <summary>
        /// If no page matches, all pages are hidden and CurrentPage keeps its old value; with
        /// duplicate Ids every match is shown and the last one becomes CurrentPage.
        /// </summary>
        public void EnablePage(int id)
        {
            for(int i = 0; i < Pages.Count; i++)
            {
                if(Pages[i].Id == id)
                {
                    Pages[i].gameObject.SetActive(true);
                    CurrentPage = Pages[i];
                }
                else
                {
                    Pages[i].gameObject.SetActive(false);
                }
            }
        }

        public void GetTutorialAchievement()
        {
            ProfilesController.Instance.CurrentProfile.IncreaseTrophyQuanity(TrophiesTypes.TrophiesType1, 1);
        }
    }
}
