/*
 * Room-wide gameplay tuning values, which StaticData carries as a list under "configs". Json.NET
 * maps each property to a snake_case key through its JsonProperty attribute. Every value other
 * than Name is a float, so settings that look like whole numbers still arrive as floats. A key
 * absent from the JSON leaves its property at 0, or null for Name.
 */
using System;
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
	/// <summary>
	/// Being marked Serializable lets StorageService's binary write accept this type, since that
	/// method refuses types that are not.
	/// </summary>
	[Serializable]
	public sealed class RoomConfig : BaseData
	{
		/// <summary>
		/// The attribute string, not the C# name, is what must match the server key; changing it on
		/// one side only leaves the value at its default.
		/// </summary>
		[JsonProperty("name")]
		public string Name{ get; set; }

		[JsonProperty("run_force")]
		public float RunForce { get; set; }

		[JsonProperty("run_max_speed")]
		public float RunMaxSpeed { get; set; }

		[JsonProperty("run_max_multiplier")]
		public float RunMaxMultiplier { get; set; }

		[JsonProperty("fly_force")]
		public float FlyForce { get; set; }

		[JsonProperty("fly_max_speed")]
		public float FlyMaxSpeed { get; set; }

		[JsonProperty("fly_max_multiplier")]
		public float FlyMaxMultiplier { get; set; }

		[JsonProperty("jump_force")]
		public float JumpForce { get; set; }

		[JsonProperty("jet_force")]
		public float JetForce { get; set; }

		[JsonProperty("jet_max_speed")]
		public float JetMaxSpeed { get; set; }

		[JsonProperty("fuel_regen_delay")]
		public float FuelRegenDelay { get; set; }

		[JsonProperty("fuel_regen_amount")]
		public float FuelRegenAmount { get; set; }

		[JsonProperty("fuel_use_amount")]
		public float FuelUseAmount { get; set; }

		[JsonProperty("fuel_spawn")]
		public float FuelSpawn { get; set; }

		[JsonProperty("fuel_max")]
		public float FuelMax { get; set; }

		[JsonProperty("health_regen_delay")]
		public float HealthRegenDelay { get; set; }

		[JsonProperty("health_regen_amount")]
		public float HealthRegenAmount { get; set; }

		[JsonProperty("health_spawn")]
		public float HealthSpawn { get; set; }

		[JsonProperty("health_max")]
		public float HealthMax { get; set; }

		/// <summary>
		/// Casing differs between related members: HealthPickUpInterval, HealthPickUpAmount and
		/// PickUpSize against ShieldPickupInterval and ShieldPickupAmount, so search by the JSON
		/// key.
		/// </summary>
		[JsonProperty("health_pickup_interval")]
		public float HealthPickUpInterval { get; set; }

		[JsonProperty("health_pickup_amount")]
		public float HealthPickUpAmount { get; set; }

		[JsonProperty("shield_spawn")]
		public float ShieldSpawn { get; set; }

		[JsonProperty("shield_max")]
		public float ShieldMax { get; set; }

		[JsonProperty("shield_pickup_interval")]
		public float ShieldPickupInterval { get; set; }

		[JsonProperty("shield_pickup_amount")]
		public float ShieldPickupAmount { get; set; }

		[JsonProperty("perk_charge_amount")]
		public float PerkChargeAmount { get; set; }

		[JsonProperty("perk_charge_multiplier")]
		public float PerkChargeMultiplier { get; set; }

		[JsonProperty("perk_charge_max")]
		public float PerkChargeMax { get; set; }

		[JsonProperty("spawn_invincibility")]
		public float SpawnInvincibility { get; set; }

		[JsonProperty("player_size")]
		public float PlayerSize { get; set; }

		[JsonProperty("pickup_size")]
		public float PickUpSize { get; set; }

		[JsonProperty("player_force_scale")]
		public float PlayerForceScale { get; set; }

		[JsonProperty("weapon_force_scale")]
		public float WeaponForceScale { get; set; }

		[JsonProperty("gravity")]
		public float Gravity { get; set; }

		[JsonProperty("zoom")]
		public float Zoom { get; set; }

		[JsonProperty("gold_kill")]
		public float GoldKill { get; set; }

		[JsonProperty("gold_win")]
		public float GoldWin { get; set; }

		[JsonProperty("gold_tie")]
		public float GoldTie { get; set; }

		[JsonProperty("gold_loss")]
		public float GoldLoss { get; set; }

		[JsonProperty("xp_base")]
		public float XPBase { get; set; }
	}
}
