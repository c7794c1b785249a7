using Newtonsoft.Json;

namespace Source.Core.WebServices.Responses
{
    public class Response
    {
        /// <summary>
        /// Raw JSON output of the response.
        /// Can be helpful during debugging to see what the server is doing.
        /// </summary>
        [JsonIgnore]
        public string ResponseText { get; set; }
        
        /// <summary>
        /// True only when the success flag, HasData and a 200 status all hold; before Initialize
        /// runs, StatusCode is 0, so this is false.
        /// </summary>
        [JsonIgnore]
        public bool Success => APISuccess && HasData && !APIConstants.IsSYBEVANError(StatusCode);
        
        /// <summary>
        /// Usually HTTP codes ON TOP of the API SUCCESS FLAG
        /// </summary>
        [JsonIgnore]
        public int StatusCode { get; private set; }
        
        [JsonIgnore]
        public bool HasData { get; private set; }
        
        [JsonProperty("success")]
        public bool APISuccess { get; set; }

        [JsonProperty("error")]
        public ErrorResponse Error { get; set; }

        /// <summary>
        /// Call after deserializing: HasData and StatusCode have private setters and JsonIgnore, so
        /// JSON never sets them.
        /// </summary>
        public void Initialize(bool hasData, int statusCode)
        {
            HasData = hasData;
            StatusCode = statusCode;
        }
        
        public override string ToString()
        {
            // Prints the literal NULL when no raw text was stored.
            return ResponseText ?? "NULL";
        }
    }
}
