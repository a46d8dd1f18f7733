/*
 * Displays one trophy. Enable sets and initializes the Trophy, activates the window, plays the
 * Enable animation and plays Disable after five seconds. RequstDisable plays Disable at once.
 * Playing the Disable animation does not hide the object; only Disable() deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelsaVo
{
    public class TrophyWindow : MonoBehaviour
    {
        [SerializeField]
        private Trophy trophy;

        [Space]
        [SerializeField]
        private Animator animator;

        public Trophy Trophy
        {
            get
            {
                return trophy;
            }

            set
            {
                trophy = value;
            }
        }

        public Animator Animator
        {
            get
            {
                return animator;
            }

            set
            {
                animator = value;
            }
        }

        public void Enable(TrophiesTypes type)
        {
            Trophy.Type = type;
            Trophy.Initialize();
            // The object is activated before StartCoroutine is called, because Unity does not
            // start coroutines on an inactive GameObject.
            gameObject.SetActive(true);
            Animator.Play("Enable");
            StartCoroutine(AutoDisable());
        }

        IEnumerator AutoDisable()
        {
            yield return new WaitForSeconds(5f);
            Animator.Play("Disable");
        }

        public void RequstDisable()
        {
            StopAllCoroutines();
            Animator.Play("Disable");
        }

        public void Disable()
        {
            gameObject.SetActive(false);
        }
    }
}
