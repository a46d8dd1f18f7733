/*
 * Defines one tutorial step as lists of inspector-configured events fired at set points in its
 * life. Awake, OnEnable and Start fire their lists in Unity's order, with Start running only once,
 * and OnEnable and OnDisable also attach and detach ButtonEvents on the step's buttons. While the
 * step is active, Update counts idle time and fires NoActionEvents when that time reaches
 * MaxNoActionTime. It also fires the left- or right-click events when a mouse button is released,
 * if TutorialController allows clicks. DisableActionEvents run after most handled actions, and
 * those actions restart the idle timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MelsaVo
{
    public class TutorialStep : MonoBehaviour
    {
        /// <summary>
        /// Buttons that get every ButtonEvents entry as a click listener while the step is enabled.
        /// </summary>
        [SerializeField]
        private List<Button> objects;

        [Space]
        [SerializeField]
        private float maxNoActionTime;

        /// <summary>
        /// Seconds since the last reset; it is serialized, but Awake, Start, OnEnable and OnDisable
        /// all set it to zero.
        /// </summary>
        [SerializeField]
        private float currentNoActionTime;

        [Space]
        [SerializeField]
        private List<ParameterizedEvent> awakenEvents;

        [SerializeField]
        private List<ParameterizedEvent> startingEvents;

        [SerializeField]
        private List<ParameterizedEvent> enabledEvents;
        [SerializeField]
        private List<ParameterizedEvent> disabledEvents;

        [SerializeField]
        private List<ParameterizedEvent> leftMouseButtonDownEvents;
        [SerializeField]
        private List<ParameterizedEvent> rightMouseButtonDownEvents;

        [SerializeField]
        private List<ParameterizedEvent> buttonEvents;

        [SerializeField]
        private List<ParameterizedEvent> noActionEvents;

        /// <summary>
        /// Run after a left or right click, on enable and on disable, and after a successful
        /// ActivateEvent; they do not run after ActivateAllOtherEvents or an idle timeout.
        /// </summary>
        [SerializeField]
        private List<ParameterizedEvent> disableActionEvents;

        [SerializeField]
        private List<ParameterizedEvent> otherEvents;

        public List<Button> Objects
        {
            get
            {
                return objects;
            }

            set
            {
                objects = value;
            }
        }

        public float MaxNoActionTime
        {
            get
            {
                return maxNoActionTime;
            }

            set
            {
                maxNoActionTime = value;
            }
        }
        public float CurrentNoActionTime
        {
            get
            {
                return currentNoActionTime;
            }

            set
            {
                currentNoActionTime = value;
            }
        }

        public List<ParameterizedEvent> AwakenEvents
        {
            get
            {
                return awakenEvents;
            }

            set
            {
                awakenEvents = value;
            }
        }

        public List<ParameterizedEvent> StartingEvents
        {
            get
            {
                return startingEvents;
            }

            set
            {
                startingEvents = value;
            }
        }

        public List<ParameterizedEvent> EnabledEvents
        {
            get
            {
                return enabledEvents;
            }

            set
            {
                enabledEvents = value;
            }
        }

        public List<ParameterizedEvent> DisabledEvents
        {
            get
            {
                return disabledEvents;
            }

            set
            {
                disabledEvents = value;
            }
        }

        public List<ParameterizedEvent> LeftMouseButtonDownEvents
        {
            get
            {
                return leftMouseButtonDownEvents;
            }

            set
            {
                leftMouseButtonDownEvents = value;
            }
        }

        public List<ParameterizedEvent> RightMouseButtonDownEvents
        {
            get
            {
                return rightMouseButtonDownEvents;
            }

            set
            {
                rightMouseButtonDownEvents = value;
            }
        }

        public List<ParameterizedEvent> ButtonEvents
        {
            get
            {
                return buttonEvents;
            }

            set
            {
                buttonEvents = value;
            }
        }

        public List<ParameterizedEvent> NoActionEvents
        {
            get
            {
                return noActionEvents;
            }

            set
            {
                noActionEvents = value;
            }
        }

        public List<ParameterizedEvent> DisableActionEvents
        {
            get
            {
                return disableActionEvents;
            }

            set
            {
                disableActionEvents = value;
            }
        }

        public List<ParameterizedEvent> OtherEvents
        {
            get
            {
                return otherEvents;
            }

            set
            {
                otherEvents = value;
            }
        }

        /// <summary>
        /// Adds one listener per button per event, so 2 buttons and 3 events add 6 listeners;
        /// calling it twice without Finalize in between doubles them.
        /// </summary>
        public void Initialize()
        {
            for (int j = 0; j < Objects.Count; j++)
            {
                for (int i = 0; i < ButtonEvents.Count; i++)
                {
                    Objects[j].onClick.AddListener(ButtonEvents[i].Invoke);
                }
            }
        }
        /// <summary>
        /// Removal matches on the delegate's target and method, so it undoes Initialize only if
        /// ButtonEvents still holds the same entries as when they were added.
        /// </summary>
        public void Finalize()
        {
            for (int j = 0; j < Objects.Count; j++)
            {
                for (int i = 0; i < ButtonEvents.Count; i++)
                {
                    Objects[j].onClick.RemoveListener(ButtonEvents[i].Invoke);
                }
            }
        }
        /// <summary>
        /// On first activation this runs before OnEnable, so AwakenEvents fire before the buttons
        /// are wired.
        /// </summary>
        private void Awake()
        {
            for (int i = 0; i < AwakenEvents.Count; i++)
            {
                AwakenEvents[i].Invoke();
            }
            CurrentNoActionTime = 0f;
        }

        /// <summary>
        /// Start runs once, after the first OnEnable; later re-enables fire only EnabledEvents.
        /// </summary>
        private void Start()
        {
            for (int i = 0; i < StartingEvents.Count; i++)
            {
                StartingEvents[i].Invoke();
            }
            CurrentNoActionTime = 0f;
        }

        private void Update()
        {
            // Time.deltaTime follows Time.timeScale, so the timer stops while the time scale is 0.
            // Example: with MaxNoActionTime 3 and frames of 0.02 seconds, NoActionEvents fire
            // about every 150 idle frames; a value of 0 or less makes them fire every frame.
            CurrentNoActionTime += Time.deltaTime;
            if (CurrentNoActionTime >= MaxNoActionTime)
            {
                for (int i = 0; i < NoActionEvents.Count; i++)
                {
                    NoActionEvents[i].Invoke();
                }
                CurrentNoActionTime = 0f;
            }

            // This fires when the button is released, not pressed, despite the list names. The
            // else-if makes the left button win when both are released in the same frame, and
            // while clicks are locked neither branch runs and the idle timer keeps counting.
            if(Input.GetMouseButtonUp(0) && TutorialController.Instance.IsClickAvailable)
            {
                for (int i = 0; i < LeftMouseButtonDownEvents.Count; i++)
                {
                    LeftMouseButtonDownEvents[i].Invoke();
                }
                for (int i = 0; i < DisableActionEvents.Count; i++)
                {
                    DisableActionEvents[i].Invoke();
                }
                CurrentNoActionTime = 0f;
            }
            else if (Input.GetMouseButtonUp(1) && TutorialController.Instance.IsClickAvailable)
            {
                for (int i = 0; i < RightMouseButtonDownEvents.Count; i++)
                {
                    RightMouseButtonDownEvents[i].Invoke();
                }
                for (int i = 0; i < DisableActionEvents.Count; i++)
                {
                    DisableActionEvents[i].Invoke();
                }
                CurrentNoActionTime = 0f;
            }
        }

        /// <summary>
        /// Each enable is paired with the Finalize in OnDisable, which keeps one set of listeners
        /// per activation.
        /// </summary>
        private void OnEnable()
        {
            Initialize();
            for (int i = 0; i < EnabledEvents.Count; i++)
            {
                EnabledEvents[i].Invoke();
            }
            for (int i = 0; i < DisableActionEvents.Count; i++)
            {
                DisableActionEvents[i].Invoke();
            }
            CurrentNoActionTime = 0f;
        }

        /// <summary>
        /// Removes the listeners added by OnEnable before DisabledEvents fire.
        /// </summary>
        private void OnDisable()
        {
            Finalize();
            for (int i = 0; i < DisabledEvents.Count; i++)
            {
                DisabledEvents[i].Invoke();
            }
            for (int i = 0; i < DisableActionEvents.Count; i++)
            {
                DisableActionEvents[i].Invoke();
            }
            CurrentNoActionTime = 0f;
        }

        /// <summary>
        /// The index defaults to 0. An out-of-range index or a throwing event is logged, and
        /// DisableActionEvents and the timer reset are then skipped because they come after the
        /// failing call.
        /// </summary>
        public void ActivateEvent(int value = 0)
        {
            try
            {
                OtherEvents[value].Invoke();
                for (int i = 0; i < DisableActionEvents.Count; i++)
                {
                    DisableActionEvents[i].Invoke();
                }
                CurrentNoActionTime = 0f;
            }
            catch (System.Exception exception)
            {
                Debug.LogException(exception);
            }
        }

        /// <summary>
        /// Each event has its own try, so one failure is logged and the rest still run; the timer
        /// resets only after calls that succeed.
        /// </summary>
        public void ActivateAllOtherEvents()
        {
            for (int i = 0; i < OtherEvents.Count; i++)
            {
                try
                {
                    OtherEvents[i].Invoke();
                    CurrentNoActionTime = 0f;
                }
                catch (System.Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
        }
    }
}
