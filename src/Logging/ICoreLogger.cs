namespace SYBEVAN.Logging
{
	/// <summary>
	/// The logger interface that the file and Graylog loggers implement: the same members as ISBMLog.
	/// </summary>
	public interface ICoreLogger : ISBMLog
	{
	}
}
