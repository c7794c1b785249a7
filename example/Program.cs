// The library's example: a game's dedicated server runs one life cycle against the platform API.
// Usage: dotnet run --project example -- <API URL> <storage folder>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Source.Core.Caches;
using Source.Core.Settings;
using Source.Core.StorageServices;
using Source.Core.WebServices;
using Source.Core.WebServices.Payloads.Authentication;
using Source.Core.WebServices.Payloads.Server;
using Source.Core.WebServices.Responses;
using Source.Core.WebServices.Responses.Server;
using SYBEVAN.Dispatching;
using SYBEVAN.Logging;
using SYBEVAN.Utility;

namespace SYBEVAN.Example
{
    /// <summary>
    /// Runs each platform call in turn against the URL in args[0] and stops at the first one it
    /// checks that fails, so later calls never run with a missing server ID or room ID.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// One constant is passed to the settings, to AuthenticateServer and to SubmitScores, so
        /// every call reports the same game version; PlatformServer echoes it back from
        /// /server/authenticate.
        /// </summary>
        private const int GameVersion = 3;

        public static int Main(string[] args)
        {
            // Exit codes: 2 for a usage error, 1 for a failed call, and 0 when the whole cycle
            // ran.
            if (args.Length < 2)
            {
                Console.WriteLine("usage: Example <API URL> <storage folder>");
                return 2;
            }

            // Resolving the folder once gives an absolute root for the Logs and Assets subfolders,
            // whatever the working directory is.
            var storageFolder = Path.GetFullPath(args[1]);
            // Using declarations are disposed in reverse order when Main returns by any path: the
            // API service first, then the data service, and the logger last, so the logger
            // outlives the services that write to it.
            using var logger = new FileLogger(Path.Combine(storageFolder, "Logs"));
            logger.SetLogLevel(LogLevel.All);
            LUTUtility.Init(logger);

            var storage = new StorageService(storageFolder, Path.Combine(storageFolder, "Assets"));
            using var dataService = new DataService(logger);
            var dispatcher = new CallbackDispatcher();
            var settings = new APISettings("GameCache.dat", "StaticData.dat", args[0], null, null, GameVersion, AuthenticationType.desktop);
            // The same dispatcher is later handed to Call, which pumps it so that the service's
            // answers reach their handlers.
            using var api = new APIService(logger, storage, new GameCache(), dataService, settings, dispatcher);

            // Connect must run first, because it configures dataService from the static data, and
            // the lists read below come from that.
            var connected = Call<Response>(dispatcher, api.Connect);
            Console.WriteLine("Connect: success {0}, status {1}", connected.Success, connected.StatusCode);
            if (!connected.Success)
            {
                return 1;
            }

            Console.WriteLine("Weapons: {0}, maps: {1}, game modes: {2}", dataService.Weapons.Count, dataService.Maps.Count, dataService.GameModes.Count);
            // The static data must hold at least one game mode, and the room below uses the first
            // of its parsed map IDs.
            var gameMode = dataService.GameModes[0];
            Console.WriteLine("Game mode {0} '{1}' maps: {2}", gameMode.ID, gameMode.Name,
                              string.Join(", ", gameMode.ParsedMapIDs.Select(id => dataService.GetMap(id).Name)));
            // The CDN location comes from the static data's CDN entry unless the settings name a
            // CDN URL.
            Console.WriteLine("CDN location: {0}", api.GetCDNLocation());

            // The server ID answered here goes into the room below; PlatformServer hands out
            // increasing IDs, one per call.
            var server = Call<AuthenticateServerResponse>(dispatcher,
                handler => api.AuthenticateServer(GameVersion, handler));
            if (Failed("AuthenticateServer", server))
            {
                return 1;
            }
            Console.WriteLine("AuthenticateServer: server id {0}, client ip {1}", server.Data.ServerID, server.Data.ClientIP);

            var room = new ServerCreateRoomInfo
            {
                RoomName = "Example room", ServerID = server.Data.ServerID, PlaylistID = 1, GameModeID = gameMode.ID,
                MapID = gameMode.ParsedMapIDs[0], MinPlayers = 2, MaxPlayers = 8, AllowSpectators = true
            };
            var rooms = Call<ServerCreateRoomsResponse>(dispatcher,
                handler => api.CreateRooms(new List<ServerCreateRoomInfo> { room }, handler));
            // The lifted comparison handles missing data: if Data is null, null > 0 is false, so
            // Failed reports "no data" even when the call itself succeeded, and the indexing below
            // never runs on null.
            if (Failed("CreateRooms", rooms, rooms.Data?.Count > 0))
            {
                return 1;
            }
            var roomID = rooms.Data[0].RoomID;
            Console.WriteLine("CreateRooms: room id {0}, code {1}", roomID, rooms.Data[0].RoomCode);

            // User 102 has an empty token, so PlatformServer leaves it out of its answer, and
            // IndexOf prints 0 for 101 and -1 for 102.
            var users = new List<ServerAuthenticateUserData>
            {
                new ServerAuthenticateUserData { RoomID = roomID, GameModeID = gameMode.ID, Auth = new ServerAuthenticateUserAuth { UserID = 101, UserToken = "token-101" } },
                new ServerAuthenticateUserData { RoomID = roomID, GameModeID = gameMode.ID, Auth = new ServerAuthenticateUserAuth { UserID = 102, UserToken = "" } }
            };
            // Authentication, UpdateRoom and DisconnectUsers results are only printed, not
            // checked, so a failure there does not stop the cycle.
            var authenticated = Call<ServerAuthenticateUserResponse>(dispatcher,
                handler => api.AuthenticateUsers(users, handler));
            Console.WriteLine("AuthenticateUsers: IndexOf(101) = {0}, IndexOf(102) = {1}", authenticated.IndexOf(101), authenticated.IndexOf(102));

            var updated = Call<ServerUpdateRoomResponse>(dispatcher,
                handler => api.UpdateRoom(roomID, gameMode.ID, room.MapID, 1, 0, 0, 1, handler));
            Console.WriteLine("UpdateRoom: {0}", updated.Data);

            // Both entries are for user 101; PlatformServer adds them up to 80 + 40 = 120 XP and
            // answers one entry for each stats entry, not for each score.
            var scores = new List<ServerSubmitUserScoreInfo>
            {
                new ServerSubmitUserScoreInfo { UserID = 101, XP = 80 },
                new ServerSubmitUserScoreInfo { UserID = 101, XP = 40 }
            };
            var stats = new List<ServerSubmitUserStatsInfo>
            {
                new ServerSubmitUserStatsInfo { UserID = 101, Won = true, Gold = 100, Kills = 12, HasBounty = true, BountyComplete = true }
            };
            var submitted = Call<ServerSubmitScoresResponse>(dispatcher,
                handler => api.SubmitScores(scores, stats, new List<int>(), roomID, gameMode.ID, false, GameVersion, handler));
            if (Failed("SubmitScores", submitted))
            {
                return 1;
            }
            foreach (var user in submitted.Data)
            {
                Console.WriteLine("SubmitScores: user {0} level {1} won bounty {2} inventory {3}", user.UserID, user.LevelID, user.WonBounty,
                                  string.Join(", ", user.InventoryUpdates.Select(update => update.Path + " +" + update.Amount)));
            }

            var destroyed = Call<ServerDestroyRoomsResponse>(dispatcher,
                handler => api.DestroyRooms(new List<ServerDestroyRoomInfo> { new ServerDestroyRoomInfo { RoomID = roomID, Destroy = 1 } }, handler));
            if (Failed("DestroyRooms", destroyed))
            {
                return 1;
            }
            // Once destroyed, the room is gone from PlatformServer, and a later UpdateRoom for it
            // is answered with status 400.
            Console.WriteLine("DestroyRooms: {0}", string.Join(", ", destroyed.Data.Select(destroyedRoom => destroyedRoom.RoomID)));

            var disconnected = Call<ServerDisconnectUserResponse>(dispatcher,
                handler => api.DisconnectUsers(new List<int> { 101 }, handler));
            Console.WriteLine("DisconnectUsers: success {0}", disconnected.Success);

            Console.WriteLine("Log: {0}", logger.LogFilePath);
            return 0;
        }

        /// <summary>
        /// Prints a call's failure; answers true when the call did not succeed or brought no data.
        /// </summary>
        private static bool Failed(string call, Response response, bool hasData = true)
        {
            // With hasData left at true, only response.Success decides the outcome.
            var failed = !response.Success || !hasData;
            if (failed)
            {
                // A call can succeed and still bring no data, in which case Error may be null; the
                // message then falls back to "no data".
                Console.WriteLine("{0} failed: status {1}, error {2}", call, response.StatusCode, response.Error?.Message ?? "no data");
            }

            return failed;
        }

        /// <summary>
        /// Makes one call and pumps the dispatcher, as the game loop would, until its answer arrives.
        /// </summary>
        private static T Call<T>(CallbackDispatcher dispatcher, Action<ResponseHandler<T>> call) where T : Response
        {
            // The answer starts as null and the handler assigns it, so the loop below has no
            // timeout of its own; it ends only when a non-null response has been handed over.
            T answer = null;
            call(response => answer = response);

            while (answer == null)
            {
                dispatcher.Update();
                // The 10 ms sleep keeps the loop from spinning at full speed, so an answer is seen
                // at most about 10 ms after an Update could have delivered it.
                Thread.Sleep(10);
            }

            return answer;
        }
    }
}
