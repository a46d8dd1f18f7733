/*
 * Serializable pairing of a name with a UnityEvent, so both can be edited in the Inspector;
 * LoadingScreen keeps its loading-finished listeners in one.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace MelsaVo
{
	[Serializable]
	public class CustomEvent
	{
		[SerializeField]
		private string name;

		[Space]
		[SerializeField]
		private UnityEvent mainEvent;

		public string Name
        {
            get { return name; }
            set { name = value; }
        }

		public UnityEvent MainEvent { get => mainEvent; set => mainEvent = value; }
	}
}
