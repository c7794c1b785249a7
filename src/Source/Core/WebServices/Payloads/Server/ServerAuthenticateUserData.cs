/*
 * Forms one entry in the list passed to IAPIService.AuthenticateUsers: room, game mode, privacy
 * flag and the user's credentials.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Payloads.Server
{
	public struct ServerAuthenticateUserData
	{
		[JsonProperty("room_id")]
		public int RoomID;
		[JsonProperty("game_mode_id")]
		public int GameModeID;
		[JsonProperty("is_private")]
		public bool IsPrivate;
		/// <summary>
		/// Auth is a struct, so a default entry holds user ID zero and a null token rather than a
		/// null Auth.
		/// </summary>
		[JsonProperty("auth")]
		public ServerAuthenticateUserAuth Auth;
	}
}
