/*
 * Recipe record that combines crafting ingredients, a recycle reward given as a plain int, and a
 * recycle cost object.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
	[System.Serializable]
	public sealed class WeaponRecipe : BaseData
	{
		#region Properties
		[JsonProperty("recipe")] 			public CraftingIngredients Recipe { get; set; }
		[JsonProperty("recycle_reward")]	public int RecycleReward { get; set; }
		[JsonProperty("recycle_cost")]		public RecycleCost RecycleCost { get; set; }
		#endregion
	}
}
