/*
 * Holds shared card size and card move and rotation timing values as read-only static properties
 * backed by private fields.
 */
using UnityEngine;

namespace MelsaVo
{
	public class Constants
	{
		public static Vector2 CardSize { get { return cardSize; } }
		public static float CardMoveTime { get { return cardMoveTime; } }
		public static float CardMoveSpeed { get { return cardMoveSpeed; } }
		public static float CardRotationTime { get { return cardRotationTime; } }
		public static float CardRotationSpeed { get { return cardRotationSpeed; } }


		/// <summary>
		/// This is a static field rather than a const because C# cannot declare a Vector2 struct as
		/// const; it holds 110 by 168.
		/// </summary>
		private static Vector2 cardSize = new Vector2(110, 168);
		private const float cardMoveTime = 0.35f;
		private const float cardMoveSpeed = 15;
		private const float cardRotationTime = 0.25f;
		private const float cardRotationSpeed = 15f;

	
	}
}
