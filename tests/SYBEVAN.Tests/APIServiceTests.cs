/*
 * Runs APIService's server calls against PlatformServer and checks the parsed responses, along
 * with how Connect stores static data and how a second service on the same storage is answered
 * from the cached hash. Each test builds its own GameServer, DataService and APIService. Rooms and
 * the running server and room IDs live in the shared server, so the tests read IDs from answers
 * rather than expecting fixed values.
 */
using System;
using System.Collections.Generic;
using Source.Core.Caches;
using Source.Core.StorageServices;
using Source.Core.WebServices;
using Source.Core.WebServices.Payloads.Server;
using Source.Core.WebServices.Responses;
using Source.Core.WebServices.Responses.Server;
using Source.Core.WebServices.Responses.Static;
using Xunit;

namespace SYBEVAN.Tests
{
	public sealed class APIServiceTests : IClassFixture<PlatformServerFixture>, IDisposable
	{
		private readonly GameServer _game;
		private readonly DataService _dataService;
		private readonly APIService _api;

		public APIServiceTests(PlatformServerFixture server)
		{
			_game = new GameServer(server.Url);
			_dataService = new DataService(_game.Logger);
			_api = _game.NewAPIService(_dataService);
		}

		public void Dispose()
		{
			_api.Dispose();
			_game.Dispose();
		}

		/// <summary>
		/// Creates one private room and returns the ID the server gave it; the tests that change
		/// rooms start from this.
		/// </summary>
		private int CreateRoom()
		{
			var rooms = _game.Call<ServerCreateRoomsResponse>(handler => _api.CreateRooms(
				new List<ServerCreateRoomInfo> { new ServerCreateRoomInfo { RoomName = "Arena", GameModeID = 1, MapID = 2, MaxPlayers = 8, IsPrivate = true } }, handler));
			return rooms.Data[0].RoomID;
		}

		[Fact]
		public void ConnectConfiguresTheDataServiceAndWritesStaticDataToStorage()
		{
			// Connect answers through a plain Response handler, but the instance it hands over is
			// a StaticDataResponse, hence the cast.
			var response = (StaticDataResponse)_game.Call<Response>(_api.Connect);

			Assert.True(response.Success);
			// PlatformServer compares the posted hash with its SHA-256 digest of the file and
			// sends the full data only when they differ, as they do on this first call.
			Assert.False(response.StaticData.Cached);
			Assert.Equal(3, _dataService.Weapons.Count);
			Assert.Equal("Skyline", _dataService.GetMap(2).Name);
			Assert.Equal(StatusCode.Success, _game.Storage.Read(out GameCache cache, LocationDirectory.AppData, "GameCache.dat").Code);
			Assert.Equal(response.StaticData.Hash, cache.StaticAPIHash);
			Assert.True(_game.Storage.FileExist(LocationDirectory.AppData, "StaticData.dat"));
		}

		[Fact]
		public void ASecondServiceOnTheSameStorageIsAnsweredCachedAndConfiguredFromStorage()
		{
			// The first Connect writes GameCache.dat and StaticData.dat. A second service on the
			// same storage posts the stored hash, so the server answers only the hash and cached
			// true; the response carries no weapons, yet the DataService is still filled from
			// StaticData.dat.
			_game.Call<Response>(_api.Connect);
			var dataService = new DataService(_game.Logger);
			var api = _game.NewAPIService(dataService);

			var response = (StaticDataResponse)_game.Call<Response>(api.Connect);

			Assert.True(response.Success);
			Assert.True(response.StaticData.Cached);
			Assert.Null(response.StaticData.Weapons);
			Assert.Equal(3, dataService.Weapons.Count);
			Assert.Equal("Launcher", dataService.GetWeapon(3).Name);
		}

		[Fact]
		public void AuthenticateServerAnswersTheServerID()
		{
			var response = _game.Call<AuthenticateServerResponse>(handler => _api.AuthenticateServer(3, handler));

			Assert.True(response.Success);
			Assert.True(response.Data.ServerID > 0);
			Assert.Equal(3, response.Data.GameVersion);
			// ClientIP is the remote address as PlatformServer sees it, which is loopback here.
			Assert.Equal("127.0.0.1", response.Data.ClientIP);
		}

		[Fact]
		public void AuthenticateUsersAnswersOnlyUsersWithAToken()
		{
			var users = new List<ServerAuthenticateUserData>
			{
				new ServerAuthenticateUserData { RoomID = 1, Auth = new ServerAuthenticateUserAuth { UserID = 101, UserToken = "token" } },
				new ServerAuthenticateUserData { RoomID = 1, Auth = new ServerAuthenticateUserAuth { UserID = 102, UserToken = "" } }
			};

			var response = _game.Call<ServerAuthenticateUserResponse>(handler => _api.AuthenticateUsers(users, handler));

			Assert.True(response.Success);
			// Only user 101 has a token, so it sits at index 0 and 102 is not found.
			Assert.Equal(0, response.IndexOf(101));
			Assert.Equal(-1, response.IndexOf(102));
			Assert.Equal("Player101", response.Data[0].Alias);
		}

		[Fact]
		public void DisconnectUsersSucceeds()
		{
			var response = _game.Call<ServerDisconnectUserResponse>(handler => _api.DisconnectUsers(new List<int> { 101 }, handler));

			Assert.True(response.Success);
			// PlatformServer answers disconnect with success alone and no data field.
			Assert.Equal(200, response.StatusCode);
		}

		[Fact]
		public void CreateRoomsAnswersTheNewRooms()
		{
			var response = _game.Call<ServerCreateRoomsResponse>(handler => _api.CreateRooms(new List<ServerCreateRoomInfo>
			{
				new ServerCreateRoomInfo { RoomName = "One", GameModeID = 1, MapID = 1, IsPrivate = true },
				new ServerCreateRoomInfo { RoomName = "Café Zoë", GameModeID = 2, MapID = 2 }
			}, handler));

			Assert.True(response.Success);
			Assert.Equal(new[] { "One", "Café Zoë" }, response.Data.ConvertAll(room => room.RoomName));
			Assert.NotEqual(response.Data[0].RoomID, response.Data[1].RoomID);
			// IsPrivate is sent as a bool and answered as an int: PlatformServer turns true into 1
			// and false into 0.
			Assert.Equal(1, response.Data[0].IsPrivate);
			// The code is "R" plus the room ID in five digits, for example room 12 gives "R00012".
			Assert.False(string.IsNullOrEmpty(response.Data[1].RoomCode));
		}

		[Fact]
		public void UpdateRoomAnswersTrueForAKnownRoom()
		{
			var roomID = CreateRoom();

			var response = _game.Call<ServerUpdateRoomResponse>(handler => _api.UpdateRoom(roomID, 1, 2, 4, 1, 0, 1, handler));

			Assert.True(response.Success);
			Assert.True(response.Data);
		}

		[Fact]
		public void SubmitScoresAnswersLevelBountyAndInventoryPerUser()
		{
			var roomID = CreateRoom();
			var scores = new List<ServerSubmitUserScoreInfo>
			{
				new ServerSubmitUserScoreInfo { UserID = 101, XP = 80 },
				new ServerSubmitUserScoreInfo { UserID = 102, XP = 300 },
				new ServerSubmitUserScoreInfo { UserID = 101, XP = 40 }
			};
			var stats = new List<ServerSubmitUserStatsInfo>
			{
				new ServerSubmitUserStatsInfo { UserID = 101, Gold = 100, HasBounty = true, BountyComplete = true },
				new ServerSubmitUserStatsInfo { UserID = 102, Gold = 20, HasBounty = true }
			};

			var response = _game.Call<ServerSubmitScoresResponse>(handler =>
				_api.SubmitScores(scores, stats, new List<int>(), roomID, 1, false, 3, handler));

			Assert.True(response.Success);
			// User 101's scores add up to 80 + 40 = 120 XP, and the level is the last one by XP
			// whose XPRequireed is at most 120, which is level 2. User 102 has 300 XP, which
			// reaches level 3 (250 required).
			Assert.Equal(2, response.Data[0].LevelID);
			// WonBounty needs both HasBounty and BountyComplete; user 102 has no BountyComplete,
			// so it is false.
			Assert.True(response.Data[0].WonBounty);
			// The inventory updates come as gold first and XP second, compared here as text: 100
			// gold and 120 XP.
			Assert.Equal("100", response.Data[0].InventoryUpdates[0].Amount.ToString());
			Assert.Equal("120", response.Data[0].InventoryUpdates[1].Amount.ToString());
			Assert.Equal(3, response.Data[1].LevelID);
			Assert.False(response.Data[1].WonBounty);
		}

		[Fact]
		public void DestroyRoomsAnswersTheRoomsAndForgetsThem()
		{
			var roomID = CreateRoom();

			var response = _game.Call<ServerDestroyRoomsResponse>(handler => _api.DestroyRooms(
				new List<ServerDestroyRoomInfo> { new ServerDestroyRoomInfo { RoomID = roomID, Destroy = 1 } }, handler));
			// After the destroy, the server has forgotten the room, so this update is answered
			// with 400.
			var update = _game.Call<ServerUpdateRoomResponse>(handler => _api.UpdateRoom(roomID, 1, 2, 0, 0, 0, 0, handler));

			Assert.True(response.Success);
			Assert.Equal(roomID, response.Data[0].RoomID);
			Assert.False(update.Success);
			Assert.Equal(400, update.StatusCode);
		}
	}
}
