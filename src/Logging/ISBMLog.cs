/*
 * Defines a logger that has setters for the level and a user ID, and formatted log, warning and
 * error calls. Exceptions can be logged either as an object or as formatted text.
 */
using System;

namespace SYBEVAN.Logging
{
	public interface ISBMLog
	{
		#region Set Methods
		void SetLogLevel(LogLevel level);
		void SetUserID(int userID);
		#endregion

		#region Log Methods
		void Log(string format, params object[] args);
		#endregion

		#region Error Methods
		void LogError(string format, params object[] args);
		#endregion

		#region Warning Methods
		void LogWarning(string format, params object[] args);
		#endregion

		#region Exception Method
		void LogException(Exception exception);
		void LogException(string format, params object[] args);
		#endregion
	}
}
