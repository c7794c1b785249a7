/*
 * Describes one unlock as a type string and the item ID it refers to.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Payloads.Server
{
	public struct LevelUpUnlock
	{
		[JsonProperty("type")]
		public string Type;
		[JsonProperty("item_id")]
		public int ItemID;
	}
}
