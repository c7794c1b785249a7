/*
 * Names one room for IAPIService.DestroyRooms; Destroy is an integer, not a bool.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Payloads.Server
{
	public struct ServerDestroyRoomInfo
	{
		[JsonProperty("room_id")]
		public int RoomID;

		[JsonProperty("destroy")]
		public int Destroy;
	}
}
