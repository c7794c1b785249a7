using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
    /// <summary>
    /// The port arrives as a string, so callers must parse it before using it as a number.
    /// </summary>
    [System.Serializable]
    public sealed class CDNData
    {
        //IP this is served up at (dynamically)
        [JsonProperty("cdn_url")]
        public string CDNURL { get; set; }

        //Port it's served up at (dynamically)
        [JsonProperty("cdn_port")]
        public string CDNPort { get; set; }
    }
}
