/*
 * ErrorResponse maps the error object from a failed call: a platform code, a message and optional
 * debug details. DebugErrorResponse holds the line, file, class and stack trace. ToString turns
 * the whole error back into JSON, so it can be logged as one line.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Responses
{
    [System.Serializable]
    public sealed class DebugErrorResponse
    {
        [JsonProperty("line")]
        public int Line { get; set; }

        [JsonProperty("file")]
        public string File { get; set; }

        [JsonProperty("class")]
        public string Class { get; set; }

        [JsonProperty("trace")]
        public string[] Trace { get; set; }
    }

    [System.Serializable]
    public sealed class ErrorResponse
    {
        [JsonProperty("platform_code")]
        public int PlatformCode { get; set; }
        
        [JsonProperty("message")]
        public string Message { get; set; }
        
        [JsonProperty("debug")]
        public DebugErrorResponse Debug { get; set; }

        /// <summary>
        /// Serializes this object including Debug. By default a missing Debug is written as
        /// "debug":null.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
