/*
 * Defines the contract for reaching the backend, where every call returns nothing and hands its
 * result to a callback instead. Post is generic over a payload type and a response type, so each
 * endpoint's callback receives its own response class. The named server methods cover server and
 * user authentication, room creation, update and teardown, and score submission, each taking the
 * matching list or struct from Payloads.Server. Errors surface through the PostError event, and
 * the service is disposable.
 */
using Source.Core.WebServices.Payloads;
using Source.Core.WebServices.Payloads.Server;
using Source.Core.WebServices.Responses;
using Source.Core.WebServices.Responses.Server;

using System;
using System.Collections.Generic;

namespace Source.Core.WebServices
{
    public interface IAPIService : IDisposable
    {
        /// <summary>
        /// Subscribers get the endpoint name together with the ErrorResponse.
        /// </summary>
        event PostErrorHandler PostError;

        void RedirectPost(RedirectHandler redirectHandler);
        /// <summary>
        /// The timeout is in milliseconds and defaults to APIService.DefaultTimeout when omitted.
        /// </summary>
        void Post<TPayload, TResponse>(string endPoint, TPayload payload, ResponseHandler<TResponse> onPostComplete, int timeoutMS = APIService.DefaultTimeout)
            where TPayload : Payload
            where TResponse : Response;

        /// <summary>
        /// Returns the same type it receives, so a caller keeps its concrete response type after
        /// passing in the status code.
        /// </summary>
        T PrepareResponse<T>(T response, int statusCode)
            where T : Response;

        void StorePost<TPayload, TResponse>(string endPoint, TPayload payload, ResponseHandler<TResponse> onPostComplete, int timeoutMS = APIService.DefaultTimeout)
            where TPayload : Payload
            where TResponse : Response;

        void Connect(ResponseHandler<Response> onConnected);
        string GetCDNLocation();

        void AuthenticateServer(int gameVersion, ResponseHandler<AuthenticateServerResponse> onServerAuthenticated);
        void AuthenticateUsers(List<ServerAuthenticateUserData> users, ResponseHandler<ServerAuthenticateUserResponse> onUserAuthenticated);
        void DisconnectUsers(List<int> users, ResponseHandler<ServerDisconnectUserResponse> onUsersDisconnected);
        void CreateRooms(List<ServerCreateRoomInfo> rooms, ResponseHandler<ServerCreateRoomsResponse> onRoomsCreated);
        void DestroyRooms(List<ServerDestroyRoomInfo> rooms, ResponseHandler<ServerDestroyRoomsResponse> onRoomsDestroyed);
        /// <summary>
        /// Takes integers, while the matching fields of ServerUpdateRoomsPayloadData are strings.
        /// </summary>
        void UpdateRoom(int roomID, int gameModeID, int mapID, int currentPlayers, int currentBots, int currentSpectators, int roomState, ResponseHandler<ServerUpdateRoomResponse> onRoomUpdated);

        /// <summary>
        /// The arguments line up one for one with the fields of ServerSubmitScoresPayloadData.
        /// </summary>
        void SubmitScores(List<ServerSubmitUserScoreInfo> scores, List<ServerSubmitUserStatsInfo> stats, List<int> quits, int roomID, int gameModeID, bool custom, int gameVersion, ResponseHandler<ServerSubmitScoresResponse> onScoresSubmitted);
    }
}
