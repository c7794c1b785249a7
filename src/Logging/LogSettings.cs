/*
 * Holds the Graylog connection details, log level flags and stack-trace switch that the Graylog
 * loggers read in their constructors; it is serializable and does no validation.
 */
using System;

namespace SYBEVAN.Logging
{
	/// <summary>
	/// Provides GrayLog configuration settings.
	/// </summary>
	[Serializable()]
	public sealed class LogSettings : ILogSettings
	{
		/// <summary>
		/// Bit flags: a logger sends a message only when every bit of that message's level is set
		/// here.
		/// </summary>
		public LogLevel LogLevel
		{
			get
			{
				return _logLevel;
			}
			set
			{
				_logLevel = value;
			}
		}

		public string Host
		{
			get
			{
				return _host;
			}
			set
			{
				_host = value;
			}
		}

		public string Facility
		{
			get
			{
				return _facility;
			}
			set
			{
				_facility = value;
			}
		}

		public int Port
		{
			get
			{
				return _port;
			}
			set
			{
				_port = value;
			}
		}

		public bool PrintStackTrace
		{
			get
			{
				return _printStackTrace;
			}
			set
			{
				_printStackTrace = value;
			}
		}

		private LogLevel _logLevel;
		private string _host;
		private int _port;
		private string _facility;
		private bool _printStackTrace;
	}
}
