/*
 * Top-level static data payload read by Json.NET. It holds one list per content kind, plus CDN
 * details, store and CDN URLs, a hash, a cached flag, stats and the client IP. No property has an
 * initializer, so a key missing from the JSON leaves its list or object null. It is Serializable,
 * so StorageService's binary write accepts it as well as JSON.
 */
using Newtonsoft.Json;
using SYBEVAN.WebServices.Data;
using System;
using System.Collections.Generic;

namespace Source.Core.WebServices.Data
{
	[Serializable]
	public sealed class StaticData
	{
		#region Static Data
		/// <summary>
		/// Code that iterates any of these lists should handle null for when the response omits
		/// that key.
		/// </summary>
		[JsonProperty("avatars")] 				public List<Avatar> Avatars { get; set; }
		[JsonProperty("bots")] 					public List<BotData> Bots { get; set; }
		[JsonProperty("badges")] 				public List<Badge> Badges { get; set; }
		[JsonProperty("badgecategories")] 		public List<BadgeCategory> BadgeCategories { get; set; }
		[JsonProperty("challenges")] 			public List<Challenge> Challenges { get; set; }
		[JsonProperty("challengecategories")] 	public List<ChallengeCategory> ChallengeCategories { get; set; }
		[JsonProperty("configs")] 				public List<RoomConfig> Configs { get; set; }
		[JsonProperty("directives")] 			public List<DirectiveData> Directives { get; set; }
		[JsonProperty("gamemodes")] 			public List<GameMode> GameModes { get; set; }
		[JsonProperty("levels")] 				public List<Level> Levels { get; set; }
		[JsonProperty("maps")] 					public List<Map> Maps { get; set; }
		[JsonProperty("medals")] 				public List<Medal> Medals { get; set; }
		[JsonProperty("medalcategories")] 		public List<MedalCategory> MedalCategories { get; set; }
		[JsonProperty("perks")] 				public List<Perk> Perks { get; set; }
		[JsonProperty("perkcategories")] 		public List<PerkCategory> PerkCategories { get; set; }
		[JsonProperty("playlists")] 			public List<Playlist> Playlists { get; set; }
		[JsonProperty("rarities")] 				public List<Rarity> Rarities { get; set; }
		[JsonProperty("storebundles")]			public List<StoreBundleData> StoreBundles { get; set; }
		[JsonProperty("storebundlecategories")]	public List<StoreBundleCategoryData> StoreBundleCategories { get; set; }
		[JsonProperty("weapons")] 				public List<Weapon> Weapons { get; set; }
		[JsonProperty("weapontypes")] 			public List<WeaponType> WeaponTypes { get; set; }
		[JsonProperty("weaponcategories")] 		public List<WeaponCategory> WeaponCategories { get; set; }
		[JsonProperty("weapongoals")] 			public List<WeaponGoal> WeaponGoals { get; set; }
		[JsonProperty("weaponrecipes")]			public List<WeaponRecipe> WeaponRecipes { get; set; }
		[JsonProperty("packs")] 				public List<Pack> Packs { get; set; }
		#endregion

		[JsonProperty("cdn")] 				    public CDNData CDN { get; set; }
		[JsonProperty("cdn_url")]				public string CDNURL { get; set; }
		[JsonProperty("store_url")]				public string StoreURL { get; set; }
		[JsonProperty("hash")] 					public string Hash { get; set; }
        /// <summary>
        /// A missing 'cached' key reads as false, and a missing 'stats' object as null.
        /// </summary>
        [JsonProperty("cached")]                public bool Cached { get; set; }
        [JsonProperty("stats")]                 public StaticDataStats Stats { get; set; }
        [JsonProperty("client_ip")]             public string ClientIP { get; set; }
    }

    /// <summary>
    /// Wraps the single count sent under 'stats'; if that field is absent it stays 0.
    /// </summary>
    [Serializable]
    public class StaticDataStats
    {
        [JsonProperty("total_armory_items")] public int TotalArmoryItems { get; set; }
    }
}
