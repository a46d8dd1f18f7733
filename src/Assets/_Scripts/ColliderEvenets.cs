/*
 * Forwards Unity's mouse messages and 2D trigger-stay callback on this object's collider to four
 * serialized event fields, which are set in the Inspector or through the properties. The mouse
 * handlers pass null to Invoke, while the trigger handler passes the other Collider2D.
 */
using UnityEngine;

namespace MelsaVo
{
	public class ColliderEvenets : MonoBehaviour
	{
		[Space]
		[Header("Events")]
		[SerializeField]
		private Event onMouseDownEvent;

		[Space]
		[SerializeField]
		private Event onMouseEnterEvent;
		
		[Space]
		[SerializeField]
		private Event onMouseExitEvent;
		
		[Space]
		[SerializeField]
		private Event onTriggerStay2DEvent;

		public Event OnMouseDownEvent { get => onMouseDownEvent; set => onMouseDownEvent = value; }
		public Event OnMouseEnterEvent { get => onMouseEnterEvent; set => onMouseEnterEvent = value; }
		public Event OnMouseExitEvent { get => onMouseExitEvent; set => onMouseExitEvent = value; }
		public Event OnTriggerStay2DEvent { get => onTriggerStay2DEvent; set => onTriggerStay2DEvent = value; }

		private void OnMouseDown()
		{
			OnMouseDownEvent.Invoke(null);
		}
		
		private void OnMouseEnter()
		{
			OnMouseEnterEvent.Invoke(null);
		}

		private void OnMouseExit()
		{
			OnMouseExitEvent.Invoke(null);
		}

		/// <summary>
		/// Unity sends this once per physics step for as long as another collider stays inside this
		/// trigger, so the event can fire many times during one contact.
		/// </summary>
		private void OnTriggerStay2D(Collider2D collision)
		{
			OnTriggerStay2DEvent.Invoke(collision);
		}
	}
}
