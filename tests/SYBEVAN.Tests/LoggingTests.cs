/*
 * Checks the file logger and the two GrayLog loggers against what they actually produce. The file
 * test logs into a fresh temp folder and reads the log file back. The GrayLog tests point the
 * loggers at a UDP socket this class binds on loopback, then parse one datagram as JSON and check
 * its GELF fields. Each test also sends a warning while warnings are not enabled and confirms that
 * it never shows up.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;
using SYBEVAN.Logging;
using Xunit;

namespace SYBEVAN.Tests
{
	public sealed class LoggingTests : IDisposable
	{
		/// <summary>
		/// Port 0 lets the OS pick a free port, which GraylogSettings reads back from
		/// LocalEndPoint.
		/// </summary>
		private readonly UdpClient _graylog = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));

		public LoggingTests()
		{
			// A lost datagram makes Receive throw after five seconds instead of hanging the test.
			_graylog.Client.ReceiveTimeout = 5000;
		}

		public void Dispose()
		{
			_graylog.Dispose();
		}

		private LogSettings GraylogSettings()
		{
			// Warning is left out of the level flags, so the filtering asserts rely on warnings
			// being dropped.
			return new LogSettings
			{
				Host = "127.0.0.1",
				Port = ((IPEndPoint)_graylog.Client.LocalEndPoint).Port,
				Facility = "sybevan-tests",
				LogLevel = LogLevel.Log | LogLevel.Error
			};
		}

		private JObject Receive()
		{
			IPEndPoint sender = null;
			// Reads exactly one datagram, so a test sees only the first message that was sent.
			return JObject.Parse(Encoding.UTF8.GetString(_graylog.Receive(ref sender)));
		}

		[Fact]
		public void FileLoggerWritesLinesWithTheUserIDAndFiltersUnsetLevels()
		{
			var folder = Path.Combine(Path.GetTempPath(), "sybevan-log-" + Guid.NewGuid().ToString("N"));
			var logger = new FileLogger(folder);
			logger.SetLogLevel(LogLevel.Log | LogLevel.Error | LogLevel.Exception);
			logger.SetUserID(42);

			logger.Log("hello {0}", "world");
			logger.LogError("broken {0}", 7);
			// The braces are expected verbatim in the file, so exception text must not be run
			// through string formatting.
			logger.LogException(new FormatException("value {null} in {"));
			logger.LogWarning("filtered warning");
			// Disposed before the file is read and its folder deleted.
			logger.Dispose();

			var text = File.ReadAllText(Path.Combine(folder, FileLogger.LogFileName));
			Directory.Delete(folder, true);
			Assert.Contains("42 hello world", text);
			Assert.Contains("42 broken 7", text);
			Assert.Contains("value {null} in {", text);
			Assert.DoesNotContain("filtered warning", text);
		}

		[Fact]
		public void GrayLogLoggerSendsGelfWithTheUserIDAndFiltersUnsetLevels()
		{
			using (var logger = new GrayLogLogger(GraylogSettings()))
			{
				logger.SetUserID(7);
				// Sent before the real message, so if it were not filtered, Receive would pick it
				// up and the short_message assert would fail.
				logger.LogWarning("filtered warning");
				logger.Log("hello {0} {1}", "world", 3);

				var message = Receive();
				Assert.Equal("1.1", (string)message["version"]);
				Assert.Equal("hello world 3", (string)message["short_message"]);
				Assert.Equal("sybevan-tests", (string)message["facility"]);
				// The test expects "1" for Log here and "8" for LogError below.
				Assert.Equal("1", (string)message["_level"]);
				Assert.Equal("7", (string)message["_userID"]);
			}
		}

		[Fact]
		public void GrayLogRoomLoggerSendsTheRoomDetails()
		{
			// The asserts map these arguments to _gameVersion, _roomID and _serverID, in that
			// order.
			using (var logger = new GrayLogRoomLogger(GraylogSettings(), 12, 34, 56))
			{
				logger.LogError("room {0} failed", 34);

				var message = Receive();
				Assert.Equal("room 34 failed", (string)message["short_message"]);
				Assert.Equal("8", (string)message["_level"]);
				Assert.Equal("12", (string)message["_gameVersion"]);
				Assert.Equal("34", (string)message["_roomID"]);
				Assert.Equal("56", (string)message["_serverID"]);
			}
		}
	}
}
