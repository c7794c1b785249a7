/*
 * GameMode is the serializable record for a game mode, filled by Newtonsoft.Json from server JSON.
 * The map list arrives as a single raw string in MapList. ParsedMapIDs is a separate, JSON-ignored
 * array that must be filled in code.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
    [System.Serializable]
    public sealed class GameMode : BaseData
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("asset")]
        public string Asset { get; set; }

        [JsonProperty("key")]
        public string Key { get; set; }

        /// <summary>
        /// A public field excluded from JSON, so it stays null after deserialization until other
        /// code assigns it.
        /// </summary>
        [JsonIgnore]
        public int[] ParsedMapIDs;

        [JsonProperty("time_limit")]
        public int TimeLimit { get; set; }

        [JsonProperty("goal_limit")]
        public int GoalLimit { get; set; }

        [JsonProperty("goal_type")]
        public string GoalType { get; set; }

        /// <summary>
        /// The internal setter still works during deserialization, because Newtonsoft.Json uses
        /// non-public setters on properties marked with JsonProperty. Code outside this assembly
        /// cannot change it.
        /// </summary>
        [JsonProperty("map_list")]
        public string MapList { get; internal set; }

        [JsonProperty("is_teambased")]
        public bool IsTeamBased { get; set; }

        [JsonProperty("is_visible")]
        public bool IsVisible { get; set; }
    }

}
