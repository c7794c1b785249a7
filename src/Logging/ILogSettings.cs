/*
 * Exposes a read-only log level whose flags combine; All is 15, which is 1+2+4+8.
 */
namespace SYBEVAN.Logging
{
	public interface ILogSettings
	{
		#region Properties
		LogLevel LogLevel { get; }
		#endregion
	}

	[System.Flags]
	public enum LogLevel
	{
		Log			= 1,
		Warning 	= 2,
		Exception 	= 4,
		Error 		= 8,
		All			= 15
	}
}
