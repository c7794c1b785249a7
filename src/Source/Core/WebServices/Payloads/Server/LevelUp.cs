/*
 * Pairs a reached level ID with the unlocks listed for it, both read from JSON keys.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Source.Core.WebServices.Payloads.Server
{
	public struct LevelUp
	{
		[JsonProperty("level_id")]
		public int LevelID;
		[JsonProperty("unlocks")]
		public List<LevelUpUnlock> Unlocks;
	}
}
