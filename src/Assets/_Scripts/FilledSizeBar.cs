/*
 * Drives a bar's RectTransform size and local position from a value between 0 and 1, interpolating
 * between minimum and maximum settings. SetValue applies the value at once, SetToValue animates
 * towards it with a coroutine, and both stop any animation already running.
 */
using System.Collections;
using UnityEngine;

namespace MelsaVo
{
    public class FilledSizeBar : MonoBehaviour
	{
		[Space]
		[SerializeField]
		private RectTransform rectTransform;

		[Space]
		[SerializeField]
		private float currentValue;

		[Space]
		[SerializeField]
		private Vector2 minimumSize;
		
		[SerializeField]
		private Vector2 maximumSize;

		[Space]
		[SerializeField]
		private Vector3 minimumPosition;

		[SerializeField]
		private Vector3 maximumPosition;

		[Space]
		[HideInInspector]
		private Coroutine goToValueCoroutine;

		public RectTransform RectTransform { get => rectTransform; set => rectTransform = value; }

		/// <summary>
		/// Clamps every assignment to the range 0 to 1, so 1.4 is stored as 1 and any negative
		/// value as 0.
		/// </summary>
		public float CurrentValue
		{
			get { return currentValue; }

			set
			{
				currentValue = value;

				if (currentValue < 0) currentValue = 0;
				if (currentValue > 1) currentValue = 1;
			}
		}

		public Vector3 MinimumSize { get => minimumSize; set => minimumSize = value; }
		public Vector2 MaximumSize { get => maximumSize; set => maximumSize = value; }
		public Vector3 MinimumPosition { get => minimumPosition; set => minimumPosition = value; }
		public Vector3 MaximumPosition { get => maximumPosition; set => maximumPosition = value; }
        public Coroutine GoToValueCoroutine { get => goToValueCoroutine; set => goToValueCoroutine = value; }

        public void SetValue(float value)
		{
			if (GoToValueCoroutine != null)
				StopCoroutine(GoToValueCoroutine);

			CurrentValue = value;

			RectTransform.sizeDelta = Vector2.Lerp(MinimumSize, MaximumSize, CurrentValue);
			RectTransform.localPosition = Vector3.Lerp(MinimumPosition, MaximumPosition, CurrentValue);
		}

		public void SetToValue(float value)
		{
			if (GoToValueCoroutine != null)
            {
				StopCoroutine(GoToValueCoroutine);
				GoToValueCoroutine = null;
			}

			// The coroutine takes CurrentValue before it is overwritten on the next line, so the
			// animation runs from the old value to the new one.
			GoToValueCoroutine = StartCoroutine(GoToValue(CurrentValue, value));

			CurrentValue = value;
		}
		
		/// <summary>
		/// Moves in 100 equal steps, one per frame, then sets the exact end value to cancel
		/// rounding; from 0.2 to 0.7 the step is 0.005. When both values are equal the step is 0,
		/// so only the final set runs. The target is not clamped here, but Lerp clamps its factor
		/// to 0–1.
		/// </summary>
		private IEnumerator GoToValue(float fromValue, float toValue)
		{
			float tempValue = fromValue;
			float step = (toValue - fromValue) / 100;
			while ((step > 0 && tempValue < toValue) || (step < 0 && tempValue > toValue))
			{
				RectTransform.sizeDelta = Vector2.Lerp(MinimumSize, MaximumSize, tempValue);
				RectTransform.localPosition = Vector3.Lerp(MinimumPosition, MaximumPosition, tempValue);
				tempValue += step;
				yield return null;
			}

			RectTransform.sizeDelta = Vector2.Lerp(MinimumSize, MaximumSize, toValue);
			RectTransform.localPosition = Vector3.Lerp(MinimumPosition, MaximumPosition, toValue);
		}
	}
}
