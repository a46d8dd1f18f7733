/*
 * Unity component holding a sprite renderer reference and a moving flag, both serialized; it only
 * exposes them through properties.
 */
using UnityEngine;

namespace MelsaVo
{
	public class MovingObject : MonoBehaviour
	{
		[Space]
		[SerializeField]
		private SpriteRenderer mainSpriteRenderer;

		[Space]
		[SerializeField]
		private bool isMove;

		public SpriteRenderer MainSpriteRenderer { get => mainSpriteRenderer; set => mainSpriteRenderer = value; }
		public bool IsMove { get => isMove; set => isMove = value; }
	}
}
