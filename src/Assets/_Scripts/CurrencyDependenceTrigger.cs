/*
 * Compares one currency of the current profile with a fixed number on every physics step and
 * raises one of two UnityEvents with the result. OnEnable caches the currency from the profile,
 * and FixedUpdate applies the chosen comparison to its Quantity.
 */
using UnityEngine;
using UnityEngine.Events;

namespace MelsaVo
{
    public class CurrencyDependenceTrigger : MonoBehaviour
	{
		[Space]
		[SerializeField]
		private CurrencyTypes currencyType;

		[Space]
		[SerializeField]
		private int value;

		[Space]
		[SerializeField]
		private BooleanOperationTypes booleanOperationType;

		[Space]
		[SerializeField]
		private UnityEvent conditionMet;

		[Space]
		[SerializeField]
		private UnityEvent conditionNotMet;

		[Space]
		[HideInInspector]
		private Currency currentCurrency;

		public CurrencyTypes CurrencyType { get => currencyType; set => currencyType = value; }
		public int Value { get => value; set => this.value = value; }
		public BooleanOperationTypes BooleanOperationType { get => booleanOperationType; set => booleanOperationType = value; }
		public UnityEvent ConditionMet { get => conditionMet; set => conditionMet = value; }
		public UnityEvent ConditionNotMet { get => conditionNotMet; set => conditionNotMet = value; }
		public Currency CurrentCurrency { get => currentCurrency; set => currentCurrency = value; }

		private void OnEnable()
		{
			CurrentCurrency = ProfilesController.Instance.CurrentProfile.GetCurrency(CurrencyType);
		}
		
		/// <summary>
		/// One of the two events is raised on every fixed step, not only when the result changes.
		/// With Value 100 and GreaterOrEqual, a Quantity of 100 invokes ConditionMet on each step.
		/// An operation type outside the five cases raises neither event.
		/// </summary>
		private void FixedUpdate()
		{
			switch (BooleanOperationType)
			{
				case BooleanOperationTypes.Less:
					if (CurrentCurrency.Quantity < Value)
						ConditionMet.Invoke();
					else
						ConditionNotMet.Invoke();
					break;
				case BooleanOperationTypes.Greater:
					if (CurrentCurrency.Quantity > Value)
						ConditionMet.Invoke();
					else
						ConditionNotMet.Invoke();
					break;
				case BooleanOperationTypes.Equal:
					if (CurrentCurrency.Quantity == Value)
						ConditionMet.Invoke();
					else
						ConditionNotMet.Invoke();
					break;
				case BooleanOperationTypes.GreaterOrEqual:
					if (CurrentCurrency.Quantity >= Value)
						ConditionMet.Invoke();
					else
						ConditionNotMet.Invoke();
					break;
				case BooleanOperationTypes.LessOrEqual:
					if (CurrentCurrency.Quantity <= Value)
						ConditionMet.Invoke();
					else
						ConditionNotMet.Invoke();
					break;
				default:
					break;
			}
		}
	}
}
