/*
 * FromJson parses the outer JSON, then parses the text in its json field a second time into
 * JsonData.
 */
using UnityEngine;

namespace MelsaVo
{
	public class PayloadData
	{
		public JsonData JsonData;
		public string json;
		public string signature;

		public static PayloadData FromJson(string json)
		{
			PayloadData payloadData = JsonUtility.FromJson<PayloadData>(json);
			payloadData.JsonData = JsonUtility.FromJson<JsonData>(payloadData.json);
			return payloadData;
		}
	}
}
