/*
 * Exposes the game's static catalog, loaded through Configure from a StaticData object. Most kinds
 * of content appear twice: as a full list property and as a lookup that takes an integer ID. A few
 * are list-only, such as Bots and WeaponTypes sits apart from its lookup. Weapons can also be
 * reached by weapon type or by recipe. CDN details and the client IP are exposed as single values
 * beside the lists, and the service is disposable.
 */
using Source.Core.WebServices.Data;
using Source.Core.WebServices.Payloads;
using Source.Core.WebServices.Payloads.Authentication;
using Source.Core.WebServices.Responses;

using SYBEVAN.WebServices.Data;

using System.Collections.Generic;

namespace Source.Core.WebServices
{
    public interface IDataService : System.IDisposable
    {
        List<Avatar> Avatars { get; }
        List<BotData> Bots { get; }

        List<Badge> Badges { get; }
        List<BadgeCategory> BadgeCategtories { get; }

        List<Challenge> Challenges { get; }
        /// <summary>
        /// A separate integer from the Challenges list, so it need not equal that list's count.
        /// </summary>
        int TotalChallengeLevelCount { get; }
        List<ChallengeCategory> ChallengeCategories { get; }

        List<DirectiveData> Directives { get; }

        List<RoomConfig> RoomConfigs { get; }
        List<GameMode> GameModes { get; }

        List<Level> Levels { get; }

        List<Map> Maps { get; }

        List<Medal> Medals { get; }
        List<MedalCategory> MedalCategories { get; }

        List<Perk> Perks { get; }
        List<PerkCategory> PerkCategories { get; }

        List<Playlist> Playlists { get; }

        List<Rarity> Rarities { get; }

        List<StoreBundleData> StoreBundles { get; }
        List<StoreBundleCategoryData> StoreBundleCategories { get; }

        /// <summary>
        /// A standalone total, not derived from the Weapons list shown here.
        /// </summary>
        int TotalArmoryCount { get; }
        List<Weapon> Weapons { get; }
        List<WeaponCategory> WeaponCategories { get; }

        List<Pack> Packs { get; }

        CDNData CDNData { get; }

        /// <summary>
        /// Takes the whole StaticData object at once rather than one category at a time.
        /// </summary>
        void Configure(StaticData staticData);

        Avatar GetAvatar(int id);

        Badge GetBadge(int id);
        BadgeCategory GetBadgeCategory(int id);

        Challenge GetChallenge(int id);
        ChallengeCategory GetChallengeCategory(int id);

        /// <summary>
        /// Keyed by directive ID and returns DirectiveData, the element type of Directives.
        /// </summary>
        DirectiveData GetDirectiveData(int directiveID);

        RoomConfig GetRoomConfig(int id);
        GameMode GetGameMode(int id);

        Level GetLevel(int id);

        Map GetMap(int id);

        Medal GetMedal(int id);
        MedalCategory GetMedalCategory(int id);

        Perk GetPerk(int id);
        PerkCategory GetPerkCategory(int id);

        Playlist GetPlaylist(int id);

        Rarity GetRarity(int id);

        StoreBundleData GetStoreBundleData(int id);
        StoreBundleCategoryData GetStoreBundleCategoryData(int id);

        Weapon GetWeapon(int id);
        WeaponCategory GetWeaponCategory(int id);

        WeaponType GetWeaponType(int id);
        /// <summary>
        /// Keyed by weapon type ID, not by weapon ID, unlike GetWeapon.
        /// </summary>
        Weapon GetBaseWeapon(int weaponTypeID);

        /// <summary>
        /// Keyed by recipe ID; recipes have no list property here.
        /// </summary>
        WeaponRecipe GetWeaponRecipe(int weaponRecipeID);

        List<WeaponType> WeaponTypes { get; }

        Pack GetPack(int packID);

        /// <summary>
        /// Held as a plain string, with no parsed address type.
        /// </summary>
        string ClientIP { get; }
    }
}
