/*
 * Immutable result of a storage call: a status code, a message and the path involved. The shorter
 * constructors pass empty strings for the message or path they leave out. A
 * default(StorageResponse) has Code Success, because Success is the enum's zero member, and null
 * strings.
 */
using System;

namespace Source.Core.StorageServices
{
	public struct StorageResponse
	{
		#region Properties
		public StatusCode Code
		{
			get
			{
				return _code;
			}
		}

		public string Message
		{
			get
			{
				return _message;
			}
		}

		public string Path
		{
			get
			{
				return _path;
			}
		}

		private StatusCode _code;
		private string _message;
		private string _path;
		#endregion

		#region Constructors
		public StorageResponse(StatusCode code) : this(code, string.Empty, string.Empty)
		{

		}

		public StorageResponse(StatusCode code, string message) : this(code, message, string.Empty)
		{

		}

		public StorageResponse(StatusCode code, string message, string path)
		{
			_code = code;
			_message = message;
			_path = path;
		}
		#endregion

		#region To String Override
		public override string ToString()
		{
			return string.Format("Code: {0} Message: {1} Path: {2}", Code, Message,  Path);
		}
		#endregion
	}
}
