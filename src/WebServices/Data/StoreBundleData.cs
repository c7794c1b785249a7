using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Source.Core.WebServices.Data;

namespace SYBEVAN.WebServices.Data
{
	/* Data Format for StoreBundleCategoryData
	 * 
	 * This data format should be a match for the fields that StoreBundleCategoryData looks for in the JSON given to it
	 */
	[Serializable]
	public class StoreBundleCategoryData : BaseData
	{
		[JsonProperty("name")]
		public string Name { get; set; }
	}

	/* Data Format for StoreBundleItemData
	 * 
	 * This data format should be a match for the fields that StoreBundleItemData looks for in the JSON given to it
	 */
	[Serializable]
	public class StoreBundleItemData
	{
		/// <summary>
		/// Unlike the other two types here, this one does not derive from BaseData.
		/// </summary>
		[JsonProperty("item_id")]
		public int ItemID { get; set; }

		[JsonProperty("item_type_id")]
		public int ItemTypeID { get; set; }

		[JsonProperty("amount")]
		public int Amount { get; set; }
	}

	/* Data Format for StoreBundleData
	 * 
	 * This data format should be a match for the fields that StoreBundleDataParser looks for in the JSON given to it
	 */
	[Serializable]
	public class StoreBundleData : BaseData
	{
		/// <summary>
		/// The JSON key is upper-case "SKU", unlike the snake_case keys elsewhere.
		/// </summary>
		[JsonProperty("SKU")]
		public string SKU { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("category_id")]
		public int CategoryID { get; set; }

		/// <summary>
		/// Kept as text, unlike the integer paragon and gold prices.
		/// </summary>
		[JsonProperty("price_usd")]
		public string PriceUSD { get; set; }

		[JsonProperty("price_paragon")]
		public int PriceParagon { get; set; }

		[JsonProperty("price_gold")]
		public int PriceGold { get; set; }

		/// <summary>
		/// Per-store product IDs; a store missing from the JSON leaves its ID null.
		/// </summary>
		[JsonProperty("itunes_id")]
		public string ITunesID { get; set; }

		[JsonProperty("google_id")]
		public string GoogleID { get; set; }

		[JsonProperty("steam_id")]
		public string SteamID { get; set; }

		[JsonProperty("asset_id")]
		public int AssetID { get; set; }

		/// <summary>
		/// Null, not empty, when the JSON has no "items" field.
		/// </summary>
		[JsonProperty("items")]
		public List<StoreBundleItemData> Items { get; set; }
	}
}
