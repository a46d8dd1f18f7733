/*
 * Plays the splash screens and then goes to the title scene. Initialize starts a coroutine that
 * shows each listed object in turn for ShowTime seconds and hides it again. After the last one,
 * the title loads through the loading screen. With an empty list the title load is requested
 * immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelsaVo
{
    public class SplashScreensController : MonoBehaviour
    {
        private static SplashScreensController instance;

        [Space]
        [SerializeField]
        private List<GameObject> splashScreens;

        [Space]
        [SerializeField]
        private float showTime = 2f;

        public static SplashScreensController Instance { get => instance; set => instance = value; }
        public List<GameObject> SplashScreens { get => splashScreens; set => splashScreens = value; }
        public float ShowTime { get => showTime; set => showTime = value; }

        private void Awake()
        {
            Instance = this;
        }

        public void Initialize()
        {
            StartCoroutine(ShowSplashScreens());
        }

        private IEnumerator ShowSplashScreens()
        {
            for (int i = 0; i < SplashScreens.Count; i++)
            {
                SplashScreens[i].SetActive(true);
                // WaitForSeconds uses scaled time, so a Time.timeScale of 0 holds the current
                // screen.
                yield return new WaitForSeconds(ShowTime);
                SplashScreens[i].SetActive(false);
            }

            ScenesController.LoadSceneAsync(Scenes.Title);
        }
    }
}
