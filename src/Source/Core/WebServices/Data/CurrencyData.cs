using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
    /// <summary>
    /// CurrencyData
    /// Amount held of a single type of currency.
    /// </summary>
    [System.Serializable]
    public sealed class CurrencyData
    {
        /// <summary>
        /// The type value must match a CurrencyType member; Newtonsoft.Json accepts either its
        /// number or its name.
        /// </summary>
        [JsonProperty("type")]
        public CurrencyType Type { get; set; }

        [JsonProperty("amount")]
        public int Amount { get; set; }
    }
}
