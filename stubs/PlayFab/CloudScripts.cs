// Stand-in for the game's cloud scripts on the PlayFab title server, run in-process by name. Each
// answers an object with ErrorCode (the game's BackendErrorCode numbers: 9999 is OK) and, on a
// refusal, Message.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PlayFab
{
	public static partial class TitleServer
	{
		const int OK = 9999, InsufficientFunds = 10000, LikedAlready = 10003, InBlackList = 10005,
			AlreadyFollower = 10006, FriendsAlready = 10007, RequestParamNotFound = 10008, InBlackListAlready = 10009;

		class ScriptError : Exception
		{
			public int Code;
			public ScriptError(int code, string message) : base(message) { Code = code; }
		}

		static readonly Dictionary<string, Func<TitlePlayer, JObject, object>> scripts = new Dictionary<string, Func<TitlePlayer, JObject, object>>
		{
			["GetProfile_654af4as"] = (me, a) => new { Profile = Profile(string.IsNullOrEmpty(a.Value<string>("UserId")) ? me : User(a, "UserId")) },
			["SetLike_2456987skeqg"] = (me, a) =>
			{
				var other = Other(me, a, "UserId");
				if (!other.LikedBy.Add(me.Id)) throw new ScriptError(LikedAlready, "You liked this player already");
				return new { Likes = other.LikedBy.Count };
			},
			["AskFriendship_1hqadg"] = (me, a) =>
			{
				var other = Other(me, a, "UserId");
				if (other.Friends.Contains(me.Id)) throw new ScriptError(FriendsAlready, "You are friends already");
				if (!other.Requests.Add(me.Id)) throw new ScriptError(AlreadyFollower, "Friendship request sent already");
				return null;
			},
			["AddToBlackList_k564se"] = (me, a) =>
			{
				var other = User(a, "UserId");
				if (!me.BlackList.Add(other.Id)) throw new ScriptError(InBlackListAlready, "The player is in your blacklist already");
				Unfriend(me, other);
				return null;
			},
			["RemoveFriend_sl92vm"] = (me, a) =>
			{
				var other = User(a, "UserId");
				if (!me.Friends.Contains(other.Id)) throw new ScriptError(RequestParamNotFound, "Not a friend: " + other.Id);
				Unfriend(me, other);
				return null;
			},
			["MakeGift_sse35d2asd"] = (me, a) =>
			{
				var receiver = User(a, "ReceiverId");
				var gift = a.Value<string>("GiftId");
				if (gift == null || !T.GiftPrices.TryGetValue(gift, out int price)) throw new ScriptError(RequestParamNotFound, "No gift " + gift);
				if (me.Gold < price) throw new ScriptError(InsufficientFunds, "Not enough gold: " + price + " needed");
				me.Gold -= price;
				receiver.Gifts.Add(gift);
				return new { GiftId = gift, ReceiverId = receiver.Id, Gold = me.Gold };
			},
			["SendMessage_ks478a"] = (me, a) =>
			{
				var other = Other(me, a, "ReceiverId");
				var text = a.Value<string>("Message");
				if (string.IsNullOrWhiteSpace(text)) throw new ScriptError(RequestParamNotFound, "The message is empty");
				T.Messages.Add(new TitleMessage { From = me.Id, To = other.Id, Text = text });
				return null;
			},
			["GetMessages_akgew"] = (me, a) => new
			{
				Messages = T.Messages.Where(m => m.From == me.Id || m.To == me.Id).Select(m => new
				{
					OtherParty = Short(Find(m.From == me.Id ? m.To : m.From)),
					Direction = m.From == me.Id ? 2 : 1,
					m.Text,
				}),
			},
			// The scripts' CloudScripts list has no friends-list function; this one is the server's own.
			["GetFriends"] = (me, a) => new { FriendsList = me.Friends.Select(Find).OrderBy(p => p.DisplayName).Select(Short) },
		};

		public static JObject RunCloudScript(string caller, string function, JObject args)
		{
			if (function == null || !scripts.ContainsKey(function)) throw new TitleException(PlayFabErrorCode.CloudScriptNotFound, "No cloud script " + function);
			var me = Player(caller);
			try
			{
				var result = scripts[function](me, args);
				var answer = result == null ? new JObject() : JObject.FromObject(result);
				answer["ErrorCode"] = OK;
				return answer;
			}
			catch (ScriptError e)
			{
				return new JObject { ["ErrorCode"] = e.Code, ["Message"] = e.Message };
			}
		}

		static TitlePlayer User(JObject args, string key)
		{
			return Find(args.Value<string>(key)) ?? throw new ScriptError(RequestParamNotFound, "No user " + args.Value<string>(key));
		}

		/// <summary>Another player, who has not put the caller in the blacklist.</summary>
		static TitlePlayer Other(TitlePlayer me, JObject args, string key)
		{
			var other = User(args, key);
			if (other == me) throw new ScriptError(RequestParamNotFound, "That is you");
			if (other.BlackList.Contains(me.Id)) throw new ScriptError(InBlackList, "The player has put you in the blacklist");
			return other;
		}

		static void Unfriend(TitlePlayer a, TitlePlayer b)
		{
			a.Friends.Remove(b.Id);
			b.Friends.Remove(a.Id);
		}

		static object Short(TitlePlayer p)
		{
			return new { UserId = p.Id, DisplayName = p.DisplayName ?? p.Id };
		}

		static object Profile(TitlePlayer p)
		{
			return new
			{
				UserId = p.Id, p.Username, DisplayName = p.DisplayName ?? p.Id, VipStatus = p.Vip, p.AvatarId, p.Gold,
				Likes = p.LikedBy.Count, Friends = p.Friends.Count, p.Gifts, p.Stats,
			};
		}
	}
}
