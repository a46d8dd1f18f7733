/*
 * Flies a currency icon to a target position while scaling and resizing it, then hides itself.
 * MoveTo resets the scale, plays a sound chosen by currency type, sets the sprite at 52 by 52 and
 * restarts the movement coroutine. The coroutine reports completion through a callback.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace MelsaVo
{
	public class CurrencyMovingObject : MovingObject
	{
		[Space]
		[SerializeField]
		private Currency currentCurrency;

		[Space]
		[SerializeField]
		public Sprite sprite;

		public Currency CurrentCurrency { get => currentCurrency; set => currentCurrency = value; }


		public void MoveTo(Vector3 targetPosition, float time, Vector3 finishScale, Vector2 finishSize, UnityAction finishMoveAction)
		{
			transform.localScale = Vector3.one;

			if (CurrentCurrency.Type == CurrencyTypes.Lolipop)
				AudioController.Instance.PlaySound(AudioKey.CurrencyMovingType1);
			else
				AudioController.Instance.PlaySound(AudioKey.CurrencyMovingType2);

			MainSpriteRenderer.sprite = sprite;
			MainSpriteRenderer.size = new Vector2(52, 52);

			// Stopping earlier coroutines keeps two movements from fighting over the same
			// transform when MoveTo is called again mid-flight.
			StopAllCoroutines();
			StartCoroutine(MoveToTarget(targetPosition, time, finishScale, finishSize, finishMoveAction));
		}


		private IEnumerator MoveToTarget(Vector3 targetPosition, float time, Vector3 finishScale, Vector2 finishSize, UnityAction finishMoveAction)
		{
			IsMove = true;

			Vector3 tempBasePosition = transform.localPosition;
			Vector3 tempBaseScale = transform.localScale;
			Vector2 tempBaseSize = MainSpriteRenderer.size;
			float currentMoveTime = 0;

			yield return new WaitForSeconds(0.15f);

			// Position, scale and size share one factor, elapsed time over time. Lerp clamps that
			// factor at 1, so after time seconds the icon sits on the target and the loop ends.
			// Movement begins after a 0.15 second pause.
			while (Vector3.Distance(transform.localPosition, targetPosition) > 0.1f)
			{
				transform.localPosition = Vector3.Lerp(tempBasePosition, targetPosition, currentMoveTime / time);
				transform.localScale = Vector3.Lerp(tempBaseScale, finishScale, currentMoveTime / time);
				MainSpriteRenderer.size = Vector2.Lerp(tempBaseSize, finishSize, currentMoveTime / time);
				currentMoveTime += Time.deltaTime;
				yield return null;
			}


			IsMove = false;

			if (finishMoveAction != null)
				finishMoveAction.Invoke();

			gameObject.SetActive(false);
		}
	}
}
