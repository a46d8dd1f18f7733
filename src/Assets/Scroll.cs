/*
 * Pages a scrollbar in steps of 0.1 with left and right buttons. When the value nears either end,
 * the matching button is disabled and shows its disabled sprite.
 */
using UnityEngine;
using MelsaVo;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scroll : MonoBehaviour
{
    [SerializeField] private Scrollbar scrollbar;
    [SerializeField] private ButtonState left, right;

    private void Start()
    {
        scrollbar.value = 0.0f;
        left.OnDisabled = true;
        left.ButtonImage.sprite = left.Disable;

        // The right button starts enabled, but its sprite is not changed here.
        right.OnDisabled = false;
    }

    public void Next()
    {
        if (right.OnDisabled == false)
        {

            scrollbar.value += 0.1f;

            // The 0.95 and 0.05 thresholds leave slack for float steps. Scrollbar clamps value to
            // 0 to 1, so from 0.9 one step gives about 1.0 and disables right.
            if (scrollbar.value>=0.95f)
            {
                right.OnDisabled = true;
                right.ButtonImage.sprite = right.Disable;
            }

            if (scrollbar.value>0.05f)
            {
                left.OnDisabled = false;
                left.ButtonImage.sprite = left.Normal;
            }
        }
    }

    public void Prev()
    {
        if (left.OnDisabled == false)
        {
            scrollbar.value -= 0.1f;

            if (scrollbar.value < 0.95f)
            {
                right.OnDisabled = false;
                right.ButtonImage.sprite = right.Normal;
            }

            if (scrollbar.value <= 0.05f)
            {
                left.OnDisabled = true;
                left.ButtonImage.sprite = left.Disable;
            }
        }
    }
}
