using System;
using System.Linq;
using PlayFab.Json;
using Syvania.Common.Models;

namespace Scripts.Network.Events
{
    /// <summary>
    /// One event of the online match: its NetEventCode and its arguments, each one as JSON through
    /// JsonWrapper, joined in one JSON array string. That string is the Photon event's content.
    /// </summary>
    public class NetEvent
    {
        public NetEventCode Code { get; private set; }

        public string Content { get; private set; }

        private readonly string[] args;

        public NetEvent(NetEventCode code, params object[] args)
        {
            this.Code = code;
            this.args = args.Select(a => JsonWrapper.SerializeObject(a)).ToArray();
            this.Content = JsonWrapper.SerializeObject(this.args);
        }

        /// <summary>
        /// An event as PhotonNetwork.OnEventCall delivers it.
        /// </summary>
        public NetEvent(byte code, object content)
        {
            this.Code = (NetEventCode)code;
            this.Content = (string)content;
            this.args = JsonWrapper.DeserializeObject<string[]>(this.Content);
        }

        public T Arg<T>(int index)
        {
            return JsonWrapper.DeserializeObject<T>(this.args[index]);
        }

        public object Arg(Type type, int index)
        {
            return typeof(JsonWrapper).GetMethod("DeserializeObject").MakeGenericMethod(type).Invoke(null, new object[] { this.args[index] });
        }

        public void Raise(ReceiverGroup receivers)
        {
            PhotonNetwork.RaiseEvent((byte)this.Code, this.Content, true, new RaiseEventOptions { Receivers = receivers });
        }
    }

    public class MakeGiftEvent : NetEvent
    {
        public MakeGiftEvent(GameMakeGiftModel gift) : base(NetEventCode.MakeGiftEvent, gift) { }
    }

    public class ShowChatMessageEvent : NetEvent
    {
        public ShowChatMessageEvent(GameChatMessageModel message) : base(NetEventCode.ShowChatMessageEvent, message) { }
    }

    public class ShowEmoticonEvent : NetEvent
    {
        public ShowEmoticonEvent(EmojiModel emoji) : base(NetEventCode.ShowEmoticonEvent, emoji) { }
    }
}
