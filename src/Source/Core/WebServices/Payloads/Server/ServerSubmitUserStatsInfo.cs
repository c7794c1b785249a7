/*
 * Gathers one user's end-of-match statistics, keyed by UserID to pair with that user's score
 * entries. Every measure is an integer, Accuracy included, so a fractional value has to be scaled
 * or rounded before it is stored.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Payloads.Server
{
	public struct ServerSubmitUserStatsInfo
	{
		[JsonProperty("user_id")]
		public int UserID;
		[JsonProperty("time_played")]
		public int TimePlayed;
		[JsonProperty("tied")]
		public bool Tied;
		[JsonProperty("won")]
		public bool Won;
		[JsonProperty("gold")]
		public int Gold;
		[JsonProperty("score")]
		public int Score;
		[JsonProperty("kills")]
		public int Kills;
		[JsonProperty("assists")]
		public int Assists;
		[JsonProperty("deaths")]
		public int Deaths;
		[JsonProperty("suicides")]
		public int Suicides;
		[JsonProperty("killstreak")]
		public int Killstreak;
		[JsonProperty("medals")]
		public int Medals;
		[JsonProperty("accuracy")]
		public int Accuracy;
		[JsonProperty("valor")]
		public int Valor;
		/// <summary>
		/// Sent beside Valor, so the receiver gets both the standing value and its change for this
		/// match.
		/// </summary>
		[JsonProperty("valor_delta")]
		public int ValorDelta;
		/// <summary>
		/// This flag and BountyComplete are separate, so a user can hold a bounty that was not
		/// completed.
		/// </summary>
		[JsonProperty("has_bounty")]
		public bool HasBounty;
		[JsonProperty("bounty_complete")]
		public bool BountyComplete;
	}
}
