/*
 * Sends log messages over UDP to a Graylog service through a GrayLogUdpClient, tagging each with
 * the game version, room ID and server ID given to the constructor. A message is sent only when
 * the client exists, Dispose has not run and every bit of its level is set in the current level.
 * Null settings or a failed client creation leave the logger silent instead of failing. Room
 * details travel in a nested payload type that writes its own set of fields.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using Arebis.Logging.GrayLog;

using SYBEVAN.Logging;
namespace SYBEVAN.Logging
{
    public sealed class GrayLogRoomLogger : IDisposable, ICoreLogger, ISBMLog
    {
        /// <summary>
        /// Initializes the logger with the provided Graylog configuration and room details
        /// </summary>
        ///<param name="logSettings">Facility, host, port and log level for the Graylog service</param>
        public GrayLogRoomLogger(LogSettings logSettings, int gameVersion, int roomID, int serverID)
        {
            if (logSettings != null)
            {
                try
                {
                    _logger = new GrayLogUdpClient(logSettings.Facility, logSettings.Host, logSettings.Port);
                    _logLevel = logSettings.LogLevel;
					_printStackTrace = logSettings.PrintStackTrace;
				}
                catch (SocketException) { }
			}
			_gameVersion = gameVersion;
            _roomID = roomID;
            _serverID = serverID;
        }

        public void Dispose()
        {
            if (_logger != null)
            {
                _logger.Dispose();
            }

            _disposed = true;
        }

		#region ICoreLogger Interface
		public void Log(string format, params object[] args)
        {
            LogFormat(LogLevel.Log, format, args);
        }

        public void LogError(string format, params object[] args)
        {
            LogFormat(LogLevel.Error, format, args);
        }

        public void LogWarning(string format, params object[] args)
        {
            LogFormat(LogLevel.Warning, format, args);
        }
        
		/// <summary>
		/// String messages sent through LogException are tagged with the Error level, not
		/// Exception, so they depend on the Error flag.
		/// </summary>
		public void LogException(string format, params object[] args)
		{
			LogFormat(LogLevel.Error, format, args);
		}

		public void LogException(Exception exception)
		{
			string stackTrace;
			if (_printStackTrace && exception != null)
			{
				stackTrace = exception.StackTrace;
			}
			else
			{
				// With stack traces off, this payload gets an empty string, whereas LogFormat
				// passes null.
				stackTrace = string.Empty;
			}

			if (_logger != null && ((_logLevel & LogLevel.Exception) == LogLevel.Exception))
			{
				if (exception != null && !_disposed)
				{
					// Only the exception's message is sent, not its full text.
					_logger.Send(exception.Message
								, null
								, new GraylogRoomPayload((int)LogLevel.Exception, _gameVersion, _roomID, _serverID, stackTrace)
								);
				}
			}
		}

		public void SetLogLevel(LogLevel level)
		{
			_logLevel = level;
		}

        /// <summary>
        /// The user ID is ignored: room payloads always pass 0 as the user ID to the base payload.
        /// </summary>
        public void SetUserID(int userID)
        {

        }
		#endregion ICoreLogger Interface

		#region Private to Class
		private GrayLogUdpClient _logger;
		private LogLevel _logLevel;
		private bool _printStackTrace;
		private int _roomID;
		private int _serverID;
		private int _gameVersion;
		private bool _disposed;

		private void LogFormat(LogLevel logLevel, string formattedMessage, params object[] args)
		{
			// Formatting errors such as a bad placeholder, and socket failures during Send, are
			// caught below and the message is dropped.
			try
			{
				if (_logger != null)
				{
					if (!_disposed)
					{
						// All bits of logLevel must be set in _logLevel; with _logLevel holding
						// only the Error and Warning flags, a Log message is dropped.
						if ((_logLevel & logLevel) == logLevel)
						{
							string stackTrace;

							if (_printStackTrace)
							{
								stackTrace = Environment.StackTrace;
							}
							else
							{
								stackTrace = null;
							}

							if (args != null && args.Length > 0)
							{
								_logger.Send(String.Format(formattedMessage, args)
											, null
											, new GraylogRoomPayload((int)logLevel, _gameVersion, _roomID, _serverID, stackTrace)
											);
							}
							else
							{
								_logger.Send(formattedMessage
											, null
											, new GraylogRoomPayload((int)logLevel, _gameVersion, _roomID, _serverID, stackTrace)
											);
							}
						}

					}
				}
			}
			catch (SocketException) { }
			catch (Exception e) { }
		}

		/// <summary>
		/// Custom GraylogPayload which includes GameVersion, RoomID and ServerID
		/// </summary>
		private sealed class GraylogRoomPayload : GraylogPayload
		{
			private int _gameVersion;
			private int _roomID;
			private int _serverID;

			public GraylogRoomPayload(int logLevel, int gameVersion, int roomID, int serverID, string stackTrace) : base(logLevel, stackTrace, 0)
			{
				_gameVersion = gameVersion;
				_roomID = roomID;
				_serverID = serverID;
			}

			/// <summary>
			/// Writes only these five keys and does not call the base MergePayload; with prefix "_"
			/// the room key becomes "_roomID".
			/// </summary>
			public override void MergePayload(IDictionary<string, string> target, string prefix = "")
			{
				target[prefix + "level"] = this.level.ToString();
				target[prefix + "gameVersion"] = this._gameVersion.ToString();
				target[prefix + "roomID"] = this._roomID.ToString();
				target[prefix + "serverID"] = this._serverID.ToString();
				target[prefix + "callstack"] = this.callstack;
			}
		}
		#endregion Private to Class
	}
}
