using MelsaVo;
using System.Globalization;
using UnityEngine;

public class WorkshopController : MonoBehaviour
{
    void Start()
    {
        Affect a = new Affect();
        System.DateTime res =
            System.DateTime.Parse(a.LifeTimeInString, CultureInfo.CreateSpecificCulture("ru-RU"));
        string s = JsonUtility.ToJson(a);
    }
}
