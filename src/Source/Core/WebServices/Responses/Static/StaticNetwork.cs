/*
 * StaticDataResponse carries the StaticData set under "data" along with the common Response
 * fields.
 */
using Newtonsoft.Json;
using Source.Core.WebServices.Data;

namespace Source.Core.WebServices.Responses.Static
{
    public sealed class StaticDataResponse : Response
    { 
        [JsonProperty("data")]
        public StaticData StaticData { get; set; }
    }
}
