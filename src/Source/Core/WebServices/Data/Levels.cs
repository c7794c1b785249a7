/*
 * Level is the serializable record for one level, holding its tier, XP threshold and gold reward
 * as integers read from server JSON.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
    [System.Serializable]
    public sealed class Level : BaseData
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("asset")]
        public string Asset { get; set; }

        [JsonProperty("tier")]
        public int Tier { get; set; }

        [JsonProperty("xp_required")]
        public int XPRequireed { get; set; }

        [JsonProperty("reward_gold")]
        public int RewardGold { get; set; }
    }
}
