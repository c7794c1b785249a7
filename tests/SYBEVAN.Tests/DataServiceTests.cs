/*
 * Configures DataService straight from the static-data.json file that PlatformServer serves, with
 * no web call, and checks its lookups, the values it derives while configuring, and how it logs
 * bad entries. ReadStaticData parses the file, sets client_ip, lets a test edit the JSON, and
 * converts the result to StaticData. xUnit builds a new instance for each test, so every test gets
 * a fresh DataService and RecordingLogger.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Source.Core.WebServices;
using Source.Core.WebServices.Data;
using SYBEVAN.WebServices.Data;
using Xunit;

namespace SYBEVAN.Tests
{
	public sealed class DataServiceTests
	{
		private readonly RecordingLogger _logger = new RecordingLogger();
		private readonly DataService _data;

		public DataServiceTests()
		{
			_data = new DataService(_logger);
		}

		/// <summary>
		/// The stand-in server's static data, with the changes a test makes to it.
		/// </summary>
		private static StaticData ReadStaticData(Action<JObject> change = null)
		{
			var json = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "static-data.json")));
			// The file has no client_ip, because PlatformServer adds it for each request, so it is
			// set here for the ClientIP check.
			json["client_ip"] = "127.0.0.1";
			change?.Invoke(json);
			return json.ToObject<StaticData>();
		}

		[Fact]
		public void ListsAndLookUpsByIDCoverEveryType()
		{
			_data.Configure(ReadStaticData());

			Assert.Equal(3, _data.Weapons.Count);
			Assert.Equal(2, _data.Bots.Count);
			Assert.Equal(2, _data.StoreBundles.Count);
			Assert.Equal("Scout", _data.GetAvatar(1).Name);
			Assert.Equal("Veteran", _data.GetBadge(2).Name);
			Assert.Equal("Events", _data.GetBadgeCategory(2).Name);
			Assert.Equal("Survivor", _data.GetChallenge(2).Name);
			Assert.Equal("Combat", _data.GetChallengeCategory(1).Name);
			Assert.Equal("directive_wins", _data.GetDirectiveData(2).Asset);
			Assert.Equal("Low gravity", _data.GetRoomConfig(2).Name);
			Assert.Equal("tdm", _data.GetGameMode(2).Key);
			Assert.Equal(250, _data.GetLevel(3).XPRequireed);
			Assert.Equal("Foundry", _data.GetMap(1).Name);
			Assert.Equal("Headshot", _data.GetMedal(2).Name);
			Assert.Equal("Skill", _data.GetMedalCategory(2).Name);
			Assert.Equal("Shield", _data.GetPerk(2).Name);
			Assert.Equal("Defence", _data.GetPerkCategory(2).Name);
			Assert.Equal("Ranked", _data.GetPlaylist(2).Name);
			Assert.Equal("Rare", _data.GetRarity(2).Name);
			Assert.Equal("bundle.weapon.rifle", _data.GetStoreBundleData(2).SKU);
			Assert.Equal("Weapons", _data.GetStoreBundleCategoryData(2).Name);
			Assert.Equal("Heavy", _data.GetWeaponCategory(2).Name);
			Assert.Equal("Rocket", _data.GetWeaponType(2).Name);
			Assert.Equal(CurrencyType.gold, _data.GetWeaponRecipe(2).Recipe.Currencies[0].Type);
			Assert.Equal(BountyRarity.Legendary, _data.GetPack(2).Rarity);
			Assert.Equal("8081", _data.CDNData.CDNPort);
			Assert.Equal("127.0.0.1", _data.ClientIP);

			// An unknown ID gives null rather than throwing, and logs no error, as the empty error
			// list below shows.
			Assert.Null(_data.GetMap(99));
			Assert.Null(_data.GetWeapon(99));
			Assert.Null(_data.GetBadgeCategory(99));
			Assert.Null(_data.GetWeaponRecipe(99));
			Assert.Null(_data.GetPack(99));
			Assert.Empty(_logger.Errors);
		}

		[Fact]
		public void ConfigureDerivesLinksAndTotals()
		{
			_data.Configure(ReadStaticData());

			Assert.Equal("avatar_brute_Gibs", _data.GetAvatar(2).GibPackageId);
			// Same checks that the weapon is linked to the very WeaponType object found by its
			// weapon type ID, not to a copy.
			Assert.Same(_data.GetWeaponType(1), _data.GetWeapon(2).WeaponType);
			Assert.Equal(new[] { 1, 2 }, _data.GetWeaponType(1).WeaponGoals.Keys.OrderBy(level => level));
			Assert.Equal(500, _data.GetWeaponType(1).WeaponGoals[2].XPRequired);
			// The game mode's map_list text is split into IDs while configuring.
			Assert.Equal(new[] { 1, 2 }, _data.GetGameMode(1).ParsedMapIDs);
			Assert.Equal(new[] { 2 }, _data.GetGameMode(2).ParsedMapIDs);
			Assert.Equal((DirectiveArchetype.Kills, DirectiveSubtype.Weapon), (_data.GetDirectiveData(1).Archetype, _data.GetDirectiveData(1).Subtype));
			Assert.Equal((DirectiveArchetype.RoundsWon, DirectiveSubtype.GameMode), (_data.GetDirectiveData(2).Archetype, _data.GetDirectiveData(2).Subtype));
			Assert.Equal((DirectiveArchetype.MedalsEarned, DirectiveSubtype.None), (_data.GetDirectiveData(3).Archetype, _data.GetDirectiveData(3).Subtype));
			Assert.Equal(8, _data.TotalChallengeLevelCount);
			Assert.Equal(42, _data.TotalArmoryCount);
			Assert.Equal(1, _data.GetBaseWeapon(1).ID);
			Assert.Equal(3, _data.GetBaseWeapon(2).ID);
			Assert.Null(_data.GetBaseWeapon(99));
		}

		[Fact]
		public void BadEntriesAreLoggedAndTheFirstOfADuplicateIDIsKept()
		{
			// The edits add a second map with ID 1, a weapon whose type 99 does not exist, a map
			// list with an entry that is not a number, and directive strings that match no enum
			// value.
			_data.Configure(ReadStaticData(json =>
			{
				((JArray)json["maps"]).Add(new JObject { ["id"] = 1, ["name"] = "Copy" });
				((JArray)json["weapons"]).Add(new JObject { ["id"] = 4, ["name"] = "Orphan", ["weapon_type_id"] = 99 });
				json["gamemodes"][1]["map_list"] = "2,x";
				json["directives"][0]["requirement_type"] = "jumps";
				json["directives"][1]["requirement_obj_type"] = "vehicle";
			}));

			// The file has two maps, at indices 0 and 1, so the copy lands at index 2; the first
			// entry for ID 1 is kept, "Foundry" and not "Copy".
			Assert.Equal("Foundry", _data.GetMap(1).Name);
			Assert.Null(_data.GetWeapon(4).WeaponType);
			// From "2,x", the entry that cannot be parsed stays 0 in its place, giving 2 and 0,
			// and an error is logged.
			Assert.Equal(new[] { 2, 0 }, _data.GetGameMode(2).ParsedMapIDs);
			// Assert.Collection checks the count and the order, so this also pins the order in
			// which Configure logs: the directive fields first, then the map list, then the
			// duplicate, then the missing weapon type.
			Assert.Collection(_logger.Errors,
				error => Assert.StartsWith("Field RequirementType: jumps could not be mapped", error),
				error => Assert.StartsWith("Field RequirementObjType: vehicle could not be mapped", error),
				error => Assert.Equal("subString[1] : x could not be parsed!", error),
				error => Assert.StartsWith("Duplicate data found: Index: 2 ID: 1", error),
				error => Assert.Equal("Unable to find weapon type! Weapon: 4 WeaponTypeID: 99", error));
		}
	}
}
