using UnityEngine;

namespace MelsaVo
{
    public class Window : MonoBehaviour
    {
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        private void OnEnable()
        {
            Game.Instance.AnyWindowActive = true;
        }

        private void OnDisable()
        {
            Game.Instance.AnyWindowActive = false;
        }
    }
}
