// Stand-in for the VelviRix.Client library: the peer that talks to the Green server (here the
// stand-in in stubs/Server, over loopback TCP) and its message types OperationResponse, EventData
// and StatusCode. The peer's callbacks run on the engine's main loop.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using StandIn;

namespace VelviRix.Client
{
	public enum StatusCode { ExceptionOnConnect = 1023, Connect = 1024, Disconnect = 1025 }

	public class OperationResponse
	{
		public byte OperationCode;
		public short ReturnCode;
		public string DebugMessage;
		public Dictionary<byte, object> Parameters;
	}

	public class EventData
	{
		public byte Code;
		public Dictionary<byte, object> Parameters;
	}

	public class GreenPeer
	{
		readonly Action<StatusCode> onStatus;
		readonly Action<OperationResponse> onResponse;
		readonly Action<EventData> onEvent;
		LineConnection conn;

		public GreenPeer(Action<StatusCode> onStatus, Action<OperationResponse> onResponse, Action<EventData> onEvent)
		{
			this.onStatus = onStatus;
			this.onResponse = onResponse;
			this.onEvent = onEvent;
		}

		/// <summary>address is "host:port".</summary>
		public void Connect(string address)
		{
			conn = new LineConnection(address, () => onStatus(StatusCode.Connect), OnMessage,
				opened => onStatus(opened ? StatusCode.Disconnect : StatusCode.ExceptionOnConnect));
		}

		public void OpCustom(byte operationCode, Dictionary<byte, object> parameters) => conn?.Send(new { op = operationCode, p = parameters });

		/// <summary>No callback follows a Disconnect.</summary>
		public void Disconnect()
		{
			conn?.Close();
			conn = null;
		}

		void OnMessage(JObject m)
		{
			var p = m["p"]?.ToObject<Dictionary<byte, object>>() ?? new Dictionary<byte, object>();
			if (m["ev"] != null) onEvent(new EventData { Code = (byte)m["ev"], Parameters = p });
			else onResponse(new OperationResponse { OperationCode = (byte)m["op"], ReturnCode = (short)m["rc"], DebugMessage = (string)m["msg"], Parameters = p });
		}
	}
}
