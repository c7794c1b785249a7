/*
 * Places the list of rooms to destroy under a room_list key in the JSON.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Source.Core.WebServices.Payloads.Server
{
	public struct ServerDestroyRoomsPayloadData
	{
		[JsonProperty("room_list")]
		public List<ServerDestroyRoomInfo>    RoomList;
	}
}
