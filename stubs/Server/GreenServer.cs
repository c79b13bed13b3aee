// Stand-in for the Green chat server, for the VelviRix client stand-in (stubs/VelviRix): answers
// the Auth operation (GreenOpCodes.Auth = 1, parameters 0: user id, 1: name), refusing an empty
// user id; any other operation is answered with an error.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace StandIn
{
	public static class GreenServer
	{
		public static int Start(int port) => LineServer.Start(port, OnMessage, p => { });

		static void OnMessage(Peer p, JsonNode m)
		{
			int op = (int)m["op"];
			string user = (string)m["p"]?["0"], error = op != 1 ? "Unknown operation" : string.IsNullOrEmpty(user) ? "No user id" : null;
			if (error == null)
			{
				p.User = user;
				p.Nick = (string)m["p"]["1"];
				Console.WriteLine("Green: " + p.Nick + " (" + user + ") signed in");
			}
			p.Send(new { op, rc = error == null ? 0 : 1, msg = error, p = new Dictionary<string, object>() });
		}
	}
}
