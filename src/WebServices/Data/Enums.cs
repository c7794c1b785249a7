/*
 * Store bundle item kinds numbered from 1, plus byte-backed directive subtype and archetype codes
 * numbered from 0, with None as subtype 0.
 */
namespace SYBEVAN.WebServices.Data
{
	public enum StoreBundleItemType
	{
		Paragon		        = 1,
		Gold		        = 2,
		Weapon		        = 3,
		WeaponType	        = 4,
		Perk		        = 5,
		Avatar		        = 6,
		Badge		        = 7
	}

	public enum DirectiveSubtype : byte
	{
		None = 0,
		GameMode = 1,
		WeaponSlot = 2,
		Weapon = 3,
		Medal = 4,
	}

	public enum DirectiveArchetype : byte
	{
		RoundsWon = 0,
		RoundsPlayed = 1,
		MedalsEarned = 2,
		Kills = 3,
		Assists = 4,
	}
}
