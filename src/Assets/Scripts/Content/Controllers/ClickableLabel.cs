/*
 * Forwards a mouse click on this object to MinigameController.CheckLabel with its serialized
 * index, but only while no game window is open.
 */
using UnityEngine;

namespace MelsaVo
{
    public class ClickableLabel : MonoBehaviour
    {
        [Header("Info. Start indexing at 0")]
        [Space]
        [SerializeField] private int index;

        public int Index { get => index; set => index = value; }

        private void OnMouseDown()
        {
            if(!Game.Instance.AnyWindowActive)
                MinigameController.Instance.CheckLabel(Index);
        }
    }
}
