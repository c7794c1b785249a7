namespace Source.Core.WebServices
{
    /// <summary>
    /// Holds only nested classes of endpoint paths and cannot be instantiated. GetURL is internal,
    /// so it is reachable only within this assembly; StaticData is public.
    /// </summary>
    public abstract class SharedEndpoints
    {
        #region CDNEndPoints
        /// <summary>
        /// End points for the CDN URLs
        /// </summary>
        public static class CDNEndPoints
        {
            /// <summary>
            /// Get all the CDN url we have 
            /// </summary>
            internal static readonly string GetURL = "/cdn/get-url";
        }
        #endregion CDNEndPoints

        #region StaticDataEndPoints
        /// <summary>
        /// End points for the static data
        /// </summary>
        public static class StaticDataEndPoints
        {
            /// <summary>
            /// Get all the static data
            /// </summary>
            public static readonly string StaticData = "/static/data";
        }
        #endregion StaticDataEndPoints


    }
}
