/*
 * Parses a purchase receipt JSON with JsonUtility, then parses its Payload string as a second JSON
 * document into PayloadData.
 */
using UnityEngine;

namespace MelsaVo
{
	public class GooglePurchase
	{
		public PayloadData PayloadData;
		public string Store;
		public string TransactionID;
		public string Payload;

		public static GooglePurchase FromJson(string json)
		{
			GooglePurchase googlePurchase = JsonUtility.FromJson<GooglePurchase>(json);
			googlePurchase.PayloadData = MelsaVo.PayloadData.FromJson(googlePurchase.Payload);
			return googlePurchase;
		}
	}

}
