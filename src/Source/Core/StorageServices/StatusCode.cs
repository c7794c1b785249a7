/*
 * Outcome codes that a storage operation reports in its StorageResponse.
 */
namespace Source.Core.StorageServices
{
	public enum StatusCode
	{
		Success,
		Error,
		FileNotFound,
		NotSerializable
	}
}
