/*
 * Records one scored action for a user; Type and Action are plain integers, so their meanings are
 * not fixed by this struct.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Payloads.Server
{
	public struct ServerSubmitUserScoreInfo
	{
		[JsonProperty("type")]
		public int Type;
		[JsonProperty("action")]
		public int Action;
		[JsonProperty("item_id")]
		public int ItemID;
		[JsonProperty("amount")]
		public int Amount;
		[JsonProperty("xp")]
		public int XP;
		[JsonProperty("user_id")]
		public int UserID;
	}
}
