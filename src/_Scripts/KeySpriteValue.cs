/*
 * Pairs a string key with a Sprite and is marked Serializable so Unity can show and save it inside
 * Inspector fields and lists.
 */
using System;
using UnityEngine;

namespace MelsaVo
{
	[Serializable]
	public class KeySpriteValue
    {
		[Space]
		[SerializeField]
		private string key;

		[Space]
		[SerializeField]
		private Sprite value;

		public string Key { get => key; set => key = value; }
		public Sprite Value { get => value; set => this.value = value; }
	}
}
