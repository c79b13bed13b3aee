/*
 * Keeps one Photon connection for the whole app and signs in with PlayFab credentials.
 * ConnectWithPlayfab stores the caller's callback and fetches the player's profile from the
 * backend. Only after that answer does it connect, so the nickname is set before connecting.
 * Photon's callbacks then settle the attempt. Reaching the master server runs the stored callback
 * once. A failed connect, a failed custom authentication, or a disconnect while the callback is
 * still pending clears it and raises ConnectionFailed.
 */
using System;
using Photon;
using Scripts.Network.Events;
using Syvania.Common.Backend;
using Syvania.Common.Backend.BackendModels;
using UnityEngine;

namespace Scripts.Network
{
    /// <summary>
    /// The Photon connection, kept across scenes. The nickname is the PlayFab display name, or id.
    /// </summary>
    public class PhotonNet : PunBehaviour
    {
        private static PhotonNet instance;

        private Action onConnected;

        public event Action ConnectionFailed;

        public static PhotonNet Instance
        {
            get
            {
                if (instance == null)
                {
                    // Built on first use; DontDestroyOnLoad keeps it alive across scene loads, so
                    // later callers get the same object.
                    instance = new GameObject("PhotonNet").AddComponent<PhotonNet>();
                    DontDestroyOnLoad(instance.gameObject);
                }

                return instance;
            }
        }

        public void ConnectWithPlayfab(AuthenticationValues authValues, Action onConnected)
        {
            this.onConnected = onConnected;
            PhotonNetwork.AuthValues = authValues;
            // A failed profile lookup still connects, with the user id as nickname.
            BackendAPI.GetProfile(new GetProfileRequest { UserId = BackendAPI.UserId }, r => this.Connect(r.Profile.DisplayName), e => this.Connect(null));
        }

        private void Connect(string displayName)
        {
            PhotonNetwork.player.NickName = string.IsNullOrEmpty(displayName) ? BackendAPI.UserId : displayName;
            PhotonNetwork.ConnectUsingSettings("1.0");
        }

        /// <summary>
        /// To every client of the room, the sender included.
        /// </summary>
        public void RaiseCustomEvent(NetEvent e)
        {
            e.Raise(ReceiverGroup.All);
        }

        public override void OnConnectedToMaster()
        {
            // Cleared before invoking, so a callback that starts a new sign-in keeps its own
            // callback, and a later disconnect no longer counts as a failed sign-in.
            var callback = this.onConnected;
            this.onConnected = null;
            callback?.Invoke();
        }

        public override void OnFailedToConnectToPhoton(DisconnectCause cause)
        {
            this.OnCustomAuthenticationFailed(cause.ToString());
        }

        /// <summary>
        /// A connection lost before the sign-in was answered fails it too.
        /// </summary>
        public override void OnDisconnectedFromPhoton()
        {
            if (this.onConnected != null)
            {
                this.OnCustomAuthenticationFailed("disconnected");
            }
        }

        public override void OnCustomAuthenticationFailed(string debugMessage)
        {
            Debug.Log("PhotonNet: connection failed: " + debugMessage);
            this.onConnected = null;
            this.ConnectionFailed?.Invoke();
        }
    }
}
