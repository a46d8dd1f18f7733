/*
 * Each frame reads kingCardEffect.CurrentEffectParameter and turns off some of kingObj, qeenObj
 * and jaletObj according to its value. Nothing here turns them back on, so an object stays hidden
 * once a value has hidden it.
 */
using MelsaVo;
using UnityEngine;

public class KingCheck : MonoBehaviour
{
    [SerializeField] GameObject kingObj;
    [SerializeField] GameObject qeenObj;
    [SerializeField] GameObject jaletObj;
    [SerializeField] GameplayCardEffect kingCardEffect;

    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {

        // Values 2, 3, 6, 9 and 10, and any unlisted value, leave all three objects as they are;
        // for example, 8 hides kingObj and jaletObj.
        switch (kingCardEffect.CurrentEffectParameter)
        {
            case 1:
                jaletObj.SetActive(false);
                break;
            case 2:
            case 3:
            case 6:
            case 9:
            case 10:
                break;
            case 4:
                qeenObj.SetActive(false);
                break;
            case 7:
                kingObj.SetActive(false);
                break;
            case 5:
                jaletObj.SetActive(false);
                qeenObj.SetActive(false);
                break;
            case 8:
                kingObj.SetActive(false);
                jaletObj.SetActive(false);
                break;
            case 11:
                kingObj.SetActive(false);
                qeenObj.SetActive(false);
                break;
        }
    }
}
