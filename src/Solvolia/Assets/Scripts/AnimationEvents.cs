using System.Collections.Generic;
using UnityEngine;

namespace MelsaVo
{

    /// <summary>
    /// 
    /// Api for animation events
    /// 
    /// </summary>
    public class AnimationEvents : MonoBehaviour
    {
        [SerializeField] private List<CustomEvent> events;                   // List of events

        #region Properties
        public List<CustomEvent> Events { get => events; set => events = value; }
        #endregion


        /// <summary>
        /// Enable animation event
        /// </summary>
        /// <param name="value">Event index</param>

        public void EnableEvent(int value)
        {
            Events[value].MainEvent.Invoke();
        }

        /// <summary>
        /// Enable animation event with name
        /// </summary>
        /// <param name="name">Event name</param>

        public void EnableEventWithName(string name)
        {
            for (int a = 0; a < Events.Count; a++)
            {
                if (Events[a].Name == name)
                {
                    Events[a].MainEvent.Invoke();
                    return;
                }
            }
        }

        /// <summary>
        /// Enable method
        /// </summary>

        public void Enable()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Disable method
        /// </summary>

        public void Disable()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Play audio sound
        /// </summary>

        public void PlaySound(int key)
        {
            AudioController.Instance.PlaySound((AudioKey)key);
        }
    }
}
