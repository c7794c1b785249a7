/*
 * Describes one inventory change as a path and an amount; Amount is typed object, so any JSON
 * value can pass through.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Payloads.Server
{
	public struct InventoryUpdate
	{
		[JsonProperty("path")]
		public string Path;
		[JsonProperty("amount")]
		public object Amount;
	}
}
