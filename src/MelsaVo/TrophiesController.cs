/*
 * Exposes a UI-callable method that asynchronously loads the title scene; its per-frame Update
 * does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MelsaVo
{
    public class TrophiesController : MonoBehaviour
    {
        public void LoadLastScene()
        {
            ScenesController.LoadSceneAsync(Scenes.Title);
        }

        private void Update()
        {
            
        }
    }
}
