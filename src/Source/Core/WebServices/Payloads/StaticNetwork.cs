using Newtonsoft.Json;

namespace Source.Core.WebServices.Payloads.Authentication
{
    /// <summary>
    /// The server returns the payload without the root
    /// "data-key" as the other payloads
    /// </summary>
    public sealed class AuthPayload : Payload
    {
        [JsonProperty("user_id")]
        public int UserID { get; set; }
        
        [JsonProperty("user_token")]
        public string UserToken { get; set; }
    }
    
    /// <summary>
    /// Single user data packet to be sent to the server to authenticate
    /// </summary>
    public sealed class UserDataPayload : Payload
    {
        /// <summary>
        /// Nests the auth fields under an auth key, whereas AuthPayload itself has no data root.
        /// </summary>
        [JsonProperty("auth")]
        public AuthPayload AuthPayload { get; set; }
    }
    
    public sealed class StaticDataPayload : Payload
    {
        [JsonProperty("data")]
        public StaticDataHash Data { get; set; }
    }
    
    /// <summary>
    /// Carries only the hash string, nested as data.hash in the request body.
    /// </summary>
    public sealed class StaticDataHash
    {
        [JsonProperty("hash")]
        public string Hash { get; set; }
    }
}
