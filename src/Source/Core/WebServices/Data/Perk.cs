/*
 * Perk and PerkCategory are serializable records that Newtonsoft.Json builds from server JSON. A
 * perk carries its timing, XP charge, availability flags and blueprint count as plain values. It
 * links to category, rarity and level only by integer IDs.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
    [System.Serializable]
    public sealed class Perk : BaseData
    {
        [JsonProperty("category_id")]
        public int CategoryID { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("asset")]
        public string Asset { get; set; }

        [JsonProperty("duration_time")]
        public int DurationTime { get; set; }

        [JsonProperty("xp_charge")]
        public int XPCharge { get; set; }

        [JsonProperty("rarity_id")]
        public int RarityID { get; set; }

        [JsonProperty("level_id")]
        public int LevelID { get; set; }

        [JsonProperty("is_mystery")]
        public bool IsMystery { get; set; }

        [JsonProperty("is_visible")]
        public bool IsVisible { get; set; }

        [JsonProperty("in_packs")]
        public bool InPacks { get; set; }

        /// <summary>
        /// An int count read directly from JSON. No check here keeps it positive.
        /// </summary>
        [JsonProperty("blueprints_needed")]
        public int BlueprintsNeeded { get; set; }
    }

    /// <summary>
    /// PerkCategory adds only a name to BaseData's ID and Description.
    /// </summary>
    [System.Serializable]
    public sealed class PerkCategory : BaseData
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
