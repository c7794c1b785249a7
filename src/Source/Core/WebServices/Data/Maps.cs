/*
 * Map is the serializable record for a playable map. Size arrives as a string rather than a
 * number, and IsVisible is read directly from the "is_visible" key.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
    [System.Serializable]
    public sealed class Map : BaseData
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("asset")]
        public string Asset { get; set; }

        [JsonProperty("size")]
        public string Size { get; set; }

        [JsonProperty("is_visible")]
        public bool IsVisible { get; set; }
    }
}
