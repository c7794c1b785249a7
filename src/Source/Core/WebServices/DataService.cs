/*
 * Holds one configured StaticData object and builds ID-keyed dictionaries over its lists so
 * callers can fetch avatars, weapons, game modes, store bundles and other records by ID. Configure
 * takes the write lock and stores the given object. It rebuilds each dictionary, mostly through
 * PopulateCollection, and fills derived data in place on the shared records: gib package names,
 * parsed map IDs, directive caches, weapon types and weapon goals. Property getters return the
 * lists held by StaticData, while Get methods look up the dictionaries; both take the read lock
 * and return null, or 0 for counts, until Configure has run. Dispose empties the dictionaries it
 * lists and drops StaticData under the same lock.
 */
using SYBEVAN.Logging;
using SYBEVAN.Utility;
using SYBEVAN.WebServices.Data;
using Source.Core.WebServices.Data;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Source.Core.WebServices
{
    /// <summary>
    /// Service class that encapsulates all data needed for the service to run.
    /// That includes GameModes, CDN data, Weapons, etc.
    /// </summary>
    public sealed class DataService : IDataService, IDisposable
    {
        /// <summary>
        /// Guards every field below: getters and lookups hold the read lock, and Configure and
        /// Dispose hold the write lock, so a reader never sees a dictionary that Configure has just
        /// replaced but not yet filled. It is created with the default constructor, so entering it
        /// again from the same thread, for example calling a getter while Configure holds the write
        /// lock, throws LockRecursionException.
        /// </summary>
        private ReaderWriterLockSlim _lock;
        /// <summary>
        /// The object passed to the last Configure call, or null before any call and after Dispose;
        /// the list properties return its members directly, and Configure writes derived values
        /// into the records it holds.
        /// </summary>
        private StaticData _staticData;
        /// <summary>
        /// Receives errors for null, duplicate and unresolved records during Configure, and is
        /// passed on to directive caching and map list parsing.
        /// </summary>
        private ISBMLog _logger;

        /// <summary>
        /// ID-keyed indexes over the matching StaticData lists, created as new instances on each
        /// Configure; when a list repeats an ID only the first record is kept, so a dictionary can
        /// hold fewer entries than its list.
        /// </summary>
        private Dictionary<int, Avatar> _avatars;
        private Dictionary<int, Badge> _badges;
        private Dictionary<int, BadgeCategory> _badgeCategories;
        private Dictionary<int, Challenge> _challenges;
        private Dictionary<int, ChallengeCategory> _challengeCategories;
        /// <summary>
        /// Sum of Levels over the de-duplicated challenges, computed once in Configure so the
        /// getter needs no loop.
        /// </summary>
        private int _totalChallengeLevelCount;
        private Dictionary<int, DirectiveData> _directives;
        private Dictionary<int, RoomConfig> _roomConfigs;
        private Dictionary<int, GameMode> _gameModes;
        private Dictionary<int, Level> _levels;
        private Dictionary<int, Map> _maps;
        private Dictionary<int, Medal> _medals;
        private Dictionary<int, MedalCategory> _medalCategories;
        private Dictionary<int, Perk> _perks;
        private Dictionary<int, PerkCategory> _perkCategories;
        private Dictionary<int, Playlist> _playlists;
        private Dictionary<int, Rarity> _rarities;
        private Dictionary<int, StoreBundleData> _storeBundles;
        private Dictionary<int, StoreBundleCategoryData> _storeBundleCategories;
        /// <summary>
        /// Filled by Configure's own weapon loop rather than PopulateCollection, because each
        /// weapon's WeaponType is resolved before the weapon is indexed.
        /// </summary>
        private Dictionary<int, Weapon> _weapons;
        private Dictionary<int, WeaponCategory> _weaponCategories;
        /// <summary>
        /// Read by the weapon and weapon goal loops in Configure, so it has to be populated before
        /// those loops run.
        /// </summary>
        private Dictionary<int, WeaponType> _weaponTypes;
        private Dictionary<int, WeaponRecipe> _weaponRecipes;
        private Dictionary<int, Pack> _packs;

        #region Getters
        /// <summary>
        /// Return all of the Avatars
        /// </summary>
        public List<Avatar> Avatars
        {
            // Each getter in this region follows one pattern: take the read lock, read a member of
            // _staticData, release the lock in finally. The lock covers only fetching the
            // reference; callers keep using the returned list after the lock is released, while a
            // later Configure may put different data in place.
            get
            {
                _lock.EnterReadLock();
                // Returns the input list as StaticData holds it, which may contain null entries
                // and repeated IDs; GetAvatar reads the de-duplicated dictionary instead.
                try { return (_staticData != null) ? _staticData.Avatars : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Bots have no dictionary or lookup method here; callers get only the list as supplied in
        /// StaticData.
        /// </summary>
        public List<BotData> Bots
        {
            get
            {
                _lock.EnterReadLock();
                try { return (_staticData != null) ? _staticData.Bots : null; }
                finally { _lock.ExitReadLock(); }
            }

        }

        /// <summary>
        /// Return all of the Badges
        /// </summary>
        public List<Badge> Badges
        {
            get
            {
                _lock.EnterReadLock();
                try { return (_staticData != null) ? _staticData.Badges : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all of the BadgeCategories
        /// </summary>
        public List<BadgeCategory> BadgeCategtories
        {
            get
            {
                _lock.EnterReadLock();
                // The property name is spelled BadgeCategtories while it reads BadgeCategories;
                // callers must use the name as it stands.
                try { return (_staticData != null) ? _staticData.BadgeCategories : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all of the Challenges
        /// </summary>
        public List<Challenge> Challenges
        {
            get
            {
                _lock.EnterReadLock();
                // Includes every challenge in the list, while TotalChallengeLevelCount counts each
                // ID once, so summing Levels over this list can give a larger number when IDs
                // repeat.
                try { return (_staticData != null) ? _staticData.Challenges : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return the total number of levels of the challenge
        /// </summary>
        public int TotalChallengeLevelCount
        {
            get
            {
                _lock.EnterReadLock();
                // Returns the sum computed during the last Configure; it is 0 before Configure has
                // run.
                try { return _totalChallengeLevelCount; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all of the ChallengeCategories
        /// </summary>
        public List<ChallengeCategory> ChallengeCategories
        {
            get
            {
                _lock.EnterReadLock();
                try { return (_staticData != null) ? _staticData.ChallengeCategories : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all the directive data
        /// </summary>
        public List<DirectiveData> Directives
        {
            get
            {
                _lock.EnterReadLock();
                // The null-conditional form gives the same null result as the ternary used by the
                // other getters.
                try { return _staticData?.Directives; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all of the Configs
        /// </summary>
        public List<RoomConfig> RoomConfigs
        {
            get
            {
                _lock.EnterReadLock();
                // The RoomConfigs property exposes the list StaticData calls Configs, which also
                // feeds the _roomConfigs dictionary.
                try { return (_staticData != null) ? _staticData.Configs : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all of the GameModes
        /// </summary>
        public List<GameMode> GameModes
        {
            get
            {
                _lock.EnterReadLock();
                // Game modes returned here carry the ParsedMapIDs that Configure filled from their
                // MapList.
                try { return (_staticData != null) ? _staticData.GameModes : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all of the Levels
        /// </summary>
        public List<Level> Levels
        {
            get
            {
                _lock.EnterReadLock();
                try { return (_staticData != null) ? _staticData.Levels : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all of the Maps
        /// </summary>
        public List<Map> Maps
        {
            get
            {
                _lock.EnterReadLock();
                try { return (_staticData != null) ? _staticData.Maps : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all the Medals
        /// </summary>
        public List<Medal> Medals
        {
            get
            {
                _lock.EnterReadLock();
                try { return (_staticData != null) ? _staticData.Medals : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all the medal categories
        /// </summary>
        public List<MedalCategory> MedalCategories
        {
            get
            {
                _lock.EnterReadLock();
                try { return (_staticData != null) ? _staticData.MedalCategories : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all of the Perks
        /// </summary>
        public List<Perk> Perks
        {
            get
            {
                _lock.EnterReadLock();
                try { return (_staticData != null) ? _staticData.Perks : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all of the Perk categories
        /// </summary>
        public List<PerkCategory> PerkCategories
        {
            get
            {
                _lock.EnterReadLock();
                try { return (_staticData != null) ? _staticData.PerkCategories : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all of the Playlists
        /// </summary>
        public List<Playlist> Playlists
        {
            get
            {
                _lock.EnterReadLock();
                try { return (_staticData != null) ? _staticData.Playlists : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all the rarities
        /// </summary>
        public List<Rarity> Rarities
        {
            get
            {
                _lock.EnterReadLock();
                try { return (_staticData != null) ? _staticData.Rarities : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Returns all of the StoreBundles
        /// </summary>
        public List<StoreBundleData> StoreBundles
        {
            get
            {
                _lock.EnterReadLock();
                // StoreBundles and StoreBundleCategories come straight from StaticData; Configure
                // also indexes both for GetStoreBundleData and GetStoreBundleCategoryData.
                try { return _staticData?.StoreBundles; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Returns all of the StoreBundleCategories
        /// </summary>
        public List<StoreBundleCategoryData> StoreBundleCategories
        {
            get
            {
                _lock.EnterReadLock();
                try { return _staticData?.StoreBundleCategories;  }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return total number of items we have in Armory
        /// </summary>
        public int TotalArmoryCount
        {
            get
            {
                _lock.EnterReadLock();
                // Either link in the chain can be null; the ?? turns a missing StaticData or Stats
                // into 0, so callers always get a number.
                try { return _staticData?.Stats?.TotalArmoryItems ?? 0; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all of the Weapons
        /// </summary>
        public List<Weapon> Weapons
        {
            get
            {
                _lock.EnterReadLock();
                // These are the same Weapon objects Configure updated with a resolved WeaponType,
                // including weapons whose ID was already taken and which GetWeapon therefore
                // cannot return.
                try { return (_staticData != null) ? _staticData.Weapons : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all of the WeaponCategories
        /// </summary>
        public List<WeaponCategory> WeaponCategories
        {
            get
            {
                _lock.EnterReadLock();
                try { return (_staticData != null) ? _staticData.WeaponCategories : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all of the CDN data
        /// </summary>
        public CDNData CDNData
        {
            get
            {
                _lock.EnterReadLock();
                // Returns the CDN member of StaticData as a whole object; CDNURL and StoreURL are
                // separate string members read below.
                try { return (_staticData != null) ? _staticData.CDN : null; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Returns the CDN URL
        /// </summary>
        public string CDNURL
        {
            get
            {
                _lock.EnterReadLock();
                try { return _staticData?.CDNURL; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Returns the Store URL
        /// </summary>
        public string StoreURL
        {
            get
            {
                _lock.EnterReadLock();
                try { return _staticData?.StoreURL; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all of the WeaponTypes
        /// </summary>
        public List<WeaponType> WeaponTypes
        {
            get
            {
                _lock.EnterReadLock();
                // Weapon types returned here are the objects Configure attached weapon goals to.
                try { return _staticData?.WeaponTypes; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Return all of the Packs
        /// </summary>
        public List<Pack> Packs
        {
            get
            {
                _lock.EnterReadLock();
                try { return _staticData?.Packs; }
                finally { _lock.ExitReadLock(); }
            }
        }

        /// <summary>
        /// Reads the ClientIP value carried in the last configured StaticData, or null when none is
        /// configured.
        /// </summary>
        public string ClientIP
        {
            get
            {
                _lock.EnterReadLock();
                try { return _staticData?.ClientIP; }
                finally { _lock.ExitReadLock(); }
            }
        } 
        #endregion

        /// <summary>
        /// Only stores the logger and creates the lock; every list getter returns null and every
        /// lookup misses until Configure supplies data.
        /// </summary>
        public DataService(ISBMLog logger)
        {
            _logger = logger;
            _lock = new ReaderWriterLockSlim();
        }

        /// <summary>
        /// Takes the write lock, so it waits until current readers leave; afterwards getters see a
        /// null StaticData.
        /// </summary>
        public void Dispose()
        {
            _lock.EnterWriteLock();
            // ClearCollection nulls a dictionary only when it has entries; an empty one stays
            // allocated, and lookups against either form return null.
            ClearCollection(ref _avatars);
            ClearCollection(ref _badges);
            ClearCollection(ref _badgeCategories);
            ClearCollection(ref _challenges);
            ClearCollection(ref _challengeCategories);
            ClearCollection(ref _directives);
            ClearCollection(ref _roomConfigs);
            ClearCollection(ref _gameModes);
            ClearCollection(ref _levels);
            ClearCollection(ref _maps);
            ClearCollection(ref _medals);
            ClearCollection(ref _medalCategories);
            ClearCollection(ref _perks);
            ClearCollection(ref _perkCategories);
            ClearCollection(ref _playlists);
            ClearCollection(ref _rarities);
            ClearCollection(ref _storeBundles);
            ClearCollection(ref _weapons);
            ClearCollection(ref _weaponCategories);
            ClearCollection(ref _weaponRecipes);
            ClearCollection(ref _packs);

            // Dropping the reference makes every list getter return null and GetBaseWeapon find
            // nothing.
            _staticData = null;
            // Releasing the lock lets waiting readers proceed, and they then see the cleared
            // state.
            _lock.ExitWriteLock();
        }

        /// <summary>
        /// Fill all of the internal collections with the data
        /// </summary>
        /// <param name="staticData"></param>
        public void Configure(StaticData staticData)
        {
            // Need to Lock here since we are clearing collections.
            _lock.EnterWriteLock();
            // Rebuilds all indexes from the given StaticData under the write lock, so lookups wait
            // rather than see half-filled dictionaries, and finally releases the lock even if a
            // step throws. Records inside staticData are modified in place and the object itself
            // is kept, so later changes the caller makes to it are visible through this service.
            try
            {
                // Stored before the dictionaries are built, so every later step reads the input
                // through this field.
                _staticData = staticData;

                // Clear the current collections
                _avatars = new Dictionary<int, Avatar>((_staticData.Avatars != null) ? _staticData.Avatars.Count : 0);
                // Each dictionary gets its list's count as initial capacity, or 0 when the list is
                // null; a list of 40 badges pre-sizes _badges for 40 entries so filling it does
                // not resize.
                _badges = new Dictionary<int, Badge>((_staticData.Badges != null) ? _staticData.Badges.Count : 0);
                _badgeCategories = new Dictionary<int, BadgeCategory>((_staticData.BadgeCategories != null) ? _staticData.BadgeCategories.Count : 0);
                _challenges = new Dictionary<int, Challenge>((_staticData.Challenges != null) ? _staticData.Challenges.Count : 0);
                _challengeCategories = new Dictionary<int, ChallengeCategory>((_staticData.ChallengeCategories != null) ? _staticData.ChallengeCategories.Count : 0);
                _directives = new Dictionary<int, DirectiveData>((_staticData.Directives != null) ? _staticData.Directives.Count : 0);
                _roomConfigs = new Dictionary<int, RoomConfig>((_staticData.Configs != null) ? _staticData.Configs.Count : 0);
                _gameModes = new Dictionary<int, GameMode>((_staticData.GameModes != null) ? _staticData.GameModes.Count : 0);
                _levels = new Dictionary<int, Level>((_staticData.Levels != null) ? _staticData.Levels.Count : 0);
                _maps = new Dictionary<int, Map>((_staticData.Maps != null) ? _staticData.Maps.Count : 0);
                _medals = new Dictionary<int, Medal>((_staticData.Medals != null) ? _staticData.Medals.Count : 0);
                _medalCategories = new Dictionary<int, MedalCategory>((_staticData.MedalCategories != null) ? _staticData.MedalCategories.Count : 0);
                _perks = new Dictionary<int, Perk>((_staticData.Perks != null) ? _staticData.Perks.Count : 0);
                _perkCategories = new Dictionary<int, PerkCategory>((_staticData.PerkCategories != null) ? _staticData.PerkCategories.Count : 0);
                _playlists = new Dictionary<int, Playlist>((_staticData.Playlists != null) ? _staticData.Playlists.Count : 0);
                _rarities = new Dictionary<int, Rarity>((_staticData.Rarities != null) ? _staticData.Rarities.Count : 0);
                _weapons = new Dictionary<int, Weapon>((_staticData.Weapons != null) ? _staticData.Weapons.Count : 0);
                _storeBundles = new Dictionary<int, StoreBundleData>((_staticData.StoreBundles != null) ? _staticData.StoreBundles.Count : 0);
                _storeBundleCategories = new Dictionary<int, StoreBundleCategoryData>((_staticData.StoreBundleCategories != null) ? _staticData.StoreBundleCategories.Count : 0);
                _weaponCategories = new Dictionary<int, WeaponCategory>((_staticData.WeaponCategories != null) ? _staticData.WeaponCategories.Count : 0);
                _weaponTypes = new Dictionary<int, WeaponType>((_staticData.WeaponTypes != null) ? _staticData.WeaponTypes.Count : 0);
                _weaponRecipes = new Dictionary<int, WeaponRecipe>((_staticData.WeaponRecipes != null) ? _staticData.WeaponRecipes.Count : 0);
                _packs = new Dictionary<int, Pack>(_staticData.Packs != null ? _staticData.Packs.Count : 0);

                // No need to dig farther if _staticData is null.
                if (_staticData != null)
                {
                    // Load all avatars into a dictionary by ID.
                    PopulateCollection(_staticData.Avatars, _avatars);
                    // After PopulateCollection has indexed the avatars, this pass walks the list
                    // again to set a derived gib package ID on each non-null avatar.
                    if (_avatars != null && _staticData.Avatars != null && _staticData.Avatars.Count > 0)
                    {
                        for (int count = 0; count < _staticData.Avatars.Count; count++)
                        {
                            Avatar avatar = _staticData.Avatars[count];
                            if (avatar != null)
                            {
                                // Derived from the asset name: an avatar whose Asset is "Soldier"
                                // gets GibPackageId "Soldier_Gibs". It is set on every non-null
                                // avatar in the list, including ones left out of the dictionary as
                                // duplicates.
                                avatar.GibPackageId = avatar.Asset + "_Gibs";
                                // PopulateCollection has already added each first-seen ID, so this
                                // check normally finds the key and skips; without it
                                // Dictionary.Add would throw ArgumentException on the existing key
                                // and abort Configure.
                                if (!_avatars.ContainsKey(avatar.ID))
                                {
                                    _avatars.Add(avatar.ID, avatar);
                                }
                            }
                        }
                    }

                    // Badges
                    PopulateCollection(_staticData.Badges, _badges);
                    // Badge categories are indexed on their own; no link between badges and their
                    // categories is checked here.
                    PopulateCollection(_staticData.BadgeCategories, _badgeCategories);

                    // Challenge
                    PopulateCollection(_staticData.Challenges, _challenges);
                    PopulateCollection(_staticData.ChallengeCategories, _challengeCategories);

                    // Reset before summing so a second Configure does not add to the total left
                    // from the previous data.
                    _totalChallengeLevelCount = 0;
                    if (_challenges != null && _staticData.Challenges != null)
                    {
                        // Iterates the dictionary values rather than the list, so a repeated
                        // challenge ID counts once: challenges with IDs 1, 2, 1 and Levels 3, 5, 4
                        // give 3 + 5 = 8, because the second record with ID 1 was rejected.
                        foreach (Challenge challenge in _challenges.Values)
                        {
                            _totalChallengeLevelCount += challenge.Levels;
                        }
                    }

                    // Configs
                    PopulateCollection(_staticData.Configs, _roomConfigs);

                    // Directives
                    PopulateCollection(_staticData.Directives, _directives);
                    // The guards cover a missing directive list; _directives is a fresh instance
                    // at this point.
                    if (_directives != null && _staticData.Directives != null)
                    {
                        // Calls CacheStringsToEnums with the logger on every directive in the
                        // list, including directives left out of the dictionary as duplicates.
                        int itemCount = _staticData.Directives.Count;
                        for (int itemCountIndex = 0; itemCountIndex < itemCount; itemCountIndex++)
                        {
                            _staticData.Directives[itemCountIndex].CacheStringsToEnums(_logger);
                        }
                    }

                    // GameModes
                    PopulateCollection(_staticData.GameModes, _gameModes);
                    if (_gameModes != null && _staticData.GameModes != null)
                    {
                        // Parses each game mode's MapList through ParseUtility and writes the
                        // result into that game mode's ParsedMapIDs field, passed by ref so the
                        // utility can replace it; this runs for every listed game mode, not only
                        // those in the dictionary.
                        int gameModeCount = _staticData.GameModes.Count;
                        for (int gameModeCountIndex = 0; gameModeCountIndex < gameModeCount; gameModeCountIndex++)
                        {
                            GameMode gameMode = _staticData.GameModes[gameModeCountIndex];

                            // Parse all the new List values for Maps ParsedMapIDs
                            ParseUtility.ParseCommaDelimitedIntString(_logger, gameMode.MapList, ref gameMode.ParsedMapIDs);
                        }
                    }

                    // Levels
                    PopulateCollection(_staticData.Levels, _levels);

                    // Maps
                    PopulateCollection(_staticData.Maps, _maps);

                    // Medals
                    PopulateCollection(_staticData.Medals, _medals);

                    // MedalCategories
                    PopulateCollection(_staticData.MedalCategories, _medalCategories);

                    // PerkCategories
                    PopulateCollection(_staticData.PerkCategories, _perkCategories);

                    // Playlists
                    PopulateCollection(_staticData.Playlists, _playlists);

                    // Rarities
                    PopulateCollection(_staticData.Rarities, _rarities);

                    // StoreBundles
                    PopulateCollection(_staticData.StoreBundles, _storeBundles);

                    // StoreBundleCategories
                    PopulateCollection(_staticData.StoreBundleCategories, _storeBundleCategories);

                    // WeaponCategories
                    PopulateCollection(_staticData.WeaponCategories, _weaponCategories);

                    // WeaponTypes
                    PopulateCollection(_staticData.WeaponTypes, _weaponTypes);

                    // WeaponRecipes
                    PopulateCollection(_staticData.WeaponRecipes, _weaponRecipes);

                    // Packs
                    PopulateCollection(_staticData.Packs, _packs);

                    // Perks
                    PopulateCollection(_staticData.Perks, _perks);

                    // Weapons
                    for (int weaponCountIndex = 0; _staticData.Weapons != null && weaponCountIndex < _staticData.Weapons.Count; weaponCountIndex++)
                    {
                        // Weapons are indexed here instead of through PopulateCollection because
                        // each one first needs its WeaponType resolved from _weaponTypes, which is
                        // why weapon types are populated above.
                        Weapon weapon = _staticData.Weapons[weaponCountIndex];
                        if (weapon != null)
                        {
                            // Assign weapontype
                            if (weapon.WeaponTypeID > 0)
                            {
                                // Only a positive WeaponTypeID is looked up; with 0 or below, the
                                // weapon's WeaponType is left as it came in. A miss sets
                                // WeaponType to null through the out value.
                                _weaponTypes.TryGetValue(weapon.WeaponTypeID, out WeaponType weaponType);
                                weapon.WeaponType = weaponType;
                                // Tests the assigned value, so the error fires only when the
                                // lookup missed.
                                if(weapon.WeaponType == null) 
                                {
                                    // The log names both the weapon ID and the type ID it asked
                                    // for; the weapon is still indexed below with a null
                                    // WeaponType.
                                    _logger.LogError("Unable to find weapon type! Weapon: {0} WeaponTypeID: {1}", weapon.ID, weapon.WeaponTypeID);
                                }
                            }

                            // TryAdd keeps the first weapon for an ID and returns false for later
                            // ones without logging, whereas PopulateCollection logs duplicates.
                            _weapons.TryAdd(weapon.ID, weapon);
                        }
                        else
                        {
                            // A null entry is logged by its list index and skipped, so it never
                            // reaches the dictionary.
                            _logger.LogError("Invalid weapon found! Iter: {0}", weaponCountIndex);
                        }
                    }

                    // Attaches each weapon goal to its weapon type, keyed by WeaponLevelID; this
                    // must follow the weapon type population above.
                    for (int weaponGoalIndex = 0; _staticData.WeaponGoals != null && weaponGoalIndex < _staticData.WeaponGoals.Count; weaponGoalIndex++)
                    {
                        WeaponGoal weaponGoal = _staticData.WeaponGoals[weaponGoalIndex];
                        // Goals whose WeaponTypeID has no matching type are skipped without a log
                        // entry.
                        if (_weaponTypes.TryGetValue(weaponGoal.WeaponTypeID, out WeaponType weaponType))
                        {
                            // This is an indexer assignment, so a later goal for the same type and
                            // level replaces an earlier one. The WeaponType objects are the shared
                            // records from StaticData, so weapons pointing at a type see its
                            // goals.
                            weaponType.WeaponGoals[weaponGoal.WeaponLevelID] = weaponGoal;
                        }
                    }
                }
            }
            finally { _lock.ExitWriteLock(); }
        }

        /// <summary>
        /// Make sure we clear out the collection and null it out.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="collection"></param>
        private static void ClearCollection<T>(ref Dictionary<int, T> collection)
            where T : BaseData
        {
            // Takes the field by ref so setting it to null reaches the caller's field. A
            // dictionary with entries is cleared, then nulled; a null or empty one is left as it
            // is.
            if (collection != null && collection.Count > 0)
            {
                collection.Clear();
                // After this, a later lookup takes its null-dictionary branch and returns null.
                collection = null;
            }
        }

        /// <summary>
        /// Convert a list into dictionary based on the item.iD
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="assets"></param>
        /// <param name="collection"></param>
        private void PopulateCollection<T>(List<T> assets, Dictionary<int, T> collection)
            where T : BaseData
        {
            // Indexes a list into a dictionary by ID and logs, rather than throws, on bad input.
            // With a null dictionary nothing is added and one error is logged.
            if (collection != null)
            {
                // A null list logs Asset Count -1 and an empty one logs 0, which tells the two
                // cases apart in the log; in both cases the dictionary stays empty.
                if (assets != null && assets.Count > 0)
                {
                    for (int count = 0; count < assets.Count; count++)
                    {
                        T obj = assets[count];
                        if (obj != null)
                        {
                            // First record wins: a later record with the same ID is logged with
                            // its index and dropped. For IDs 7, 9, 7 the dictionary keeps the
                            // records at indexes 0 and 1 and logs index 2.
                            if (!collection.TryGetValue(obj.ID, out T _))
                            {
                                // Stored by reference, so the dictionary and the list point at the
                                // same record and changes made to it during Configure show through
                                // both.
                                collection.Add(obj.ID, obj);
                            }
                            else
                            {
                                _logger.LogError("Duplicate data found: Index: {0} ID: {1} Type: {2}", count, obj.ID, typeof(T));
                            }
                        }
                        else
                        {
                            // Null list entries are logged by index and skipped.
                            _logger.LogError("Invalid object at index: {0} Type: {1}", count, typeof(T));
                        }
                    }
                }
                else
                {
                    // Logged once per call, so a configuration with several absent lists produces
                    // one entry per missing type.
                    _logger.LogError("No assets of type! Type: {0} Asset Count: {1}", typeof(T), (assets != null) ? assets.Count : -1);
                }
            }
            else
            {
                _logger.LogError("Invalid collections found! Type: {0}", typeof(T));
            }
        }

        /// <summary>
        /// Encodes a new hash.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="variantID"></param>
        /// <returns></returns>
        private int GenerateHash(int id, int variantID)
        {
            return (short)(id | (variantID << 12));
        }

        /// <summary>
        /// Return an Avatar based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Avatar GetAvatar(int id)
        {
            // Each Get method below holds the read lock for one dictionary lookup and returns null
            // both for an unknown ID and when the dictionary is null.
            _lock.EnterReadLock();
            try
            {
                Avatar output = null;
                if (_avatars != null)
                {
                    // TryGetValue sets output to null on a miss, so the returned value needs no
                    // check of the bool result.
                    _avatars.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a Badge based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Badge GetBadge(int id)
        {
            _lock.EnterReadLock();
            try
            {
                Badge output = null;
                if (_badges != null)
                {
                    _badges.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a BadgeCategory based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BadgeCategory GetBadgeCategory(int id)
        {
            _lock.EnterReadLock();
            try
            {
                BadgeCategory output = null;
                if (_badgeCategories != null)
                {
                    _badgeCategories.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a Challenge based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Challenge GetChallenge(int id)
        {
            _lock.EnterReadLock();
            try
            {
                Challenge output = null;
                if (_challenges != null)
                {
                    _challenges.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a ChallengeCategory based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ChallengeCategory GetChallengeCategory(int id)
        {
            _lock.EnterReadLock();
            try
            {
                ChallengeCategory output = null;
                if (_challengeCategories != null)
                {
                    _challengeCategories.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// return the DirectiveData based on the directiveID
        /// </summary>
        /// <param name="directiveID"></param>
        /// <returns></returns>
        public DirectiveData GetDirectiveData(int directiveID)
        {
            _lock.EnterReadLock();
            try
            {
                DirectiveData output = null;
                // The null-conditional call skips the lookup when the dictionary is null, leaving
                // output at its initial null.
                _directives?.TryGetValue(directiveID, out output);

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a GameMode based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public GameMode GetGameMode(int id)
        {
            _lock.EnterReadLock();
            try
            {
                GameMode output = null;
                if (_gameModes != null)
                {
                    _gameModes.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a Level based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Level GetLevel(int id)
        {
            _lock.EnterReadLock();
            try
            {
                Level output = null;
                if (_levels != null)
                {
                    _levels.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a Map based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Map GetMap(int id)
        {
            _lock.EnterReadLock();
            try
            {
                Map output = null;
                if (_maps != null)
                {
                    _maps.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a Medal based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Medal GetMedal(int id)
        {
            _lock.EnterReadLock();
            try
            {
                Medal output = null;
                if (_medals != null)
                {
                    _medals.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a MedalCategory based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public MedalCategory GetMedalCategory(int id)
        {
            _lock.EnterReadLock();
            try
            {
                MedalCategory output = null;
                if (_medalCategories != null)
                {
                    _medalCategories.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a Perk based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Perk GetPerk(int id)
        {
            _lock.EnterReadLock();
            try
            {
                Perk output = null;
                if (_perks != null)
                {
                    _perks.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a PerkCategory based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PerkCategory GetPerkCategory(int id)
        {
            _lock.EnterReadLock();
            try
            {
                PerkCategory output = null;
                if (_perkCategories != null)
                {
                    _perkCategories.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a Playlist based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Playlist GetPlaylist(int id)
        {
            _lock.EnterReadLock();
            try
            {
                Playlist output = null;
                if (_playlists != null)
                {
                    _playlists.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a Rarity based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Rarity GetRarity(int id)
        {
            _lock.EnterReadLock();
            try
            {
                Rarity output = null;
                if (_rarities != null)
                {
                    _rarities.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a Room config based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public RoomConfig GetRoomConfig(int id)
        {
            _lock.EnterReadLock();
            try
            {
                RoomConfig output = null;
                if (_roomConfigs != null)
                {
                    _roomConfigs.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return the store bundle data for the the id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public StoreBundleData GetStoreBundleData(int id)
        {
            _lock.EnterReadLock();
            try
            {
                StoreBundleData output = null;
                // Same null-conditional form as the directive lookup, with results identical to
                // the explicit null check used elsewhere.
                _storeBundles?.TryGetValue(id, out output);

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return the store bundle category data for the the id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public StoreBundleCategoryData GetStoreBundleCategoryData(int id)
        {
            _lock.EnterReadLock();
            try
            {
                StoreBundleCategoryData output = null;
                _storeBundleCategories?.TryGetValue(id, out output);

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a Weapon based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Weapon GetWeapon(int id)
        {
            _lock.EnterReadLock();
            try
            {
                Weapon output = null;
                if (_weapons != null)
                {
                    _weapons.TryGetValue(id, out output);
                }

                // Returns the weapon first indexed for this ID, whose WeaponType was resolved
                // during Configure or left null when unresolved.
                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a WeaponCategory based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public WeaponCategory GetWeaponCategory(int id)
        {
            _lock.EnterReadLock();
            try
            {
                WeaponCategory output = null;
                if (_weaponCategories != null)
                {
                    _weaponCategories.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a WeaponType based on 'id'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public WeaponType GetWeaponType(int id)
        {
            // Returns the type together with any weapon goals Configure attached to it.
            _lock.EnterReadLock();
            try
            {
                WeaponType output = null;
                if (_weaponTypes != null)
                {
                    _weaponTypes.TryGetValue(id, out output);
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a Weapon object with base level for needed weaponTypeId
        /// </summary>
        /// <param name="weaponTypeID"></param>
        /// <returns></returns>
        public Weapon GetBaseWeapon(int weaponTypeID)
        {
            // Scans the weapon list, not the dictionary, and returns the first non-null weapon
            // with the requested type and RarityID 0. List order decides when several match, and
            // the result is null when none matches or nothing is configured.
            _lock.EnterReadLock();
            try
            {
                Weapon output = null;
                // Reading the list once into a local keeps the loop bound and the indexing on the
                // same list within this call.
                List<Weapon> weapons = _staticData?.Weapons;
                // A null list gives a count of 0, so the loop body never runs and output stays
                // null.
                int weaponCount = (weapons != null) ? weapons.Count : 0;
                for (int weaponCountIndex = 0; weaponCountIndex < weaponCount; weaponCountIndex++)
                {
                    Weapon weapon = weapons[weaponCountIndex];
                    // RarityID 0 is the condition this method uses to pick the base weapon for a
                    // type; the null check skips empty list slots.
                    if(weapon != null && weapon.WeaponTypeID == weaponTypeID && weapon.RarityID == 0)
                    {
                        output = weapon;
                        // Stops at the first match, so earlier list entries take precedence over
                        // later ones.
                        break;
                    }
                }

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a WeaponRecipe for the 'weaponRecipeID'
        /// </summary>
        /// <param name="weaponRecipeID"></param>
        /// <returns></returns>
        public WeaponRecipe GetWeaponRecipe(int weaponRecipeID)
        {
            _lock.EnterReadLock();
            try
            {
                WeaponRecipe output = null;
                // Recipes are reachable only through this lookup; no property here exposes the
                // WeaponRecipes list.
                _weaponRecipes?.TryGetValue(weaponRecipeID, out output);

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Return a Pack for the 'packID'
        /// </summary>
        /// <param name="packID"></param>
        /// <returns></returns>
        public Pack GetPack(int packID)
        {
            _lock.EnterReadLock();
            try
            {
                Pack output = null;
                // Returns the indexed pack; the Packs property gives the full list, including any
                // repeated IDs.
                _packs?.TryGetValue(packID, out output);

                return output;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }
    }
}
