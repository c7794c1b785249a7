/*
 * Lists the bounty rarity tiers, with zero held as the invalid value that an unset field defaults
 * to.
 */
namespace Source.Core.WebServices.Data
{
	public enum BountyRarity
	{
		Invalid = 0,
		Common = 1,
		Rare = 2,
		Epic = 3,
		Legendary = 4
	}
}
