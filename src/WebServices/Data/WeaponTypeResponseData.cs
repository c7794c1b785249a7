/*
 * Json.NET mapping for one weapon type entry in a server response: its ID, collected blueprint
 * count, ownership flag, level ID and selected weapon.
 */
using System;
using Newtonsoft.Json;

namespace SYBEVAN.WebServices.Data
{
	[Serializable]
	public sealed class WeaponTypeResponseData
	{
		[JsonProperty("id")]
		public int ID { get; set; }

		[JsonProperty("blueprints_collected")]
		public int BlueprintsCollected { get; set; }

		[JsonProperty("is_owned")]
		public bool IsOwned { get; set; }

		[JsonProperty("level_id")]
		public int LevelID { get; set; }

		[JsonProperty("weapon_selected")]
		public int WeaponSelected { get; set; }
	}
}
