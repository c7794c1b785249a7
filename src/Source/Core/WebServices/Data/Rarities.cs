/*
 * Rarity is the serializable record for a rarity tier: its name, its color packed into a single
 * int, and the highest level it allows.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
    [System.Serializable]
    public sealed class Rarity : BaseData
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("color")]
        public int Color { get; set; }

        [JsonProperty("max_level")]
        public int MaxLevel { get; set; }
    }
}
