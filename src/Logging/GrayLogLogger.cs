using System;
using System.Net.Sockets;
using Arebis.Logging.GrayLog;
using SYBEVAN.Logging;

namespace SYBEVAN.Logging
{
	/// <summary>
	/// A logging class which uses the Graylog LogClient class to perform logging
	/// </summary>
	public sealed class GrayLogLogger : IDisposable, ICoreLogger, ISBMLog
	{
		#region Public Interface
		/// <summary>
		/// Initializes the logger with the provided Graylog configuration
		/// </summary>
		///<param name="logSettings">Facility, host, port and log level for the Graylog service</param>
		public GrayLogLogger(LogSettings logSettings)
		{
			// With null settings, or when the UDP client throws SocketException, _logger stays
			// null and every log call does nothing.
			if (logSettings != null)
			{
				try
				{
					_logger = new GrayLogUdpClient(logSettings.Facility, logSettings.Host, logSettings.Port);
					_logLevel = logSettings.LogLevel;
					_printStackTrace = logSettings.PrintStackTrace;
				}
				catch (SocketException)
				{

				}
			}
		}

		/// <summary>
		/// Cleans up the GrayLogUdpClient and marks this instance as disposed
		/// </summary>
		public void Dispose()
		{
			if (_logger != null)
			{
				_logger.Dispose();
			}

			_disposed = true;
		}

		/// <summary>
		/// Logs the provided message as an DebugLog to GrayLog
		/// </summary>
		/// <param name="format">Message to be logged to Graylog</param>
		public void Log(string format, params object[] args)
		{
			LogFormat(LogLevel.Log, format, args);
		}

		/// <summary>
		/// Logs the provided message as an ErrorLog to GrayLog
		/// </summary>
		/// <param name="format">Message to be logged to Graylog</param>
		public void LogError(string format, params object[] args)
		{
			LogFormat(LogLevel.Error, format, args);
		}

		/// <summary>
		/// Logs the provided message as a WarningLog to GrayLog
		/// </summary>
		/// <param name="format">Message to be logged to Graylog</param>
		public void LogWarning(string format, params object[] args)
		{
			LogFormat(LogLevel.Warning, format, args);
		}

		/// <summary>
		/// Sent at Error level, so it is filtered by the Error bit, not by Exception.
		/// </summary>
		public void LogException(string format, params object[] args)
		{
			LogFormat(LogLevel.Error, format, args);
		}

		public void LogException(Exception exception)
		{
			if (_logger != null && ((_logLevel & LogLevel.Exception) == LogLevel.Exception))
			{
				if (exception != null && !_disposed)
				{
					// Sends only the message, with an empty stack trace, whatever _printStackTrace
					// says.
					_logger.Send(exception.Message, null, new GraylogPayload((int)LogLevel.Exception, string.Empty, _userID));
				}
			}
		}

		#region Interface Implementation
		public void SetLogLevel(LogLevel level)
		{
			_logLevel = level;
		}

		public void SetUserID(int userID)
		{
			_userID = userID;
		}
		#endregion Interface Implementation
		#endregion Public Interface

		#region Private
		private GrayLogUdpClient _logger;
		private LogLevel _logLevel;
		private bool _printStackTrace;
		private bool _disposed;
		private int _userID;

		#region Private Logging methods
		/// <summary>
		/// All failures while sending are swallowed, so a log call never throws to its caller.
		/// </summary>
		private void LogFormat(LogLevel logLevel, string formattedMessage, params object[] args)
		{
			try
			{
				if (_logger != null)
				{
					if (!_disposed)
					{
						// Every bit of logLevel must be set in _logLevel; a partial overlap sends
						// nothing.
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

							// With no args the message is sent verbatim and braces in it are not
							// parsed.
							if (args != null && args.Length > 0)
							{
								_logger.Send(String.Format(formattedMessage, args)
											, null
											, new GraylogPayload((int)logLevel, stackTrace, _userID)
											);
							}
							else
							{
								_logger.Send(formattedMessage
											, null
											, new GraylogPayload((int)logLevel, stackTrace, _userID)
											);
							}
						}

					}
				}
			}
			catch (SocketException) { }
			catch (Exception e) { }
		}
		#endregion Private Logging methods
		#endregion Private
	}
}
