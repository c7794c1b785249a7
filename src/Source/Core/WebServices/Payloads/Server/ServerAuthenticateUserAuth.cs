/*
 * Carries a user's ID and token, nested under the auth key of ServerAuthenticateUserData.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Payloads.Server
{
	public struct ServerAuthenticateUserAuth
	{
		[JsonProperty("user_id")]
		public int UserID;

		[JsonProperty("user_token")]
		public string UserToken;
	}
}
