/*
 * Swaps a button's sprite between normal, hover, pressed and disabled as pointer events arrive,
 * and can also switch its text between two colours. Flags on this component track hover, press and
 * disabled state, because an Image only shows the last sprite it was given. While OnDisabled is
 * true, every pointer handler does nothing. Enabled and Disabled are the public way to change that
 * state. Pulsate is an endless coroutine that makes the button grow and shrink.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;


namespace MelsaVo
{
    public class ButtonState : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] private Image buttonImage;
        [SerializeField] private Button currentButton;
        [Space]
        [SerializeField] private bool allowInteractable;
        /// <summary>
        /// When set, the text switches between firstColor for enabled and secondColor for disabled;
        /// text must then be assigned.
        /// </summary>
        [SerializeField] private bool color;

        [SerializeField] private Color firstColor;
        [SerializeField] private Color secondColor;

        [SerializeField] private TMP_Text text;


        [Header("Sprites")]
        [SerializeField] private Sprite normal;
        [SerializeField] private Sprite hover;
        [SerializeField] private Sprite pressed;
        [SerializeField] private Sprite disable;
        [HideInInspector] private bool onNormal;
        [HideInInspector] private bool onHover;
        [HideInInspector] private bool onPressed;
        [HideInInspector] private bool onDisabled;


        #region Properties
        public Image ButtonImage { get => buttonImage; set => buttonImage = value; }
        public Button CurrentButton { get => currentButton; set => currentButton = value; }
        public bool AllowInteractable { get => allowInteractable; set => allowInteractable = value; }
        public Sprite Normal { get => normal; set => normal = value; }
        public Sprite Hover { get => hover; set => hover = value; }
        public Sprite Pressed { get => pressed; set => pressed = value; }
        public Sprite Disable { get => disable; set => disable = value; }
        public bool OnNormal { get => onNormal; set => onNormal = value; }
        public bool OnHover { get => onHover; set => onHover = value; }
        public bool OnPressed { get => onPressed; set => onPressed = value; }
        public bool OnDisabled { get => onDisabled; set => onDisabled = value; }
        #endregion


        /// <summary>
        /// Falls back to components on the same object when the inspector fields are left empty.
        /// </summary>
        private void Awake()
        {
            if (ButtonImage == null)
            {
                ButtonImage = GetComponent<Image>();
            }

            if (CurrentButton == null)
            {
                CurrentButton = GetComponent<Button>();
            }
        }

        /// <summary>
        /// Hover is reset because a hidden button gets no pointer exit event, so the flag could
        /// otherwise stay true.
        /// </summary>
        private void OnEnable()
        {
            if (!OnDisabled)
            {
                ButtonImage.sprite = Normal;
                OnHover = false;
                if (color)
                {
                    text.color = firstColor;
                }
            }

            else
            {
                ButtonImage.sprite = Disable;
                if (color)
                {
                    text.color = secondColor;
                }
            }
        }

        /// <summary>
        /// A press shows the pressed sprite and plays the click sound only while the button is
        /// enabled.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (!OnDisabled)
            {
                ButtonImage.sprite = Pressed;
                OnPressed = true;
                AudioController.Instance.PlaySound(AudioKey.Click1);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (!OnDisabled)
            {
                // Releasing over the button shows hover, and releasing elsewhere shows normal.
                if (OnHover)
                {
                    ButtonImage.sprite = Hover;

                }
                else
                {
                    ButtonImage.sprite = Normal;
                }
                OnPressed = false;
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!OnDisabled)
            {
                // Coming back over the button while it is still held restores the pressed sprite
                // that OnPointerExit replaced.
                if (OnPressed)
                {
                    ButtonImage.sprite = Pressed;
                }

                else
                {
                    ButtonImage.sprite = Hover;
                }

                OnHover = true;
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (!OnDisabled)
            {
                // Leaving shows normal even while pressed, and OnPressed stays set so re-entering
                // can restore the pressed sprite.
                ButtonImage.sprite = Normal;
                OnHover = false;
            }
        }

        /// <summary>
        /// Clears every state flag so no stale hover or press survives a disable-enable cycle.
        /// </summary>
        public void Enabled()
        {
            OnPressed = false;
            OnHover = false;
            OnDisabled = false;
            if (ButtonImage != null)
            {
                ButtonImage.sprite = Normal;
            }

            if (CurrentButton != null)
            {
                CurrentButton.interactable = true;
            }
            if (color)
            {
                text.color = firstColor;
            }
        }

        public void Disabled()
        {
            OnDisabled = true;
            if (ButtonImage != null)
            {
                ButtonImage.sprite = Disable;
            }

            if (CurrentButton != null && AllowInteractable)
            {
                CurrentButton.interactable = false;
            }
            if (color)
            {
                text.color = secondColor;
            }
        }
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }
        /// <summary>
        /// Never ends on its own, so the caller must stop it. MoveTowards moves 0.01 along the
        /// whole vector each frame, so going from scale 1 to 1.1 (a distance of about 0.173) takes
        /// about 18 frames each way. It reaches the target exactly, which lets the inequality
        /// checks flip direction.
        /// </summary>
        public IEnumerator Pulsate()
        {
            bool growing = true;
            while (true)
            {
                if (growing)
                {
                    if (gameObject.transform.localScale != new Vector3(1.1f, 1.1f, 1.1f))
                    {
                        gameObject.transform.localScale = Vector3.MoveTowards(gameObject.transform.localScale, new Vector3(1.1f, 1.1f, 1.1f), 0.01f);
                    }
                    else
                    {
                        growing = false;
                    }
                }
                else
                {
                    if (gameObject.transform.localScale != new Vector3(1f, 1f, 1f))
                    {
                        gameObject.transform.localScale = Vector3.MoveTowards(gameObject.transform.localScale, new Vector3(1f, 1f, 1f), 0.01f);
                    }
                    else
                    {
                        growing = true;
                    }
                }

                yield return null;
            }
        }
    }
}
