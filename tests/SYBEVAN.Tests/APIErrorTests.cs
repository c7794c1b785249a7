/*
 * Checks how APIService reports failures and hands over its posts: an error answer from
 * PlatformServer, a request that times out, a null response, and posts redirected to a delegate or
 * sent to the store URL. Each test builds its own GameServer and APIService against the fixture's
 * server URL and disposes both afterwards. The tests wait for answers through _game.Call and
 * _game.PumpUntil.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Source.Core.WebServices;
using Source.Core.WebServices.Payloads.Authentication;
using Source.Core.WebServices.Responses;
using Source.Core.WebServices.Responses.Server;
using Source.Core.WebServices.Responses.Static;
using Xunit;

namespace SYBEVAN.Tests
{
	/// <summary>
	/// xUnit shares one fixture across this class but creates a new instance for each test, so
	/// every test gets a fresh GameServer and APIService.
	/// </summary>
	public sealed class APIErrorTests : IClassFixture<PlatformServerFixture>, IDisposable
	{
		private readonly PlatformServerFixture _server;
		private readonly GameServer _game;
		private readonly APIService _api;

		public APIErrorTests(PlatformServerFixture server)
		{
			_server = server;
			_game = new GameServer(server.Url);
			_api = _game.NewAPIService(new DataService(_game.Logger));
		}

		public void Dispose()
		{
			_api.Dispose();
			_game.Dispose();
		}

		[Fact]
		public void AnErrorAnswerIsParsedAndRaisesPostError()
		{
			string errorEndPoint = null;
			ErrorResponse postedError = null;
			_api.PostError += (endPoint, error) => { errorEndPoint = endPoint; postedError = error; };

			// Room 987654 was never created, so PlatformServer answers status 400 with platform
			// code 1001, "Room not found"; the pump after Call waits until PostError has fired as
			// well.
			var response = _game.Call<ServerUpdateRoomResponse>(handler => _api.UpdateRoom(987654, 1, 1, 0, 0, 0, 0, handler));
			_game.PumpUntil(() => postedError != null);

			Assert.False(response.Success);
			Assert.Equal(APIConstants.BadRequest, response.StatusCode);
			Assert.Equal(1001, response.Error.PlatformCode);
			Assert.Equal("Room not found", response.Error.Message);
			Assert.Equal("/server/rooms/update", errorEndPoint);
			Assert.Equal(1001, postedError.PlatformCode);
		}

		[Fact]
		public void NoAnswerWithinTheTimeOutGivesA500ResponseAndALateAnswerIsDropped()
		{
			// This check runs on the listener task as well as on the test thread, hence the lock
			// on the error list.
			Func<bool> timedOut = () => { lock (_game.Logger.Errors) { return _game.Logger.Errors.Contains("Web timeout!"); } };
			// Port 0 lets the OS pick a free port. The listener accepts the connection but holds
			// back its reply until the timeout is logged or 15 s pass, then writes a valid reply
			// so that a late answer exists.
			var late = new TcpListener(IPAddress.Loopback, 0);
			late.Start();
			var answered = Task.Run(async () =>
			{
				using (var client = await late.AcceptTcpClientAsync())
				{
					for (var waited = 0; !timedOut() && waited < 15000; waited += 10)
					{
						await Task.Delay(10);
					}

					var reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 16\r\n\r\n{\"success\":true}");
					// The write may fail once the client has given up on the connection; that
					// IOException is ignored.
					try { client.GetStream().Write(reply, 0, reply.Length); } catch (IOException) { }
				}
			});
			// The URL must be changed before NewAPIService runs, so the new service posts to the
			// silent listener.
			_game.Settings.APIURL = string.Format("http://127.0.0.1:{0}/", ((IPEndPoint)late.LocalEndpoint).Port);
			var api = _game.NewAPIService(new DataService(_game.Logger));
			var payload = new StaticDataPayload { Data = new StaticDataHash { Hash = "" } };
			var answers = new List<StaticDataResponse>();

			api.Post<StaticDataPayload, StaticDataResponse>("/static/data", payload, answers.Add, 300);
			_game.PumpUntil(() => answered.IsCompleted);
			// After the late reply, the test pumps for up to 2 more seconds; Assert.Single then
			// shows that only the 500 timeout answer reached the handler.
			var deadline = DateTime.UtcNow.AddSeconds(2);
			_game.PumpUntil(() => answers.Count > 1 || DateTime.UtcNow > deadline);
			late.Stop();

			Assert.True(timedOut());
			Assert.Single(answers);
			Assert.False(answers[0].Success);
			Assert.Equal(500, answers[0].StatusCode);
		}

		[Fact]
		public void PrepareResponseOnNullGivesAnInstanceCarryingTheError()
		{
			var response = _api.PrepareResponse<Response>(null, APIConstants.ServiceUnavailable);

			Assert.False(response.Success);
			Assert.Equal(503, response.StatusCode);
			Assert.Equal("Response object was null", response.Error.Message);
		}

		[Fact]
		public void RedirectPostHandsThePostToTheCallerAndParsesItsReply()
		{
			string url = null, payload = null;
			// With RedirectPost set, the delegate does the post itself and calls the handler at
			// once, so the response is already set when UpdateRoom returns, without any pumping.
			_api.RedirectPost((fullUrl, postData, handler, timeoutMS) =>
			{
				url = fullUrl;
				payload = postData;
				handler("{\"success\":true,\"data\":true}", APIConstants.Warning);
			});
			ServerUpdateRoomResponse response = null;

			_api.UpdateRoom(7, 1, 2, 3, 0, 0, 1, answer => response = answer);

			Assert.Equal(_server.Url + "api/v1/server/rooms/update", url);
			// The room ID is serialized as the string "7", not as a number.
			Assert.Contains("\"room_id\":\"7\"", payload);
			Assert.True(response.Data);
			// The body says success true, but the status is Warning, and Success comes out false.
			Assert.Equal(APIConstants.Warning, response.StatusCode);
			Assert.False(response.Success);
		}

		[Fact]
		public void StorePostGoesToTheStoreURL()
		{
			string url = null;
			_api.RedirectPost((fullUrl, postData, handler, timeoutMS) => { url = fullUrl; handler("{\"success\":true}", 200); });
			Response response = null;

			_api.StorePost<StaticDataPayload, Response>("validate", new StaticDataPayload(), answer => response = answer);

			Assert.Equal("http://127.0.0.1:1/store/validate", url);
			Assert.True(response.Success);
		}

		[Fact]
		public void GetCDNLocationIsTheStaticDataCDNUnlessSettingsOverrideIt()
		{
			_game.Call<Response>(_api.Connect);
			var fromStaticData = _api.GetCDNLocation();
			_game.Settings.CDNURL = "http://127.0.0.1:9000/override/";

			// The override is read when GetCDNLocation is called, not at Connect: setting CDNURL
			// afterwards still changes the answer.
			Assert.Equal("http://127.0.0.1:8081/cdn/", fromStaticData);
			Assert.Equal("http://127.0.0.1:9000/override/", _api.GetCDNLocation());
		}
	}
}
