/*
 * Passes a scene name to ScenesController.LoadSceneAsync through a public instance method.
 */
using UnityEngine;

namespace MelsaVo
{
    public class LoaderController : MonoBehaviour
    {
        public void LoadScene(string name)
        {
            ScenesController.LoadSceneAsync(name);
        }
    }
}
