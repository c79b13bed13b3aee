// Stand-in for PUN classic's PhotonNetwork: connects with AuthenticationValues to the Photon server
// stand-in (stubs/Server) over loopback TCP, keeps the local view of the room and delivers PUN's
// callbacks to every active Photon.PunBehaviour, and events to OnEventCall, on the main loop.
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Photon;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public static class PhotonNetwork
{
	public delegate void EventCallback(byte eventCode, object content, int senderId);

	public static EventCallback OnEventCall;
	public static readonly ServerSettings PhotonServerSettings = new ServerSettings();
	public static AuthenticationValues AuthValues;
	public static bool automaticallySyncScene;
	public static readonly PhotonPlayer player = new PhotonPlayer();
	public static Room room { get; private set; }
	public static bool connected { get; private set; }
	public static bool connectedAndReady => connected;
	public static bool inRoom => room != null;
	public static bool isMasterClient => player.IsMasterClient;
	public static PhotonPlayer[] playerList => room?.Players.ToArray() ?? new PhotonPlayer[0];
	public static PhotonPlayer[] otherPlayers => playerList.Where(p => p != player).ToArray();

	static LineConnection conn;

	/// <summary>
	/// gameVersion is ignored here, whereas PUN uses it to keep players of different game versions
	/// apart.
	/// </summary>
	public static bool ConnectUsingSettings(string gameVersion)
	{
		Close();
		var auth = AuthValues;
		Debug.Log("PhotonNetwork: connecting to " + PhotonServerSettings.ServerAddress);
		conn = new LineConnection(PhotonServerSettings.ServerAddress,
			() => Send(new { op = "auth", app = PhotonServerSettings.AppID, user = auth?.Param("username"), token = auth?.Param("token"), nick = player.NickName }),
			OnMessage,
			opened =>
			{
				Close();
				if (opened) Call(b => b.OnDisconnectedFromPhoton());
				else Call(b => b.OnFailedToConnectToPhoton(DisconnectCause.ExceptionOnConnect));
			});
		return true;
	}

	public static void Disconnect()
	{
		if (conn == null) return;
		Close();
		Engine.Post(() => Call(b => b.OnDisconnectedFromPhoton()));
	}

	static void Close()
	{
		conn?.Close();
		conn = null;
		connected = false;
		room = null;
	}

	internal static void Send(object message) => conn?.Send(message);

	public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
	{
		Send(new { op = "random", props = Encode(expectedCustomRoomProperties), max = expectedMaxPlayers, nick = player.NickName });
		return connected;
	}

	/// <summary>
	/// typedLobby and CustomRoomPropertiesForLobby are ignored, unlike PUN, which puts the room in
	/// that lobby and shows those properties in the lobby's room list.
	/// </summary>
	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		Send(new { op = "create", name = roomName, max = roomOptions?.MaxPlayers ?? 0, props = Encode(roomOptions?.CustomRoomProperties), nick = player.NickName });
		return connected;
	}

	public static bool LeaveRoom()
	{
		if (room == null) return false;
		Send(new { op = "leave" });
		room = null;
		Engine.Post(() => { Call(b => b.OnLeftRoom()); Call(b => b.OnConnectedToMaster()); });
		return true;
	}

	/// <summary>The master client loads the scene here and, with automaticallySyncScene, in every client of the room.</summary>
	public static void LoadLevel(string levelName)
	{
		if (automaticallySyncScene && isMasterClient) Send(new { op = "level", name = levelName });
		SceneManager.LoadScene(levelName);
	}

	/// <summary>content travels as JSON (Newtonsoft) and comes back as what JSON makes of it.</summary>
	public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
	{
		if (room == null) return false;
		Send(new { op = "ev", code = eventCode, data = JsonConvert.SerializeObject(eventContent), to = options?.Receivers ?? ReceiverGroup.Others });
		return true;
	}

	static void Call(Action<PunBehaviour> callback)
	{
		foreach (var b in UnityEngine.Object.FindObjectsOfType<PunBehaviour>()) callback(b);
	}

	// A property value goes as [TypeCode, value] so that it comes back with its type.
	static JObject Encode(Hashtable h) => new JObject((h ?? new Hashtable()).Select(kv =>
		new JProperty(kv.Key.ToString(), new JArray((int)Convert.GetTypeCode(kv.Value), kv.Value))));

	static PhotonPlayer Player(JToken p)
	{
		int id = (int)p["id"];
		return id == player.ID ? player : room?.Players.FirstOrDefault(o => o.ID == id) ?? new PhotonPlayer { ID = id, NickName = (string)p["nick"], UserId = (string)p["user"] };
	}

	static void OnMessage(JObject m)
	{
		switch ((string)m["op"])
		{
			case "auth":
				connected = true;
				player.ID = (int)m["id"];
				player.UserId = (string)m["user"];
				Call(b => b.OnConnectedToMaster());
				break;
			case "authfail":
				Close();
				Call(b => b.OnCustomAuthenticationFailed((string)m["msg"]));
				break;
			case "randomfail":
				Call(b => b.OnPhotonRandomJoinFailed(new object[] { (short)32760, "No match found" }));
				break;
			case "joined":
				room = new Room { Name = (string)m["name"], MaxPlayers = (byte)m["max"], MasterId = (int)m["master"], CustomProperties = new Hashtable() };
				foreach (var p in (JObject)m["props"])
					room.CustomProperties[p.Key] = Convert.ChangeType(((JValue)p.Value[1]).Value, (TypeCode)(int)p.Value[0]);
				room.Players = m["players"].Select(Player).ToList();
				if ((bool)m["created"]) Call(b => b.OnCreatedRoom());
				Call(b => b.OnJoinedRoom());
				if (automaticallySyncScene && (string)m["level"] is string level && SceneManager.GetActiveScene().name != level) SceneManager.LoadScene(level);
				break;
			case "enter":
				var entered = Player(m["player"]);
				room?.Players.Add(entered);
				Call(b => b.OnPhotonPlayerConnected(entered));
				break;
			case "gone":
				var gone = Player(m["player"]);
				if (room == null) break;
				room.Players.Remove(gone);
				room.MasterId = (int)m["master"];
				Call(b => b.OnPhotonPlayerDisconnected(gone));
				break;
			case "level":
				if (automaticallySyncScene && room != null) SceneManager.LoadScene((string)m["name"]);
				break;
			case "ev":
				if (room != null) OnEventCall?.Invoke((byte)m["code"], JsonConvert.DeserializeObject((string)m["data"]), (int)m["from"]);
				break;
		}
	}
}
