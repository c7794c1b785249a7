/*
 * Holds the typed responses for server-side calls. Each derives from Response and adds its own
 * "data" shape, such as a single payload, a list or a bool. ServerAuthenticateUserResponse also
 * provides IndexOf to find a user's entry by ID.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Source.Core.WebServices.Payloads.Server;

namespace Source.Core.WebServices.Responses.Server
{
    public sealed class AuthenticateServerResponse : Response
    {
        [JsonProperty("data")]
        public ServerAuthResponsePayload Data { get; set; }
    }
    
    /// <summary>
    /// The "data" list holds one ServerUserData per returned user, in the order the server sends
    /// them.
    /// </summary>
    public sealed class ServerAuthenticateUserResponse : Response
    {
        [JsonProperty("data")]
        public List<ServerUserData> Data { get; set; }

        /// <summary>
        /// Searches Data in order and returns the index of the first entry whose UserID matches.
        /// For users 7, 12, 12, IndexOf(12) gives 1, and IndexOf(5) gives -1.
        /// </summary>
        public int IndexOf(int userID)
        {
            // A null or empty list returns -1 at once, so callers get the same "not found" value
            // and never a null reference.
            if (Data == null || Data.Count == 0)
            {
                return -1;
            }

            for (int i = 0; i < Data.Count; i++)
            {
                if (Data[i].UserID == userID)
                {
                    return i;
                }
            }

            return -1;
        }
    }
    
    /// <summary>
    /// Response class for a new room creation request
    /// </summary>
    public class ServerRoomInfo
    {
        /// <summary>
        /// RoomID and RoomCode come back from the server and are not part of the create request
        /// sent in ServerCreateRoomInfo.
        /// </summary>
        [JsonProperty("room_id")]
        public int RoomID { get; set; }
        
        [JsonProperty("room_name")]
        public string RoomName { get; set; }
        
        [JsonProperty("room_code")]
        public string RoomCode { get; set; }
        
        [JsonProperty("playlist_id")]
        public int PlaylistID { get; set; }
        
        [JsonProperty("game_mode_id")]
        public int GameModeID { get; set; }
        
        [JsonProperty("map_id")]
        public int MapID { get; set; }
        
        [JsonProperty("min_players")]
        public int MinPlayers { get; set; }
        
        [JsonProperty("max_players")]
        public int MaxPlayers { get; set; }
        
        [JsonProperty("max_spectators")]
        public int MaxSpectators { get; set; }
        
        /// <summary>
        /// Mapped from "owner_id", matching ServerCreateRoomInfo.HostID.
        /// </summary>
        [JsonProperty("owner_id")]
        public int HostID { get; set; }
        
        /// <summary>
        /// IsPrivate and IsCustom are ints here but bools in ServerCreateRoomInfo. Code copying
        /// between the two must convert them, for example treating non-zero as true.
        /// </summary>
        [JsonProperty("is_private")]
        public int IsPrivate { get; set; }
        
        [JsonProperty("is_custom")]
        public int IsCustom { get; set; }
        
        /// <summary>
        /// AllowSpectators stays a bool, unlike the two flags above it.
        /// </summary>
        [JsonProperty("allow_spectators")]
        public bool AllowSpectators { get; set; }
    }
    
    /// <summary>
    /// Lists one ServerRoomInfo for each room the server returns.
    /// </summary>
    public sealed class ServerCreateRoomsResponse : Response
    {
        [JsonProperty("data")]
        public List<ServerRoomInfo> Data { get; set; }
    }

    public sealed class ServerDestroyRoomsResponse : Response
    {
        [JsonProperty("data")]
        public List<ServerDestroyRoomInfo> Data { get; set; }
    }

    /// <summary>
    /// Adds no members, so only the base success, error and status values are available.
    /// </summary>
    public sealed class ServerDisconnectUserResponse : Response
    {
    }
    
    public sealed class ServerSubmitScoresResponse : Response
    {
        [JsonProperty("data")]
        public List<ServerScoreResponseUserData> Data { get; set; }
    }
    
    /// <summary>
    /// "data" is read as a single JSON boolean, not an object.
    /// </summary>
    public sealed class ServerUpdateRoomResponse : Response
    {
        [JsonProperty("data")]
        public bool Data { get; set; }
    }
}
