/*
 * Lays level objects out in a straight line each time the component is enabled, in the editor as
 * well as in play.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class MapLevelsSpaceMaker : MonoBehaviour
{
    [Space]
    [SerializeField] Vector3 startPosition = Vector3.zero;
    [Space]
    [SerializeField] Vector3 step;
    [Space]
    [SerializeField] List<GameObject> levelsObjects;

    private void OnEnable()
    {
        for (int i = 0; i < levelsObjects.Count; i++)
        {
            // Object i sits i steps from the start, so with step (0,200,0) the third object is 400
            // above.
            levelsObjects[i].transform.localPosition = startPosition + step * i;
        }
    }
}
