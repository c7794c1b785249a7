/*
 * Avatar is a serializable record that Newtonsoft.Json fills from the server's snake_case keys. It
 * inherits ID and Description from BaseData. Its one client-only value, GibPackageId, is excluded
 * from JSON.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
    [System.Serializable]
    public sealed class Avatar : BaseData
    {
        [JsonProperty("category_id")]
        public int CategoryID { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("asset")]
        public string Asset { get; set; }

        [JsonProperty("vo_asset")]
        public string VOAsset { get; set; }

        [JsonProperty("rarity_id")]
        public int RarityID { get; set; }

        [JsonProperty("level_id")]
        public int levelID { get; set; }

        [JsonProperty("is_mystery")]
        public bool IsMystery { get; set; }

        [JsonProperty("is_visible")]
        public bool IsVisible { get; set; }
        
        /// <summary>
        /// JsonIgnore means deserialization leaves this null and serialization omits it, so
        /// whatever needs it must assign it in code after the object is built.
        /// </summary>
        [JsonIgnore]
        public string GibPackageId { get; set; }
    }
}
