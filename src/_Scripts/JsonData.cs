/*
 * Plain record of purchase fields, public and without behaviour.
 */
namespace MelsaVo
{
	public class JsonData
	{
		public string orderId;
		public string packageName;
		public string productId;
		public long purchaseTime;
		public int purchaseState;
		public string purchaseToken;
	}
}
