// Stand-in for the Arebis GrayLog client library (Arebis.Logging.GrayLog), which NuGet does not serve:
// only the members that SYBEVAN's GrayLogLogger and GrayLogRoomLogger call.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace Arebis.Logging.GrayLog
{
	/// <summary>
	/// Sends each log entry as one GELF 1.1 JSON message in one UDP datagram to a Graylog input.
	/// </summary>
	public sealed class GrayLogUdpClient : IDisposable
	{
		#region Constants
		private const string GelfVersion = "1.1";
		private const string AdditionalFieldPrefix = "_";
		#endregion

		#region Private
		private readonly string _facility;
		private readonly UdpClient _udpClient;
		#endregion

		#region Constructors
		public GrayLogUdpClient(string facility, string host, int port)
		{
			_facility = facility;
			_udpClient = new UdpClient(host, port);
		}
		#endregion

		#region Public Methods
		public void Send(string shortMessage, string fullMessage, object data)
		{
			var message = new Dictionary<string, string>
			{
				["version"] = GelfVersion,
				["host"] = Environment.MachineName,
				["short_message"] = shortMessage,
				["facility"] = _facility
			};

			if (fullMessage != null)
			{
				message["full_message"] = fullMessage;
			}

			if (data is GraylogPayload payload)
			{
				payload.MergePayload(message, AdditionalFieldPrefix);
			}

			var bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(message));
			_udpClient.Send(bytes, bytes.Length);
		}

		public void Dispose()
		{
			_udpClient.Dispose();
		}
		#endregion
	}
}
