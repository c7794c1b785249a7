// Stand-in for the Arebis GrayLog client library (Arebis.Logging.GrayLog), which NuGet does not serve:
// only the members that SYBEVAN's GrayLogLogger and GrayLogRoomLogger call.
using System.Collections.Generic;

namespace Arebis.Logging.GrayLog
{
	/// <summary>
	/// Additional fields of one GELF message: the log level, the call stack and the user id.
	/// </summary>
	public class GraylogPayload
	{
		#region Constructors
		public GraylogPayload(int level, string callstack, int userID)
		{
			this.level = level;
			this.callstack = callstack;
			this.userID = userID;
		}
		#endregion

		#region Fields
		protected readonly int level;
		protected readonly string callstack;
		protected readonly int userID;
		#endregion

		#region Public Methods
		/// <summary>
		/// Writes the payload's fields into target, each name behind prefix.
		/// </summary>
		public virtual void MergePayload(IDictionary<string, string> target, string prefix = "")
		{
			target[prefix + "level"] = this.level.ToString();
			target[prefix + "callstack"] = this.callstack;
			target[prefix + "userID"] = this.userID.ToString();
		}
		#endregion
	}
}
