/*
 * Writes log entries to Log.txt inside a given folder, which the constructor opens through one
 * FileStream and one StreamWriter that stay in use until CloseFile or Dispose. The public logging
 * methods test their own flag against the level set by SetLogLevel, then go through LogFormat,
 * which adds the user ID, and the private WriteLine, which writes one block per entry and flushes
 * it.
 */
using System;
using System.IO;
using SYBEVAN.Logging;

namespace SYBEVAN.Logging
{
public sealed class FileLogger : IDisposable, ICoreLogger, ISBMLog
{
	public string LogFilePath
	{
		get
		{
			return _logFilePath; 
		} 
	}

	public static readonly string LogFileName = "Log.txt";
	private string _logFilePath = String.Empty;

	private FileStream _fileStream;
	private StreamWriter _streamWriter;
	private LogLevel _logLevel;
      private int _userID;
      private static string UserFormat = "{0} {1}";

	public FileLogger(string logFolder)
	{
		OpenFile(logFolder);
	}

	public void Dispose()
	{
		CloseFile();
		// Nulling the writer makes later WriteLine calls write nothing, since both WriteLine
		// overloads check it for null first.
		_streamWriter = null;
		_fileStream = null;
	}

	public void SetLogLevel(LogLevel level)
	{
		_logLevel = level;
	}

    public void SetUserID(int userID)
    {
        _userID = userID;
    }

	private void WriteLine(LogLevel logType, object context, string format, params object[] args)
	{
		if (_streamWriter != null)
		{
			_streamWriter.WriteLine(String.Empty);
			_streamWriter.WriteLine(DateTime.Now);
			_streamWriter.WriteLine(logType);
			// Without args the message is written as is, so braces in it need no escaping.
			_streamWriter.WriteLine((args != null && args.Length > 0) ? string.Format(format, args) : format);
			_streamWriter.WriteLine(Environment.StackTrace);
			_streamWriter.Flush();
		}
	}

	/// <summary>
	/// Exception entries carry no level line and no user ID, only the message, the exception's
	/// stack trace and the current stack trace.
	/// </summary>
	private void WriteLine(Exception exception, object context)
	{
		if (_streamWriter != null)
		{
			_streamWriter.WriteLine(String.Empty);
			_streamWriter.WriteLine(DateTime.Now);
			_streamWriter.WriteLine(exception.Message);
			_streamWriter.WriteLine(exception.StackTrace);
			_streamWriter.WriteLine(Environment.StackTrace);
			_streamWriter.Flush();
		}
	}

	/// <summary>
	/// LogFormat does no level check itself; the flag test is done by the public methods that call
	/// it.
	/// </summary>
	public void LogFormat(LogLevel logType, object context, string format, params object[] args)
	{
        // Example: with user ID 42 and format "Hit {0}", this builds "42 Hit {0}", and the {0} is
        // filled from args later in WriteLine.
        format = string.Format(UserFormat, _userID, format);
		WriteLine(logType, context, format, args);
	}

	public void LogException(Exception exception, object context)
	{
		if ((_logLevel & LogLevel.Exception) == LogLevel.Exception)
		{
			WriteLine(exception, context);
		}
	}

	public void Log(string format, params object[] args)
	{
		if ((_logLevel & LogLevel.Log) == LogLevel.Log)
		{
			LogFormat(LogLevel.Log, null, format, args);
		}
	}

	public void LogError(string format, params object[] args)
	{
		if ((_logLevel & LogLevel.Error) == LogLevel.Error)
		{
			LogFormat(LogLevel.Error, null, format, args);
		}
	}

	public void LogWarning(string format, params object[] args)
	{
		if ((_logLevel & LogLevel.Warning) == LogLevel.Warning)
		{
			LogFormat(LogLevel.Warning, null, format, args);
		}
	}

	public void LogException(Exception exception)
	{
		if ((_logLevel & LogLevel.Exception) == LogLevel.Exception)
		{
			LogFormat(LogLevel.Exception, null, exception.ToString());
		}
	}

	public void LogException(string format, params object[] args)
	{
		if ((_logLevel & LogLevel.Exception) == LogLevel.Exception)
		{
			LogFormat(LogLevel.Exception, null, format, args);
		}
	}

	public void CloseFile()
	{
		if (_streamWriter != null)
		{
			_streamWriter.Flush();
			_streamWriter.Close();
			_streamWriter.Dispose();
		}

		if(_fileStream != null)
			_fileStream.Close();
	}

	public void OpenFile(string logFolder)
	{
		if (!Directory.Exists(logFolder))
		{
			Directory.CreateDirectory(logFolder);
		}

		// Initialize log file
		_logFilePath = Path.Combine(logFolder, LogFileName);
		if (File.Exists(_logFilePath))
		{
			// FileMode.Append works only with FileAccess.Write, so an existing file is opened
			// write-only and new entries go after its old content.
			_fileStream = new FileStream(_logFilePath, FileMode.Append, FileAccess.Write, FileShare.Write);
		}
		else
		{
			_fileStream = new FileStream(_logFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
		}

		_streamWriter = new StreamWriter(_fileStream);
	}
}
}
