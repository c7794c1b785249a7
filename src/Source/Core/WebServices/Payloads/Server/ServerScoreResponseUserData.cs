/*
 * Holds one user's result after scores are submitted: the level ID, whether a bounty was won, and
 * a list of inventory changes.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Source.Core.WebServices.Payloads.Server
{
	public struct ServerScoreResponseUserData
	{
		[JsonProperty("user_id")]
		public int                     UserID;
		[JsonProperty("level_id")]
		public int                     LevelID;
		[JsonProperty("won_bounty")]
		public bool                    WonBounty;
		/// <summary>
		/// The C# name differs from its key; JSON reads and writes the inventory key.
		/// </summary>
		[JsonProperty("inventory")]
		public List<InventoryUpdate>   InventoryUpdates;
	}
}
