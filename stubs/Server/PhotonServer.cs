// Stand-in for the Photon Cloud's room and event server, for the PUN client stand-in
// (stubs/Photon): custom authentication that takes any token that is not empty, rooms matched by their
// properties and size, created, joined and left (master: the first player remaining), events
// relayed to their receivers, and the master's scene loads for the room.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
	public static class PhotonServer
	{
		class Room
		{
			public string Name, Level;
			public int Max;
			public bool Open = true;
			public JsonObject Props;
			public readonly List<Peer> Players = new List<Peer>();
		}

		static readonly List<Room> rooms = new List<Room>();
		static readonly Dictionary<Peer, Room> roomOf = new Dictionary<Peer, Room>();

		public static int Start(int port) => LineServer.Start(port, OnMessage, Leave);

		static object Info(Peer p) => new { id = p.Id, nick = p.Nick, user = p.User };

		static void OnMessage(Peer p, JsonNode m)
		{
			var op = (string)m["op"];
			if (op == "auth")
			{
				if (string.IsNullOrEmpty((string)m["token"]))
				{
					p.Send(new { op = "authfail", msg = "Custom authentication failed: no token" });
					p.Close();
					return;
				}
				p.User = (string)m["user"];
				p.Nick = (string)m["nick"];
				p.Send(new { op, id = p.Id, user = p.User });
				return;
			}
			if (p.User == null) { p.Close(); return; }
			if (m["nick"] != null) p.Nick = (string)m["nick"];
			roomOf.TryGetValue(p, out var room);
			switch (op)
			{
				case "random":
					int max = (int)m["max"];
					var want = m["props"].AsObject();
					var found = rooms.FirstOrDefault(r => r.Open && (r.Max == 0 || r.Players.Count < r.Max) && (max == 0 || r.Max == max)
						&& want.All(kv => r.Props[kv.Key]?.ToJsonString() == kv.Value?.ToJsonString()));
					if (found == null) p.Send(new { op = "randomfail" });
					else Join(p, found, false);
					break;
				case "create":
					// A name already used by another room is not refused here, so two rooms can
					// share one name; Photon fails such a create because the room name already
					// exists.
					var created = new Room { Name = (string)m["name"] ?? Guid.NewGuid().ToString("N"), Max = (int)m["max"], Props = m["props"].AsObject() };
					rooms.Add(created);
					Join(p, created, true);
					break;
				case "leave":
					Leave(p);
					break;
				case "open":
					if (room != null) room.Open = (bool)m["v"];
					break;
				case "level":
					if (room == null || room.Players[0] != p) break;
					room.Level = (string)m["name"];
					foreach (var o in room.Players.Where(o => o != p)) o.Send(new { op, name = room.Level });
					break;
				case "ev":
					if (room == null) break;
					int to = (int)m["to"];
					var ev = new { op, code = (int)m["code"], data = (string)m["data"], from = p.Id };
					foreach (var o in room.Players.Where(o => to == 1 || (to == 0 && o != p) || (to == 2 && o == room.Players[0]))) o.Send(ev);
					break;
			}
		}

		static void Join(Peer p, Room room, bool created)
		{
			Leave(p);
			foreach (var o in room.Players) o.Send(new { op = "enter", player = Info(p) });
			room.Players.Add(p);
			roomOf[p] = room;
			p.Send(new { op = "joined", created, name = room.Name, max = room.Max, master = room.Players[0].Id, props = room.Props, level = room.Level, players = room.Players.Select(Info) });
			Console.WriteLine("Photon: " + p.Nick + " joined room " + room.Name + " (" + room.Players.Count + "/" + room.Max + ")");
		}

		static void Leave(Peer p)
		{
			if (!roomOf.Remove(p, out var room)) return;
			room.Players.Remove(p);
			if (room.Players.Count == 0) rooms.Remove(room);
			foreach (var o in room.Players) o.Send(new { op = "gone", player = Info(p), master = room.Players[0].Id });
			Console.WriteLine("Photon: " + p.Nick + " left room " + room.Name);
		}
	}
}
