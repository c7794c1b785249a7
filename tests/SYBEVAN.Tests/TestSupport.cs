using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Source.Core.Caches;
using Source.Core.Settings;
using Source.Core.StorageServices;
using Source.Core.WebServices;
using Source.Core.WebServices.Payloads.Authentication;
using Source.Core.WebServices.Responses;
using SYBEVAN.Dispatching;
using SYBEVAN.Logging;

namespace SYBEVAN.Tests
{
	/// <summary>
	/// Keeps what was logged, so that a test can read the errors a job logs.
	/// </summary>
	public sealed class RecordingLogger : ISBMLog
	{
		/// <summary>
		/// Jobs may log from other threads, so each list is locked while it is added to.
		/// </summary>
		public readonly List<string> Errors = new List<string>();
		public readonly List<string> Warnings = new List<string>();

		public void SetLogLevel(LogLevel level) { }
		public void SetUserID(int userID) { }
		public void Log(string format, params object[] args) { }
		public void LogWarning(string format, params object[] args) { lock (Warnings) { Warnings.Add(string.Format(format, args)); } }
		public void LogError(string format, params object[] args) { lock (Errors) { Errors.Add(string.Format(format, args)); } }
		public void LogException(Exception exception) { LogError(exception.Message); }
		public void LogException(string format, params object[] args) { LogError(format, args); }
	}

	/// <summary>
	/// The platform API stand-in, started in the test process on a free loopback port.
	/// </summary>
	public sealed class PlatformServerFixture : IDisposable
	{
		public readonly string Url;
		private readonly PlatformServer.PlatformServer _server;

		public PlatformServerFixture()
		{
			var port = FreePort();
			// The static data file is read from the test output folder, so it has to be copied
			// there on build.
			_server = new PlatformServer.PlatformServer(Path.Combine(AppContext.BaseDirectory, "static-data.json"));
			_server.Start(port);
			Url = string.Format("http://127.0.0.1:{0}/", port);
		}

		/// <summary>
		/// The port is released before it is returned, so it is only known to be free when the
		/// probe checks it.
		/// </summary>
		public static int FreePort()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			var port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		public void Dispose()
		{
			_server.Dispose();
		}
	}

	/// <summary>
	/// What a game server joins together: storage, data service, dispatcher and API service on one folder.
	/// </summary>
	public sealed class GameServer : IDisposable
	{
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "sybevan-api-" + Guid.NewGuid().ToString("N"));
		public readonly RecordingLogger Logger = new RecordingLogger();
		public readonly CallbackDispatcher Dispatcher = new CallbackDispatcher();
		public readonly StorageService Storage;
		public readonly APISettings Settings;

		public GameServer(string apiURL)
		{
			Storage = new StorageService(Folder, Path.Combine(Folder, "Assets"));
			Settings = new APISettings("GameCache.dat", "StaticData.dat", apiURL, "http://127.0.0.1:1/store", null, 3, AuthenticationType.desktop);
		}

		public APIService NewAPIService(DataService dataService)
		{
			// Every APIService starts from a new GameCache but shares Storage, so files saved by
			// one service are seen by the next.
			return new APIService(Logger, Storage, new GameCache(), dataService, Settings, Dispatcher);
		}

		/// <summary>
		/// Makes one call and pumps the dispatcher, as the game loop would, until its answer arrives.
		/// </summary>
		public T Call<T>(Action<ResponseHandler<T>> call) where T : Response
		{
			// The callback runs inside Dispatcher.Update on this thread, so answer needs no
			// locking.
			T answer = null;
			call(response => answer = response);
			PumpUntil(() => answer != null);
			// A null here means no callback ran within the pump limit.
			return answer ?? throw new TimeoutException("No answer was dispatched");
		}

		/// <summary>
		/// Pumps the dispatcher until done answers true, for 15 seconds at most.
		/// </summary>
		public void PumpUntil(Func<bool> done)
		{
			// waited counts only the sleeps. For example, 1500 rounds of 10 ms make the 15
			// seconds, plus the time spent in Update and done.
			for (var waited = 0; !done() && waited < 15000; waited += 10)
			{
				Dispatcher.Update();
				Thread.Sleep(10);
			}
		}

		public void Dispose()
		{
			// Storage may never have created the folder.
			if (Directory.Exists(Folder))
			{
				Directory.Delete(Folder, true);
			}
		}
	}
}
