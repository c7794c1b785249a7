/*
 * Holds one XP requirement, identified by a weapon level ID and a weapon type ID rather than its
 * own ID.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
	[System.Serializable]
	public sealed class WeaponGoal
	{
		#region Properties
		[JsonProperty("weapon_level_id")]	public int WeaponLevelID { get; set; }
		[JsonProperty("weapon_type_id")] 	public int WeaponTypeID { get; set; }
		[JsonProperty("xp_required")]		public int XPRequired { get; set; }
		#endregion
	}
}
