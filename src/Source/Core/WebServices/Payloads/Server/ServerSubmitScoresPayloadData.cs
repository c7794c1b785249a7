/*
 * Carries the body of a score submission, with fields matching IAPIService.SubmitScores argument
 * for argument. Scores and Stats are per-user lists that both carry UserID, so the entries for one
 * player pair by that ID rather than by position.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Source.Core.WebServices.Payloads.Server
{
	public struct ServerSubmitScoresPayloadData
	{
		[JsonProperty("game_mode_id")]
		public int GameModeID;

		[JsonProperty("room_id")]
		public int RoomID;

		[JsonProperty("is_custom")]
		public bool IsCustom;

		[JsonProperty("game_version")]
		public int GameVersion;

		[JsonProperty("scores")]
		public List<ServerSubmitUserScoreInfo>  Scores;
		[JsonProperty("stats")]
		public List<ServerSubmitUserStatsInfo>  Stats;
		/// <summary>
		/// Holds bare integers, not user records.
		/// </summary>
		[JsonProperty("quits")]
		public List<int>    Quits;
	}
}
