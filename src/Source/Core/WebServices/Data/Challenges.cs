/*
 * Challenge and ChallengeCategory are serializable records that Newtonsoft.Json builds from server
 * JSON. A challenge carries its requirement and reward numbers as plain values. It refers to its
 * category and reward badge only by integer IDs. The multiplier properties are floats, so
 * fractional JSON numbers deserialize without loss.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
    [System.Serializable]
    public sealed class Challenge : BaseData
    {
        [JsonProperty("category_id")]
        public int CategoryID { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("asset")]
        public string Asset { get; set; }

        /// <summary>
        /// "levels" and "challenge_levels" are separate keys held in separate integers; nothing
        /// here ties one to the other.
        /// </summary>
        [JsonProperty("levels")]
        public int Levels { get; set; }

        [JsonProperty("challenge_levels")]
        public int ChallengeLevels { get; set; }

        [JsonProperty("requirement_type")]
        public string RequirementType { get; set; }

        [JsonProperty("requirement_amount")]
        public int RequirementAmount { get; set; }

        [JsonProperty("requirement_multiplier")]
        public float RequirementMultiplier { get; set; }

        [JsonProperty("reward_gold")]
        public int RewardGold { get; set; }

        [JsonProperty("reward_multiplier")]
        public float RewardMultiplier { get; set; }

        /// <summary>
        /// An int, so a missing or null-free absent key leaves this at 0 rather than marking the
        /// reward as absent.
        /// </summary>
        [JsonProperty("reward_badge_id")]
        public int RewardBadgeID { get; set; }
    }

    /// <summary>
    /// ChallengeCategory adds only a name to BaseData's ID and Description.
    /// </summary>
    [System.Serializable]
    public sealed class ChallengeCategory : BaseData
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
