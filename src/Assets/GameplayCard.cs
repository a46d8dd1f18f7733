/*
 * Unity component that stores one serialized active flag and exposes it through IsActive.
 */
using UnityEngine;

namespace MelsaVo
{
    public class GameplayCard : MonoBehaviour
    {
        [SerializeField] private bool isActive;

        public bool IsActive { get => isActive; set => isActive = value; }
    }
}
