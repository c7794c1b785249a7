/*
 * Medal and MedalCategory are serializable records that Newtonsoft.Json fills from server JSON. A
 * medal links to its category and challenge by integer ID. XPMultiplier is a float, so fractional
 * values keep their precision.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
    [System.Serializable]
    public sealed class Medal : BaseData
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("category_id")]
        public int CategoryID { get; set; }

        [JsonProperty("asset")]
        public string Asset { get; set; }

        [JsonProperty("xp_multiplier")]
        public float XPMultiplier { get; set; }

        [JsonProperty("priority")]
        public int Priority { get; set; }

        [JsonProperty("challenge_id")]
        public int ChallengeID { get; set; }

        [JsonProperty("is_mystery")]
        public bool IsMystery { get; set; }

        [JsonProperty("is_visible")]
        public bool IsVisible { get; set; }
    }
    
    /// <summary>
    /// MedalCategory adds only a name to BaseData's ID and Description.
    /// </summary>
    [System.Serializable]
    public sealed class MedalCategory : BaseData
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }

}
