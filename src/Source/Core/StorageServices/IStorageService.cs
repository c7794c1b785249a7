/*
 * Saves and loads files under named storage locations: it checks existence, reads and writes typed
 * objects or raw bytes, deletes files and builds paths. Reads hand back their data through out
 * parameters, alongside a StorageResponse status.
 */
namespace Source.Core.StorageServices
{
	public interface IStorageService
	{
		#region Public Methods
		bool FileExist(LocationDirectory directory, string fileName);
		StorageResponse Write<T>(T writeObject, LocationDirectory directory, string fileName) where T : class;
		StorageResponse WriteBytes(byte[] writeBytes, LocationDirectory directory, string fileName);
		StorageResponse Read<T>(out T readObject, LocationDirectory directory, string fileName) where T : class;
		StorageResponse ReadBytes(out byte[] readBytes, LocationDirectory directory, string fileName);
		StorageResponse Delete(LocationDirectory directory, string fileName);
		string GenerateFilePath(LocationDirectory directory, string fileName);
		#endregion
	}
}
