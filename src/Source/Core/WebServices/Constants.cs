using Source.Core.WebServices.Responses;

namespace Source.Core.WebServices
{
    public static class APIConstants
    {
        /// <summary>
        /// OK response - the rest of these codes are intended to be identical to the HTTP webserver codes
        /// </summary>
        public const int StatusOK = 200;
        public const int BadRequest = 400;
        public const int Unauthorized = 401;
        public const int Warning = 420;
        public const int InternalError = 500;
        public const int ServiceUnavailable = 503;
        
        /// <summary>
        /// Any code other than exactly 200 counts as an error, so 420 Warning and other 2xx codes
        /// also make Response.Success false.
        /// </summary>
        public static bool IsSYBEVANError(int statusCode)
        {
            return statusCode != StatusOK;
        }
    }
}
