/*
 * Unity component that stores one serialized integer, set in the Inspector or through
 * CurrentEffectParameter.
 */
using UnityEngine;

namespace MelsaVo
{
    public class GameplayCardEffect : MonoBehaviour
    {
        [SerializeField] private int currentEffectParameter;

        public int CurrentEffectParameter { get => currentEffectParameter; set => currentEffectParameter = value; }
    }
}
