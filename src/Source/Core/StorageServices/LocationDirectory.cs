/*
 * Names the storage locations that a file path can be built under.
 */
namespace Source.Core.StorageServices
{
	public enum LocationDirectory
	{
		AppData,
		PlayerData,
		Assets
	}
}
