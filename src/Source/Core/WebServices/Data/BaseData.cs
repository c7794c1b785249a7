/*
 * BaseData is the abstract base for the data records, mapping the "id" and "description" keys that
 * every one of them shares.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
    [System.Serializable]
    public abstract class BaseData
    {
        [JsonProperty("id")]
        public int ID { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }
}
