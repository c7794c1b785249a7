/*
 * Defines the JSON shapes for server-side calls: request bodies that derive from Payload, plus
 * data types nested inside them or inside responses. Newtonsoft.Json maps each member by its
 * JsonProperty key. Public fields such as Loadout and RoomList are serialized the same way as
 * properties. Most request bodies wrap their content under a single "data" key.
 */
using Newtonsoft.Json;
using Source.Core.WebServices.Data;
using Source.Core.WebServices.Responses.Server;
using System.Collections.Generic;

namespace Source.Core.WebServices.Payloads.Server
{    
    /// <summary>
    /// Sends a list of ServerAuthenticateUserData entries under "data"; an empty list still
    /// produces an empty JSON array.
    /// </summary>
    public sealed class ServerAuthenticateUserPayload : Payload
    {
        [JsonProperty("data")]
        public List<ServerAuthenticateUserData> Data { get; set; }
    }

    /// <summary>
    /// Clan details as nested inside ServerUserData. It holds integers for the tag symbol and
    /// colors and a long for the creation value.
    /// </summary>
    public sealed class UserClanData
    {
        [JsonProperty("clan_id")]
        public int ClanID { get; set; }
        
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
        
        [JsonProperty("motto")]
        public string Motto { get; set; }
        
        [JsonProperty("tag")]
        public string tag { get; set; }
        
        [JsonProperty("tag_symbol")]
        public int TagSymbol { get; set; }
        
        [JsonProperty("tag_color1")]
        public int TagColor1 { get; set; }
        
        [JsonProperty("tag_color2")]
        public int TagColor2 { get; set; }

        [JsonProperty("member_amount")]
        public int MemberAmount { get; set; }

        [JsonProperty("owner_id")]
        public int OwnerID { get; set; }

        [JsonProperty("min_valor")]
        public int MinValor { get; set; }

        /// <summary>
        /// Stored as a long, so values too large for an int still deserialize.
        /// </summary>
        [JsonProperty("date_created")]
        public long DateCreated { get; set; }

        [JsonProperty("location_id")]
        public int LocationID { get; set; }

        [JsonProperty("can_invite")]
        public bool CanInvite { get; set; }

        [JsonProperty("is_private")]
        public bool IsPrivate { get; set; }
    }
    
    /// <summary>
    /// Deserialized as one element of ServerAuthenticateUserResponse.Data, which finds entries by
    /// UserID, even though it derives from Payload.
    /// </summary>
    public sealed class ServerUserData : Payload
    {
        /// <summary>
        /// A public field rather than a property. Newtonsoft.Json still reads and writes it, and it
        /// stays null when the key is missing.
        /// </summary>
        [JsonProperty("loadout")]
        public List<UserLoadoutData> Loadout;
        
        [JsonProperty("has_bounty")]
        public bool HasBounty;
        
        [JsonProperty("bounty_rarity")]
        public int BountyRarity;
        
        [JsonProperty("bounty_time")]
        public int BountyTime;

        /// <summary>
        /// Raw directive IDs; null if the key is absent, empty if the server sends [].
        /// </summary>
        [JsonProperty("directives")]
        public int[] DirectiveIDs;
        
        /// <summary>
        /// An int, not a bool, so callers must compare against a value rather than test it
        /// directly.
        /// </summary>
        [JsonProperty("is_admin")]
        public int IsAdmin { get; set; }
        
        [JsonProperty("user_id")]
        public int UserID { get; set; }
        
        [JsonProperty("alias")]
        public string Alias { get; set; }
        
        [JsonProperty("level_id")]
        public int LevelID { get; set; }
        
        [JsonProperty("xp")]
        public int XP { get; set; }
        
        [JsonProperty("league_id")]
        public int LeagueID { get; set; }
        
        [JsonProperty("valor")]
        public int Valor { get; set; }
        
        [JsonProperty("badge_id")]
        public int BadgeID { get; set; }
        
        [JsonProperty("avatar_id")]
        public int AvatarID { get; set; }
        
        [JsonProperty("perk_id")]
        public int PerkID { get; set; }

        /// <summary>
        /// Null when the JSON has no "clan" object or sends null.
        /// </summary>
        [JsonProperty("clan")]
        public UserClanData Clan { get; set; }
    }
    
    /// <summary>
    /// A struct, so ServerAuthPayload.Data returns a copy. Changing GameVersion through
    /// payload.Data fails to compile, and the whole ServerAuthData value must be reassigned
    /// instead.
    /// </summary>
    public struct ServerAuthData
    {
        [JsonProperty("game_version")]
        public int GameVersion { get; set; }
    }

    /// <summary>
    /// Wraps ServerAuthData under "data". Because the struct always has a value, "data" is always
    /// written, with GameVersion 0 if it was never set.
    /// </summary>
    public sealed class ServerAuthPayload : Payload
    {
        [JsonProperty("data")]
        public ServerAuthData Data { get; set; }
    }
    
    /// <summary>
    /// The data returned from server authentication: the caller's IP as a string, the game version
    /// and the assigned server ID.
    /// </summary>
    public sealed class ServerAuthResponsePayload : Payload
    {
        [JsonProperty("client_ip")]
        public string ClientIP { get; set; }
        
        [JsonProperty("game_version")]
        public int GameVersion { get; set; }
        
        [JsonProperty("server_id")]
        public int ServerID { get; set; }
    }
    
    /// <summary>
    /// One room request inside ServerCreateRoomsPayloadData.RoomList. No checks here relate the
    /// player counts or flags to each other.
    /// </summary>
    public sealed class ServerCreateRoomInfo
    {
        [JsonProperty("room_name")]
        public string RoomName { get; set; }
        
        [JsonProperty("server_id")]
        public int ServerID { get; set; }
        
        [JsonProperty("playlist_id")] 
        public int PlaylistID { get; set; }
        
        [JsonProperty("game_mode_id")]
        public int GameModeID { get; set; }
        
        [JsonProperty("map_id")]
        public int MapID { get; set; }
        
        /// <summary>
        /// The JSON key is "owner_id" while the property is HostID. Renaming the property keeps the
        /// wire format, but changing the key breaks it.
        /// </summary>
        [JsonProperty("owner_id")]
        public int HostID { get; set; }
        
        [JsonProperty("min_players")]
        public int MinPlayers { get; set; }
        
        [JsonProperty("max_players")]
        public int MaxPlayers { get; set; }
        
        [JsonProperty("max_spectators")]
        public int MaxSpectators { get; set; }
        
        [JsonProperty("is_private")]
        public bool IsPrivate { get; set; }
        
        [JsonProperty("is_custom")]
        public bool IsCustom { get; set; }
        
        [JsonProperty("allow_spectators")]
        public bool AllowSpectators { get; set; }
    }

    /// <summary>
    /// Holds the room list under "room_list" as a public field. A null list is written as null, not
    /// as an empty array.
    /// </summary>
    public sealed class ServerCreateRoomsPayloadData
    {
        [JsonProperty("room_list")]
        public List<ServerCreateRoomInfo> RoomList;
    }

    /// <summary>
    /// Nests the room list two levels down, as data.room_list.
    /// </summary>
    public sealed class ServerCreateRoomsPayload : Payload
    {
        [JsonProperty("data")]
        public ServerCreateRoomsPayloadData Data { get; set; }
    }
    
    public sealed class ServerDestroyRoomsPayload : Payload
    {
        [JsonProperty("data")]
        public ServerDestroyRoomsPayloadData Data { get; set; }
    }

    /// <summary>
    /// The "data" value here is a bare JSON array of integers, not an object.
    /// </summary>
    public sealed class ServerDisconnectUserPayload : Payload
    {
        [JsonProperty("data")]
        public List<int> Data { get; set; }
    }
    
    /// <summary>
    /// Data is a public field, unlike the properties used by the other payloads, but it serializes
    /// under "data" the same way.
    /// </summary>
    public sealed class ServerSubmitScoresPayload : Payload
    {
        [JsonProperty("data")]
        public ServerSubmitScoresPayloadData Data;
    }
    
    public sealed class ServerUpdateRoomPayload : Payload
    {
        [JsonProperty("data")]
        public ServerUpdateRoomsPayloadData Data { get; set; }
    }
}
