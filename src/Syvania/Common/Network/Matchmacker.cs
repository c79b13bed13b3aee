using System;
using PlayFab.Json;
using Syvania.GameRules;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Syvania.Common.Network
{
    /// <summary>
    /// Joins a Photon room made for the same options (game type, points, number of players), or
    /// creates one. When the room is full its master client loads the match scene for everyone.
    /// </summary>
    public class Matchmacker : Photon.PunBehaviour
    {
        /// <summary>
        /// The room property holding the match options as JSON; MultiplayerMatch reads them back.
        /// </summary>
        public const string OptionsKey = "m";

        /// <summary>
        /// Null when not matching, so a join that ends after StopMatching leaves at once.
        /// </summary>
        private MatchOptions options;

        private Action stopped;

        public void FindMatch(MatchOptions options)
        {
            Debug.Log("Matchmacker.FindMatch " + JsonWrapper.SerializeObject(options));
            this.options = options;
            PhotonNetwork.automaticallySyncScene = true;
            PhotonNetwork.JoinRandomRoom(this.Properties(), options.NumberOfPlayers);
        }

        public void StopMatching(Action callback)
        {
            Debug.Log("Matchmacker.StopMatching");
            this.options = null;
            this.stopped = callback;
            if (PhotonNetwork.inRoom)
            {
                PhotonNetwork.LeaveRoom();
            }
        }

        private Hashtable Properties()
        {
            return new Hashtable { { OptionsKey, JsonWrapper.SerializeObject(this.options) } };
        }

        public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
        {
            if (this.options == null)
            {
                this.OnLeftRoom();
                return;
            }

            Debug.Log("Matchmacker: no room found, creating one");
            var roomOptions = new RoomOptions { MaxPlayers = this.options.NumberOfPlayers, CustomRoomProperties = this.Properties(), CustomRoomPropertiesForLobby = new[] { OptionsKey } };
            PhotonNetwork.CreateRoom(null, roomOptions, TypedLobby.Default);
        }

        public override void OnJoinedRoom()
        {
            if (this.options == null)
            {
                PhotonNetwork.LeaveRoom();
                return;
            }

            Debug.Log("Matchmacker: joined room " + PhotonNetwork.room.Name);
            this.StartIfFull();
        }

        public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
        {
            this.StartIfFull();
        }

        private void StartIfFull()
        {
            if (this.options != null && PhotonNetwork.isMasterClient && PhotonNetwork.playerList.Length >= this.options.NumberOfPlayers)
            {
                Debug.Log("Matchmacker: room full, loading " + Scenes.MultiplayerMatch);
                PhotonNetwork.room.IsOpen = false;
                PhotonNetwork.LoadLevel(Scenes.MultiplayerMatch);
            }
        }

        public override void OnLeftRoom()
        {
            var callback = this.stopped;
            this.stopped = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
}
