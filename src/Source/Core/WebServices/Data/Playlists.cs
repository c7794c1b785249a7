/*
 * Playlist is the serializable record for a playlist. Player and spectator limits arrive as
 * integers, and its game modes arrive as one raw string in GameModeList that this class does not
 * parse.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
    [System.Serializable]
    public sealed class Playlist : BaseData
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("game_mode_list")]
        public string GameModeList { get; set; }

        [JsonProperty("config_id")]
        public int ConfigID { get; set; }

        /// <summary>
        /// Min and max player counts are copied as given, with no check here that MinPlayers is at
        /// most MaxPlayers.
        /// </summary>
        [JsonProperty("min_players")]
        public int MinPlayers { get; set; }

        [JsonProperty("max_players")]
        public int MaxPlayers { get; set; }

        [JsonProperty("max_spectators")]
        public int MaxSpectators { get; set; }

        [JsonProperty("is_ranked")]
        public bool IsRanked { get; set; }

        [JsonProperty("is_visible")]
        public bool IsVisible { get; set; }
    }
}
