// Stands in for the phone's Android side of the game: receives what the code sends with
// AndroidJavaObject.Call("sendToEclipse", msg) and answers every message on the next frame through
// UnitySendMessage("AndroidManager", "FromAndroidMsg", reply), as the phone would. At start it says
// who it is (whoareyou). Billing is never paid: only a test's own PayNext() pays the next request;
// the 360 friend ranking holds the player alone unless a test's own SetFriends gives friends.
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Hosting;

namespace UnityPlayer
{
	public sealed class AndroidSide
	{
		// The store channel and the operator the phone reports. "Local" is no channel the code
		// switches on (exit asks to quit, no store ranking or ad); the operator allows the paid revives.
		public const string Channel = "Local";
		public const string Telecom = "Dianxin";

		static readonly string[] Billing = { "buyruby", "buychar", "buyride", "charfulllevelup", "ridefulllevelup", "buyrivive", "jinhua", "buydalibao", "shouchonglibao" };

		readonly Queue<string> replies = new Queue<string>();
		readonly List<string> log = new List<string>();
		bool payNext;
		string friends = "[]";

		public AndroidSide()
		{
			replies.Enqueue("whoareyou:::" + Channel + ":::" + Telecom + ":::" + SystemInfo.deviceUniqueIdentifier);
		}

		// For tests only: the next billing request is answered paid ("9:::<request>").
		public void PayNext() { payNext = true; }

		// For tests only: the 360 friends later friendlist answers list (a JSON array of rows with
		// qid, nick, score, phone, avatar and optionally src; ranked anew with the player); none
		// otherwise.
		public void SetFriends(string json) { friends = json; }

		internal void Call(string method, object[] args)
		{
			if (method != "sendToEclipse" || args.Length == 0) return;
			string msg = args[0] as string ?? "";
			log.Add("android got: " + msg);
			replies.Enqueue(Answer(msg));
		}

		string Answer(string msg)
		{
			string kind = msg.Split(new[] { ":::" }, System.StringSplitOptions.None)[0];
			if (kind == "login360") return "login360:::2";
			if (kind == "friendlist") return "friendlist:::0:::" + FriendRanking(msg);
			if (System.Array.IndexOf(Billing, kind) >= 0)
			{
				bool paid = payNext;
				payNext = false;
				// AndroidManager grants goods only on "9"; any other answer just lets the next send go.
				return (paid ? "9:::" : "0:::") + msg;
			}
			return msg;
		}

		// The 360 friend ranking of "friendlist:::<score>": the friends and the player's own row with
		// the score sent, best score first, ranked 1, 2, ...; self is the player's rank.
		string FriendRanking(string msg)
		{
			string[] parts = msg.Split(new[] { ":::" }, System.StringSplitOptions.None);
			JsonData me = new JsonData();
			me["qid"] = SystemInfo.deviceUniqueIdentifier;
			me["nick"] = "我";
			me["score"] = parts.Length > 1 ? parts[1] : "0";
			me["phone"] = "";
			me["avatar"] = "";
			JsonData given = JsonMapper.ToObject(friends);
			List<JsonData> rows = new List<JsonData> { me };
			for (int i = 0; i < given.Count; i++) rows.Add(given[i]);
			rows.Sort((a, b) => long.Parse(b["score"].ToString()).CompareTo(long.Parse(a["score"].ToString())));
			JsonData all = new JsonData();
			all.SetJsonType(JsonType.Array);
			for (int i = 0; i < rows.Count; i++)
			{
				rows[i]["rank"] = i + 1;
				all.Add(rows[i]);
			}
			JsonData self = new JsonData();
			self["rank"] = rows.IndexOf(me) + 1;
			JsonData data = new JsonData();
			data["all"] = all;
			data["self"] = self;
			JsonData reply = new JsonData();
			reply["data"] = data;
			return reply.ToJson();
		}

		// Delivers the answers queued so far (called before each frame).
		internal void Deliver()
		{
			while (replies.Count > 0)
			{
				string reply = replies.Dequeue();
				GameObject target = null;
				foreach (GameObject root in Engine.Roots)
					if (root.name == "AndroidManager" && root.activeInHierarchy) target = root;
				if (target == null)
				{
					log.Add("android answer dropped (no AndroidManager): " + reply);
					continue;
				}
				log.Add("android answered: " + reply);
				target.SendMessage("FromAndroidMsg", reply);
			}
		}

		// The exchanges since the last call.
		internal List<string> TakeLog()
		{
			List<string> lines = new List<string>(log);
			log.Clear();
			return lines;
		}
	}
}
