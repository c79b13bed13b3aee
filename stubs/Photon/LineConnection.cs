// Stand-in plumbing shared by the Photon and Green client stand-ins: one TCP connection to a server
// stand-in on loopback carrying one JSON object a line. Connect and reads run on a background
// thread; every callback runs on the engine's main loop (Engine.Post), none after Close.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace StandIn
{
	internal class LineConnection
	{
		TcpClient tcp = new TcpClient();
		StreamWriter writer;
		volatile bool closed;

		/// <summary>address is "host:port"; onClose gets whether the connection had opened.</summary>
		public LineConnection(string address, Action onOpen, Action<JObject> onMessage, Action<bool> onClose)
		{
			new Thread(() =>
			{
				bool open = false;
				try
				{
					int colon = address.LastIndexOf(':');
					tcp.Connect(address.Substring(0, colon), int.Parse(address.Substring(colon + 1)));
					var reader = new StreamReader(tcp.GetStream());
					writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true };
					open = true;
					Post(onOpen);
					for (string line; (line = reader.ReadLine()) != null;)
					{
						var m = JObject.Parse(line);
						Post(() => onMessage(m));
					}
				}
				catch (Exception e) { if (!closed) Debug.Log("Connection to " + address + ": " + e.Message); }
				Post(() => { closed = true; onClose(open); });
			}) { IsBackground = true }.Start();
		}

		void Post(Action a) => Engine.Post(() => { if (!closed) a(); });

		public void Send(object message)
		{
			try { lock (this) writer?.WriteLine(JsonConvert.SerializeObject(message)); }
			catch (Exception e) { Debug.Log("Send failed: " + e.Message); }
		}

		public void Close()
		{
			closed = true;
			tcp.Close();
		}
	}
}
