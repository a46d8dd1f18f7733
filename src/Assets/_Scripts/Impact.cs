/*
 * Sets a transform's position either in local space or in world space, depending on the IsLocal
 * flag. The per-axis setters replace one coordinate and copy the other two from the current
 * position in that same space, so the remaining axes stay where they are.
 */
using UnityEngine;

namespace MelsaVo
{
	public class Impact : MonoBehaviour
	{
		[Space]
		[SerializeField]
		private bool isLoccal;

		public bool IsLocal { get => isLoccal; set => isLoccal = value; }


		public void SetPosition(Vector3 position)
		{
			if (IsLocal)
				transform.localPosition = position;
			else
				transform.position = position;
		}
		
		public void SetPositionX(float value)
		{
			if (IsLocal)
				transform.localPosition = new Vector3(value, transform.localPosition.y, transform.localPosition.z);
			else
				transform.position = new Vector3(value, transform.position.y, transform.position.z);
		}
		
		public void SetPositionY(float value)
		{
			if (IsLocal)
				transform.localPosition = new Vector3(transform.localPosition.x, value, transform.localPosition.z);
			else
				transform.position = new Vector3(transform.position.x, value, transform.position.z);
		}
		
		public void SetPositionZ(float value)
		{
			if (IsLocal)
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, value);
			else
				transform.position = new Vector3(transform.position.x, transform.position.y, value);
		}
	}

}
