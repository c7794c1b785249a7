/*
 * Gives a loadout's ID along with its primary and secondary IDs; the type sits in the
 * Payloads.Server namespace, so callers import that namespace.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Payloads.Server
{
	public struct UserLoadoutData
	{
		[JsonProperty("id")]
		public int ID;
		[JsonProperty("primary_id")]
		public int PrimaryID;
		[JsonProperty("secondary_id")]
		public int SecondaryID;
	}
}
