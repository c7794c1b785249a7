// Stand-in for the game's platform web API server (a game's server is not rebuilt here): a small
// HTTP server on 127.0.0.1 that answers the endpoints APIService posts to, from static-data.json
// and from what was posted. Rooms are kept in memory only.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Source.Core.WebServices.Data;
using Source.Core.WebServices.Payloads.Server;
using Source.Core.WebServices.Responses.Server;

namespace SYBEVAN.PlatformServer
{
    /// <summary>
    /// Answers POSTs under /api/v1 with JSON shaped as APIService's payloads and responses.
    /// </summary>
    public sealed class PlatformServer : IDisposable
    {
        #region Constants
        private const string APIVersion = "/api/v1";
        private const int RoomNotFoundCode = 1001;
        private const int UnknownEndpointCode = 1000;
        private const int InternalErrorCode = 1002;
        #endregion

        #region Private
        private readonly HttpListener _listener = new HttpListener();
        private readonly JObject _staticData;
        private readonly List<Level> _levels;
        private readonly string _hash;
        private readonly ConcurrentDictionary<int, ServerRoomInfo> _rooms = new ConcurrentDictionary<int, ServerRoomInfo>();
        private int _lastServerID;
        private int _lastRoomID;
        #endregion

        #region Constructors
        /// <param name="staticDataPath">JSON file with the static data; its hash is a SHA-256 digest of the file</param>
        public PlatformServer(string staticDataPath)
        {
            var bytes = File.ReadAllBytes(staticDataPath);
            _hash = Convert.ToHexString(SHA256.HashData(bytes)).ToLowerInvariant();
            _staticData = JObject.Parse(Encoding.UTF8.GetString(bytes));
            _levels = _staticData["levels"].ToObject<List<Level>>().OrderBy(level => level.XPRequireed).ToList();
        }
        #endregion

        #region Public Methods
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            using (var server = new PlatformServer(Path.Combine(AppContext.BaseDirectory, "static-data.json")))
            {
                server.Start(port);
                Console.WriteLine("Platform API stand-in listening on http://127.0.0.1:{0}/ (Ctrl+C to stop)", port);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Start(int port)
        {
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }
        #endregion

        #region Request Handling
        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;

                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            int statusCode;
            object body;

            try
            {
                string text;
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    text = reader.ReadToEnd();
                }

                var path = context.Request.Url.AbsolutePath;
                var data = string.IsNullOrEmpty(text) ? null : JObject.Parse(text)["data"];
                var endPoint = path.StartsWith(APIVersion) ? path.Substring(APIVersion.Length) : path;
                body = Route(endPoint, data, context.Request.RemoteEndPoint.Address.ToString(), out statusCode);
            }
            catch (Exception e)
            {
                statusCode = 500;
                body = Error(InternalErrorCode, e.Message);
            }

            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
            context.Response.StatusCode = statusCode;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private object Route(string endPoint, JToken data, string clientIP, out int statusCode)
        {
            statusCode = 200;

            switch (endPoint)
            {
                case "/static/data":
                    return Success(StaticData((string)data?["hash"], clientIP));
                case "/cdn/get-url":
                    return Success(_staticData["cdn"]);
                case "/server/authenticate":
                    return Success(new ServerAuthResponsePayload
                    {
                        ClientIP = clientIP,
                        GameVersion = (int)data["game_version"],
                        ServerID = Interlocked.Increment(ref _lastServerID)
                    });
                case "/server/user/authenticate":
                    return Success(data.ToObject<List<ServerAuthenticateUserData>>()
                        .Where(user => !string.IsNullOrEmpty(user.Auth.UserToken))
                        .Select(user => NewUser(user.Auth.UserID)).ToList());
                case "/server/user/disconnect":
                    return new { success = true };
                case "/server/rooms/create":
                    return Success(data["room_list"].ToObject<List<ServerCreateRoomInfo>>().Select(CreateRoom).ToList());
                case "/server/rooms/update":
                    if (_rooms.ContainsKey((int)data["room_id"]))
                    {
                        return Success(true);
                    }
                    break;
                case "/server/rooms/submit-scores":
                    var scores = data.ToObject<ServerSubmitScoresPayloadData>();
                    if (_rooms.ContainsKey(scores.RoomID))
                    {
                        return Success(scores.Stats.Select(stats => ScoreUser(stats, scores.Scores)).ToList());
                    }
                    break;
                case "/server/rooms/destroy":
                    var destroyed = data["room_list"].ToObject<List<ServerDestroyRoomInfo>>();
                    destroyed.ForEach(room => _rooms.TryRemove(room.RoomID, out ServerRoomInfo _));
                    return Success(destroyed);
                default:
                    statusCode = 404;
                    return Error(UnknownEndpointCode, "Unknown endpoint " + endPoint);
            }

            statusCode = 400;
            return Error(RoomNotFoundCode, "Room not found");
        }
        #endregion

        #region Answers
        private static object Success(object data)
        {
            return new { success = true, data };
        }

        private static object Error(int platformCode, string message)
        {
            return new { success = false, error = new { platform_code = platformCode, message } };
        }

        private JObject StaticData(string hash, string clientIP)
        {
            if (hash == _hash)
            {
                return new JObject { ["hash"] = _hash, ["cached"] = true };
            }

            var data = (JObject)_staticData.DeepClone();
            data["hash"] = _hash;
            data["cached"] = false;
            data["client_ip"] = clientIP;
            return data;
        }

        private ServerUserData NewUser(int userID)
        {
            return new ServerUserData
            {
                UserID = userID,
                Alias = "Player" + userID,
                LevelID = _levels[0].ID,
                Loadout = new List<UserLoadoutData>(),
                DirectiveIDs = new int[0]
            };
        }

        private ServerRoomInfo CreateRoom(ServerCreateRoomInfo info)
        {
            var roomID = Interlocked.Increment(ref _lastRoomID);
            var room = new ServerRoomInfo
            {
                RoomID = roomID,
                RoomCode = "R" + roomID.ToString("D5"),
                RoomName = info.RoomName,
                PlaylistID = info.PlaylistID,
                GameModeID = info.GameModeID,
                MapID = info.MapID,
                MinPlayers = info.MinPlayers,
                MaxPlayers = info.MaxPlayers,
                MaxSpectators = info.MaxSpectators,
                HostID = info.HostID,
                IsPrivate = info.IsPrivate ? 1 : 0,
                IsCustom = info.IsCustom ? 1 : 0,
                AllowSpectators = info.AllowSpectators
            };
            _rooms[roomID] = room;
            return room;
        }

        private ServerScoreResponseUserData ScoreUser(ServerSubmitUserStatsInfo stats, List<ServerSubmitUserScoreInfo> scores)
        {
            var xp = (scores ?? new List<ServerSubmitUserScoreInfo>()).Where(score => score.UserID == stats.UserID).Sum(score => score.XP);

            return new ServerScoreResponseUserData
            {
                UserID = stats.UserID,
                LevelID = _levels.Last(level => level.XPRequireed <= xp).ID,
                WonBounty = stats.HasBounty && stats.BountyComplete,
                InventoryUpdates = new List<InventoryUpdate>
                {
                    new InventoryUpdate { Path = "gold", Amount = stats.Gold },
                    new InventoryUpdate { Path = "xp", Amount = xp }
                }
            };
        }
        #endregion
    }
}
