/*
 * Names the two currencies, with explicit numbers that keep each value fixed if members move.
 */
namespace Source.Core.WebServices.Data
{
	public enum CurrencyType
	{
		gold = 0,
		paragon = 1
	}
}
