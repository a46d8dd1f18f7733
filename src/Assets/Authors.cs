/*
 * Two-page panel pager: Start shows page one with the left button disabled, and Right and Left
 * slide both pages 1500 units sideways and swap which button is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using MelsaVo;

public class Authors : MonoBehaviour
{
    public GameObject page1;


    public GameObject page2;
    public ButtonState left, right;

    private void Start()
    {
        left.Disabled();
        right.Enabled();

    }

    public void Right()
    {
        right.Disabled();
        left.Enabled();
        // Page one moves off to the left while page two moves into the centre; Left reverses this.
        page1.transform.localPosition = new Vector3(-1500f, 0, 0);
        page2.transform.localPosition = new Vector3(0f, 0, 0);
    }

    public void Left()
    {
        left.Disabled();
        right.Enabled();
        page1.transform.localPosition = new Vector3(0f, 0, 0);
        page2.transform.localPosition = new Vector3(1500f, 0, 0);
    }

}
