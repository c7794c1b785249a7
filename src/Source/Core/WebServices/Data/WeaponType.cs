/*
 * Weapon type definition read by Json.NET, with category and level IDs, blueprint needs and five
 * base stats. WeaponGoals is skipped by JSON and created empty in the constructor, so it starts
 * non-null even though StaticData sends goals as a separate list.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Source.Core.WebServices.Data
{
	[System.Serializable]
	public sealed class WeaponType : BaseData
	{
        #region Constructors
        public WeaponType()
        {
            WeaponGoals = new Dictionary<int, WeaponGoal>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Holds the raw category_id number, not a WeaponCategory object.
        /// </summary>
        [JsonProperty("category_id")] 		    public int Category { get; set; }
        [JsonProperty("name")] 					public string Name { get; set; }
        [JsonProperty("is_primary")] 			public bool IsPrimary { get; set; }
        [JsonProperty("level_id")]              public int LevelID { get; set; }
        [JsonProperty("stance_id")]             public int StanceID { get; set; }
        /// <summary>
        /// Kept as the unparsed string from blueprint_costs.
        /// </summary>
        [JsonProperty("blueprint_costs")]	    public string BlueprintCosts { get; set; }
        [JsonProperty("blueprints_needed")]	    public int BlueprintsNeeded { get; set; }
        [JsonProperty("stat_damage")] 			public float StatDamage { get; set; }
        [JsonProperty("stat_range")] 			public float StatRange { get; set; }
        [JsonProperty("stat_firerate")] 	    public float StatFireRate { get; set; }
        [JsonProperty("stat_accuracy")] 	    public float StatAccuracy { get; set; }
        [JsonProperty("stat_mobility")] 	    public float StatMobility { get; set; }
        [JsonProperty("challenge_id")]          public int ChallengeID { get; set; }
        #endregion

        #region Variables
        [JsonIgnore]
		public Dictionary<int, WeaponGoal> WeaponGoals;
		#endregion
	}
}
