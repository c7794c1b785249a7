/*
 * Callback signature that takes a response string and its integer response code.
 */
namespace Source.Core.WebServices
{
	public delegate void GeneralResponseHandler(string response, int responseCode);
}
