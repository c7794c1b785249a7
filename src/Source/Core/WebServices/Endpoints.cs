/*
 * ServerEndpoints holds the relative request paths for the server-side calls as static strings.
 * The class is abstract with a protected constructor, so it acts only as a holder of names. It
 * inherits SharedEndpoints, so those members can also be reached through this type.
 */
using Source.Core.WebServices.Data;
using Source.Core.WebServices.Payloads.Authentication;
using Source.Core.WebServices.Payloads.Server;
using Source.Core.WebServices.Responses.CDN;
using Source.Core.WebServices.Responses.Server;
using Source.Core.WebServices.Responses.Static;

namespace Source.Core.WebServices
{
    internal abstract class ServerEndpoints : SharedEndpoints
    {
        /// <summary>
        /// The protected constructor, together with abstract, prevents direct instantiation while
        /// still allowing a derived type.
        /// </summary>
        protected ServerEndpoints() { }
        
        /// <summary>
        /// Each path starts with a slash and has no host, so it must be appended to a base address
        /// before a request is sent.
        /// </summary>
        internal static readonly string Authenticate = "/server/authenticate";
        internal static readonly string AuthenticateUser = "/server/user/authenticate";
        internal static readonly string DisconnectUser = "/server/user/disconnect";
        internal static readonly string CreateRooms = "/server/rooms/create";
        internal static readonly string DestroyRooms = "/server/rooms/destroy";
        internal static readonly string UpdateRoom = "/server/rooms/update";
        internal static readonly string SubmitScores = "/server/rooms/submit-scores";
    }
}
