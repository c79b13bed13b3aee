// Stand-in for the Photon Unity Networking (PUN classic) client types: players, rooms, options,
// authentication values, server settings, ExitGames' Hashtable and Photon.PunBehaviour's callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ExitGames.Client.Photon
{
	/// <summary>Like PUN's: a missing key reads as null.</summary>
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get { return TryGetValue(key, out var v) ? v : null; }
			set { base[key] = value; }
		}
	}
}

namespace Photon
{
	/// <summary>PhotonNetwork calls these on every active PunBehaviour.</summary>
	public class PunBehaviour : MonoBehaviour
	{
		public virtual void OnConnectedToMaster() { }
		public virtual void OnFailedToConnectToPhoton(DisconnectCause cause) { }
		public virtual void OnCustomAuthenticationFailed(string debugMessage) { }
		public virtual void OnDisconnectedFromPhoton() { }
		public virtual void OnJoinedRoom() { }
		public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
		public virtual void OnCreatedRoom() { }
		public virtual void OnLeftRoom() { }
		public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
		public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
	}
}

public enum DisconnectCause { ExceptionOnConnect }

public enum CustomAuthenticationType : byte { Custom = 0, None = byte.MaxValue }

public enum ReceiverGroup : byte { Others = 0, All = 1, MasterClient = 2 }

public class AuthenticationValues
{
	public CustomAuthenticationType AuthType = CustomAuthenticationType.None;
	public string AuthGetParameters = "";
	public string UserId;

	public void AddAuthParameter(string key, string value)
	{
		AuthGetParameters += (AuthGetParameters.Length > 0 ? "&" : "") + Uri.EscapeDataString(key) + "=" + Uri.EscapeDataString(value ?? "");
	}

	internal string Param(string key) => AuthGetParameters.Split('&').Select(p => p.Split('='))
		.Where(kv => kv.Length == 2 && Uri.UnescapeDataString(kv[0]) == key).Select(kv => Uri.UnescapeDataString(kv[1])).FirstOrDefault();
}

public class ServerSettings
{
	/// <summary>
	/// A fixed id, whereas PUN reads the AppID from the PhotonServerSettings asset.
	/// </summary>
	public string AppID = "buraco";
	/// <summary>"host:port" of the Photon server stand-in: setting PHOTON_SERVER, default localhost:5055.</summary>
	public string ServerAddress => Environment.GetEnvironmentVariable("PHOTON_SERVER") ?? "localhost:5055";
}

public class PhotonPlayer
{
	/// <summary>
	/// Setting NickName here changes only this object, and the name reaches the server with the
	/// auth, random, create and join requests; PUN sends a changed local name to the room at once.
	/// </summary>
	public string NickName { get; set; }
	public int ID { get; internal set; } = -1;
	public string UserId { get; internal set; }
	public bool IsMasterClient => PhotonNetwork.room != null && PhotonNetwork.room.MasterId == ID;
}

public class Room
{
	public string Name { get; internal set; }
	public byte MaxPlayers { get; internal set; }
	public ExitGames.Client.Photon.Hashtable CustomProperties { get; internal set; }
	public int PlayerCount => Players.Count;
	internal List<PhotonPlayer> Players = new List<PhotonPlayer>();
	internal int MasterId;
	bool open = true;

	/// <summary>A closed room takes no more players (the server is told).</summary>
	public bool IsOpen
	{
		get { return open; }
		set { open = value; PhotonNetwork.Send(new { op = "open", v = value }); }
	}
}

public class RoomOptions
{
	public byte MaxPlayers;
	public ExitGames.Client.Photon.Hashtable CustomRoomProperties;
	public string[] CustomRoomPropertiesForLobby;
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}

public class RaiseEventOptions
{
	public ReceiverGroup Receivers;
}
