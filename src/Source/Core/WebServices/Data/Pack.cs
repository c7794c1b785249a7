/*
 * Pack is the serializable record for a pack. Its integer "rarity_id" is converted straight into
 * the BountyRarity enum, and its timing and cost fields are whole minutes and amounts.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
    [System.Serializable]
    public sealed class Pack : BaseData
    {        
        /// <summary>
        /// Newtonsoft.Json maps the JSON integer to the enum member with that numeric value. A
        /// number with no matching member is still stored as an undefined enum value.
        /// </summary>
        [JsonProperty("rarity_id")]
        public BountyRarity Rarity { get; set; }
        
        [JsonProperty("open_time_in_minutes")]
        public int OpenTimeInMinutes { get; set; }
        
        [JsonProperty("minutes_per_interval")]
        public int MinutesPerInterval { get; set; }
        
        [JsonProperty("cost_per_interval")]
        public int CostPerInterval { get; set; }
    }
}
