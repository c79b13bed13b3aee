// Stand-in plumbing of the Photon and Green server stand-ins: a TCP listener on loopback, one JSON
// object a line each way, a thread a client; all messages are handled under one lock.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace StandIn
{
	public class Peer
	{
		static int lastId;
		public readonly int Id = Interlocked.Increment(ref lastId);
		public string User, Nick;
		internal TcpClient Tcp;
		internal StreamWriter Writer;

		public void Send(object message)
		{
			try { lock (this) Writer.WriteLine(JsonSerializer.Serialize(message)); }
			catch (Exception) { }
		}

		public void Close() => Tcp.Close();
	}

	public static class LineServer
	{
		static readonly object gate = new object();

		/// <summary>Listens on loopback at port (0: a free one) and returns the bound port.</summary>
		public static int Start(int port, Action<Peer, JsonNode> onMessage, Action<Peer> onClose)
		{
			var listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			new Thread(() =>
			{
				while (true)
				{
					var tcp = listener.AcceptTcpClient();
					new Thread(() => Serve(tcp, onMessage, onClose)) { IsBackground = true }.Start();
				}
			}) { IsBackground = true }.Start();
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		static void Serve(TcpClient tcp, Action<Peer, JsonNode> onMessage, Action<Peer> onClose)
		{
			var peer = new Peer { Tcp = tcp, Writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true } };
			try
			{
				var reader = new StreamReader(tcp.GetStream());
				for (string line; (line = reader.ReadLine()) != null;)
					lock (gate) onMessage(peer, JsonNode.Parse(line));
			}
			catch (Exception e) { Console.WriteLine("Peer " + peer.Id + ": " + e.Message); }
			lock (gate) onClose(peer);
			tcp.Close();
		}

		/// <summary>The port of a "host:port" setting (environment variable name, default).</summary>
		public static int Port(string setting, string fallback)
		{
			var address = Environment.GetEnvironmentVariable(setting) ?? fallback;
			return int.Parse(address.Substring(address.LastIndexOf(':') + 1));
		}
	}
}
