using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
    [System.Serializable]
    public sealed class BotData
    {
        /// <summary>
        /// ID of the account that belongs to the bot
        /// </summary>
        [JsonProperty("user_id")]
        public int UserID { get; set; }
        
        /// <summary>
        /// Newtonsoft.Json leaves this null when the name key is absent.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
