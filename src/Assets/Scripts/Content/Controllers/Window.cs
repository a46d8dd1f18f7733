using UnityEngine;

namespace MelsaVo
{
    public class Window : MonoBehaviour
    {
        /// <summary>
        /// Shared by every window, so AnyWindowActive stays true until the last enabled window is
        /// disabled.
        /// </summary>
        protected static int activeWindowsCount;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        private void OnEnable()
        {
            activeWindowsCount++;
            Game.Instance.AnyWindowActive = true;
        }

        private void OnDisable()
        {
            activeWindowsCount--;
            Game.Instance.AnyWindowActive = activeWindowsCount > 0;
        }
    }
}
