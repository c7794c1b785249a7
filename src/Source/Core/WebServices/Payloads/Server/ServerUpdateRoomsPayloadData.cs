/*
 * Holds a room status update, with IDs, counts and state alike stored as strings.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Payloads.Server
{
	public struct ServerUpdateRoomsPayloadData
	{
		/// <summary>
		/// IAPIService.UpdateRoom takes these values as integers, so they must be turned into text
		/// to fill this struct. A field left unset serializes as null.
		/// </summary>
		[JsonProperty("room_id")]
		public string RoomID;

		[JsonProperty("game_mode_id")]
		public string GameModeID;
		[JsonProperty("map_id")]
		public string MapID;

		[JsonProperty("current_players")]
		public string CurrentPlayers;
		[JsonProperty("current_bots")]
		public string CurrentBots;
		[JsonProperty("current_spectators")]
		public string CurrentSpectators;

		[JsonProperty("room_state")]
		public string RoomState;
	}
}
