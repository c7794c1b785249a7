/*
 * Json.NET shapes for crafting. RecycleCost and CraftingIngredients each pair normal currency
 * costs with a buy-now alternative. A recipe's weapon inputs are listed as WeaponIngredient pairs
 * of ID and amount. Arrays stay null when their keys are absent.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
	[System.Serializable]
	public sealed class RecycleCost
	{
		#region Properties
		[JsonProperty("currencies")] 			public CurrencyData[] Currencies { get; set; }
		[JsonProperty("buy_now_currencies")] 	public CurrencyData[] BuyNowCurrencies { get; set; }
		#endregion
	}

	[System.Serializable]
	public sealed class WeaponIngredient
	{
		#region Properties
		[JsonProperty("id")] 		public int ID { get; set; }
		[JsonProperty("amount")] 	public int Amount { get; set; }
		#endregion
	}

	[System.Serializable]
	public sealed class CraftingIngredients
	{
		#region Properties
		[JsonProperty("currencies")]			 public CurrencyData[] Currencies { get; set; }
		[JsonProperty("weapons")]				 public WeaponIngredient[] Weapons { get; set; }
		[JsonProperty("is_buy_now")] 		     public bool IsBuyNow { get; set; }
		[JsonProperty("buy_now_currencies")]	 public CurrencyData[] BuyNowCurrencies { get; set; }
		[JsonProperty("breakage")]				 public int Breakage { get; set; }
		#endregion
	}
}
