/*
 * One weapon definition read by Json.NET. It combines integer and float tuning numbers with
 * boolean behaviour flags, each bound to a snake_case key by its attribute. The constructor
 * presets ID to -1, so a Weapon that nothing has given an ID can be told apart. WeaponType is
 * excluded from JSON; the payload carries only the WeaponTypeID number.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
	[System.Serializable]
	public class Weapon : BaseData
	{
		#region Constructors
		/// <summary>
		/// Json.NET calls this parameterless constructor before assigning properties, so -1 remains
		/// only when no later assignment replaces ID.
		/// </summary>
		public Weapon()
		{
			ID = -1;
		}
		#endregion

		#region Properties
		[JsonProperty("name")] 					public string Name { get; set; }
		/// <summary>
		/// Integer keys missing from the JSON read as 0, so an absent child or parent weapon ID is
		/// 0, not the -1 preset used for ID.
		/// </summary>
		[JsonProperty("child_weapon_id")] 		public int ChildWeaponID { get; set; }
		[JsonProperty("parent_weapon_id")] 		public int ParentWeaponID { get; set; }
		[JsonProperty("level")] 				public int Level { get; set; }
		[JsonProperty("rarity_id")] 			public int RarityID { get; set; }
		[JsonProperty("weight")] 				public int Weight { get; set; }
		[JsonProperty("ammo")] 					public int Ammo { get; set; }
		[JsonProperty("damage")] 				public int Damage { get; set; }
		[JsonProperty("damage_radius")] 		public int DamageRadius { get; set; }
		[JsonProperty("projectile_size")] 		public float ProjectileSize { get; set; }
		[JsonProperty("force")] 				public int Force { get; set; }
		[JsonProperty("force_base")] 			public int ForceBase { get; set; }
		[JsonProperty("force_gravity")] 		public int ForceGravity { get; set; }
		/// <summary>
		/// The C# name is spelled ForceAccleration, ShootInAccuracy below differs in casing, and
		/// StickExplodeTime maps sticky_explode_time; code must use these exact names.
		/// </summary>
		[JsonProperty("force_acceleration")]	public float ForceAccleration { get; set; }
		[JsonProperty("force_rotation")] 		public float ForceRotation { get; set; }
		[JsonProperty("force_bounce")] 			public float ForceBounce { get; set; }
		[JsonProperty("force_curve")] 			public float ForceCurve { get; set; }
		[JsonProperty("shoot_amount")] 			public int ShootAmount { get; set; }
		[JsonProperty("shoot_delay")] 			public int ShootDelay { get; set; }
		[JsonProperty("shoot_release")] 		public int ShootRelease { get; set; }
		[JsonProperty("shoot_cooldown_delay")] 	public int ShootCooldownDelay { get; set; }
		[JsonProperty("shoot_interval")] 		public int ShootInterval { get; set; }
		[JsonProperty("shoot_cooldown")] 		public int ShootCooldown { get; set; }
		[JsonProperty("shoot_inaccuracy")] 		public int ShootInAccuracy { get; set; }
		[JsonProperty("shoot_sway")] 			public int ShootSway { get; set; }
		[JsonProperty("shoot_knockback")] 		public int ShootKnockback { get; set; }
		[JsonProperty("hit_knockback")] 		public int HitKnockback { get; set; }
		[JsonProperty("explode_time")] 			public int ExplodeTime { get; set; }
		[JsonProperty("can_headshot")] 			public bool CanHeadshot { get; set; }
		[JsonProperty("can_teleport")] 			public bool CanTeleport { get; set; }
		[JsonProperty("can_gib")] 				public bool CanGib { get; set; }
		[JsonProperty("can_aim")] 				public bool CanAim { get; set; }
		[JsonProperty("is_exploding")] 			public bool IsExploding { get; set; }
		[JsonProperty("is_sticky")] 			public bool IsSticky { get; set; }
		[JsonProperty("is_incendiary")] 		public bool IsIncendiary { get; set; }
		[JsonProperty("is_stun")] 				public bool IsStun { get; set; }
		[JsonProperty("is_penetrating")] 		public bool IsPenetrating { get; set; }
		[JsonProperty("is_fragmenting")] 		public bool IsFragmenting { get; set; }
		[JsonProperty("is_mystery")] 			public bool IsMystery { get; set; }
		[JsonProperty("is_visible")] 			public bool IsVisible { get; set; }
		/// <summary>
		/// Recoil, ProjectileSize and the force acceleration, rotation, bounce and curve values are
		/// floats; the other numeric values up to BurstInterval are ints.
		/// </summary>
		[JsonProperty("recoil")]				public float Recoil { get; set; }
		[JsonProperty("is_equippable")]	 		public bool IsEquippable { get; set; }
		[JsonProperty("is_clipping")]	 		public bool IsClipping { get; set; }
		[JsonProperty("sticky_explode_time")]	public int StickExplodeTime { get; set; }
		[JsonProperty("burst_amount")]			public int BurstAmount { get; set; }
		[JsonProperty("burst_interval")]		public int BurstInterval { get; set; }
        [JsonProperty("in_packs")]              public bool InPacks { get; set; }
        [JsonProperty("weapon_type_id")]        public int WeaponTypeID { get; set; }
        /// <summary>
        /// JsonIgnore keeps this out of JSON, so it stays null after deserialization until code
        /// assigns it. BinaryFormatter ignores the attribute, so it would serialize this with the
        /// weapon.
        /// </summary>
        [JsonIgnore]
        public WeaponType WeaponType { get; set; }
        /// <summary>
        /// The five mod deltas are floats, read from keys ending in _mod_delta.
        /// </summary>
        [JsonProperty("damage_mod_delta")]      public float DamageModDelta { get; set; }
        [JsonProperty("range_mod_delta")]       public float RangeModDelta { get; set; }
        [JsonProperty("firerate_mod_delta")]    public float FireRateModDelta { get; set; }
        [JsonProperty("accuracy_mod_delta")]    public float AccuracyModDelta { get; set; }
        [JsonProperty("mobility_mod_delta")]    public float MobilityModDelta { get; set; }
		#endregion
	}
}
