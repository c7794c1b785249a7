/*
 * Holds one directive record read from JSON: three tiers of requirement amount, gold reward and
 * cooldown hours, plus two raw strings that CacheStringsToEnums turns into the Archetype and
 * Subtype enums. Those enum properties are ignored by Json.NET and keep their default values until
 * that method runs.
 */
using System;
using Newtonsoft.Json;
using Source.Core.WebServices.Data;
using SYBEVAN.Logging;

namespace SYBEVAN.WebServices.Data
{
	[Serializable]
	public sealed class DirectiveData : BaseData
	{
		// Primary Data
		[JsonProperty("asset")]
		public string Asset { get; set; }

		/// <summary>
		/// Internal, but the JsonProperty attribute still lets Json.NET fill it.
		/// </summary>
		[JsonProperty("requirement_type")]
		internal string RequirementType { get; set; }

		[JsonProperty("requirement_obj_type")]
		internal string RequirementObjType { get; set; } // Nullable

		[JsonProperty("requirement_obj_id")]
		public int RequirementObjID { get; set; }

		/// <summary>
		/// The numbered Amount, Reward and CooldownHours properties belong together by their
		/// suffix, forming tiers 1 to 3.
		/// </summary>
		[JsonProperty("requirement_amount1")]
		public int Amount1 { get; set; }

		[JsonProperty("reward_gold1")]
		public int Reward1 { get; set; }

		[JsonProperty("cooldown_hours1")]
		public int CooldownHours1 { get; set; }

		[JsonProperty("requirement_amount2")]
		public int Amount2 { get; set; }

		[JsonProperty("reward_gold2")]
		public int Reward2 { get; set; }

		[JsonProperty("cooldown_hours2")]
		public int CooldownHours2 { get; set; }

		[JsonProperty("requirement_amount3")]
		public int Amount3 { get; set; }

		[JsonProperty("reward_gold3")]
		public int Reward3 { get; set; }

		[JsonProperty("cooldown_hours3")]
		public int CooldownHours3 { get; set; }

		// Secondary Data
		[JsonIgnore]
		public DirectiveArchetype Archetype { get; private set; }

		[JsonIgnore]
		public DirectiveSubtype Subtype { get; private set; }

		internal void CacheStringsToEnums(ISBMLog logger)
		{
			// Matching is exact and case-sensitive; an unknown or null value is only logged and
			// leaves Archetype as it was.
			switch (RequirementType)
			{
				case "kills":
					Archetype = DirectiveArchetype.Kills;
					break;
				case "assists":
					Archetype = DirectiveArchetype.Assists;
					break;
				case "medals":
					Archetype = DirectiveArchetype.MedalsEarned;
					break;
				case "rounds":
					Archetype = DirectiveArchetype.RoundsPlayed;
					break;
				case "wins":
					Archetype = DirectiveArchetype.RoundsWon;
					break;
				default:
					logger.LogError(string.Format("Field {0}: {1} could not be mapped to the {2} enum!", "RequirementType", RequirementType, "Archetype"));
					break;
			}

			switch (RequirementObjType)
			{
				// A missing or empty object type is a valid case meaning no subtype, unlike a
				// missing requirement type, which is logged.
				case null:
				case "":
					Subtype = DirectiveSubtype.None;
					break;
				case "gamemode":
					Subtype = DirectiveSubtype.GameMode;
					break;
				case "weaponslot":
					Subtype = DirectiveSubtype.WeaponSlot;
					break;
				case "weapon":
					Subtype = DirectiveSubtype.Weapon;
					break;
				case "medal":
					Subtype = DirectiveSubtype.Medal;
					break;
				// Unknown strings are logged and leave Subtype unchanged.
				default:
					logger.LogError(string.Format("Field {0}: {1} could not be mapped to the {2} enum!", "RequirementObjType", RequirementObjType, "Subtype"));
					break;
			}
		}
	}
}
