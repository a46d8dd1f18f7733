/*
 * At start, creates an Affect, parses its LifeTimeInString as a ru-RU date and converts it to
 * JSON.
 */
using MelsaVo;
using System.Globalization;
using UnityEngine;

public class WorkshopController : MonoBehaviour
{
    void Start()
    {
        Affect affect = new Affect();
        System.DateTime.Parse(affect.LifeTimeInString, CultureInfo.CreateSpecificCulture("ru-RU"));
        JsonUtility.ToJson(affect);
    }
}
