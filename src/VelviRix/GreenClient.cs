/*
 * Keeps one shared connection to a chat server. Connect drops any earlier peer and stores the user
 * id and name. It then opens a GreenPeer to the address in GREEN_SERVER, or to localhost:5056, and
 * hands it this object's status, response and event callbacks. When the peer reports Connect, the
 * stored values go out as an Auth operation, and an Ok answer raises ConnectedToGreen. A refused
 * answer, or any other status, closes the peer and raises DisconnectedFromGreen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelviRix.Client;
using VelviRix.RPC;

namespace VelviRix
{
    /// <summary>
    /// The Green chat server connection (setting GREEN_SERVER). Disconnect raises no event.
    /// </summary>
    public class GreenClient : IGreenPeerListener
    {
        public static readonly GreenClient Instance = new GreenClient();

        public event Action ConnectedToGreen;
        public event Action DisconnectedFromGreen;

        private GreenPeer peer;
        /// <summary>
        /// Key 0 holds the user id and key 1 the name; they are stored by Connect and sent once the
        /// peer reports Connect.
        /// </summary>
        private Dictionary<byte, object> auth;

        public void Connect(string userId, string name)
        {
            this.Disconnect();
            this.auth = new Dictionary<byte, object> { { 0, userId }, { 1, name } };
            this.peer = new GreenPeer(this.OnStatusChanged, this.OnOperationResponse, this.OnEvent);
            this.peer.Connect(Environment.GetEnvironmentVariable("GREEN_SERVER") ?? "localhost:5056");
        }

        public void Disconnect()
        {
            this.peer?.Disconnect();
            this.peer = null;
        }

        public void DebugReturn(DebugLevel level, string message)
        {
            Debug.Log("Green " + level + ": " + message);
        }

        public void OnOperationResponse(OperationResponse operationResponse)
        {
            if (operationResponse.ReturnCode == (short)GreenErrorCodes.Ok)
            {
                this.ConnectedToGreen?.Invoke();
                return;
            }

            this.DebugReturn(DebugLevel.ERROR, operationResponse.DebugMessage);
            // A refused Auth takes the same path as a lost connection, so listeners see only
            // DisconnectedFromGreen and the logged message.
            this.OnStatusChanged(StatusCode.Disconnect);
        }

        public void OnStatusChanged(StatusCode statusCode)
        {
            this.DebugReturn(DebugLevel.INFO, statusCode.ToString());
            if (statusCode == StatusCode.Connect)
            {
                this.peer.OpCustom((byte)GreenOpCodes.Auth, this.auth);
                return;
            }

            // The peer is dropped before listeners are told, so a handler can call Connect again
            // straight away.
            this.Disconnect();
            this.DisconnectedFromGreen?.Invoke();
        }

        public void OnEvent(EventData eventData)
        {
        }
    }
}
