// Stands in for the web services the code calls directly with WWW at fixed addresses (the
// engine's host mapping sends them here): the world ranking (/score, /rank, /nick, /stats), the
// payment cap (/isoverpayment), the ads (/getadinfo and the ad images) and the ranking event's
// data (/getevent, read by NewEvent). Each answer comes from what was posted to it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Serialization;
using LitJson;

namespace GameServer
{
	public class WebServices
	{
		private static readonly string[] RecordFields = { "nick", "score", "dist", "chrid", "chrlv", "ridid", "ridlv", "pt1id", "pt2id", "ridev", "rune", "map" };
		private static readonly string[] NumberFields = { "score", "dist", "chrlv", "ridlv", "ridev", "map" };

		/// <summary>
		/// The ad /getadinfo offers; none (ads off) until the host or a test sets one.
		/// </summary>
		public class Ad
		{
			public string id;
			public string state = "1";
			public string aosdlurl = string.Empty;
			public string imgurl;
		}
		[JsonIgnore] public Ad ad;

		// the ranking event (settings, not kept with the records): its number, notice version and
		// date, its dates (this week, Monday to Sunday), its prizes by place
		private static readonly DateTime EventMonday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
		[JsonIgnore] public int eventNumber = 1;
		[JsonIgnore] public string eventVersion = "110";
		[JsonIgnore] public string eventVersionTime = EventMonday.ToString("yyyy.MM.dd");
		[JsonIgnore] public string eventDate = EventMonday.ToString("M月d日") + "-" + EventMonday.AddDays(6).ToString("M月d日");
		[JsonIgnore] public string eventTime = EventMonday.ToString("yyyy年M月d日") + "至" + EventMonday.AddDays(6).ToString("yyyy年M月d日");
		[JsonIgnore] public List<string> eventPrizes = new List<string>() { "一等奖", "第2-5名奖品" };

		/// <summary>
		/// The best record posted to /score by each device id, in order of first post.
		/// </summary>
		public Dictionary<string, Dictionary<string, string>> records = new Dictionary<string, Dictionary<string, string>>();
		public Dictionary<string, List<Dictionary<string, string>>> statsPosted = new Dictionary<string, List<Dictionary<string, string>>>();
		[JsonInclude] private List<string> _firstPosts = new List<string>();
		[JsonInclude] private Dictionary<string, int> _payments = new Dictionary<string, int>();

		public static bool IsImage(string path)
		{
			string lower = path.ToLowerInvariant();
			return lower.EndsWith(".png") || lower.EndsWith(".jpg") || lower.EndsWith(".jpeg");
		}

		/// <summary>
		/// A 1x1 PNG for any ad image asked for.
		/// </summary>
		public static byte[] Image()
		{
			return Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
		}

		/// <summary>
		/// The answer for a web-service path, or null for any other path (the game server's).
		/// </summary>
		public string Answer(string path, NameValueCollection fields)
		{
			string[] parts = path.Trim('/').Split('/');
			string id = parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty;
			switch (parts[0])
			{
				case "score": return Score(id, fields);
				case "rank": return Rank(id);
				case "nick": return Nick(id, fields);
				case "stats": return Stats(id, fields);
				case "isoverpayment": return OverPayment(fields);
				case "getadinfo": return AdInfo();
				case "getevent": return EventInfo(fields["duid"] ?? string.Empty);
			}
			return null;
		}

		private static string Result(string result)
		{
			JsonData reply = new JsonData();
			reply["result"] = result;
			return reply.ToJson();
		}

		private Dictionary<string, string> Record(string duid)
		{
			Dictionary<string, string> record;
			if (!records.TryGetValue(duid, out record))
			{
				record = RecordFields.ToDictionary(field => field, field => NumberFields.Contains(field) ? "0" : string.Empty);
				records[duid] = record;
				_firstPosts.Add(duid);
			}
			return record;
		}

		private static int Number(string text)
		{
			int value;
			int.TryParse(text, out value);
			return value;
		}

		/// <summary>
		/// Keeps the posted record when it beats the device's best; result "1" when it did.
		/// </summary>
		private string Score(string duid, NameValueCollection fields)
		{
			if (duid.Length == 0) return Result("0");
			bool known = records.ContainsKey(duid);
			Dictionary<string, string> record = Record(duid);
			int score = Number(fields["score"]);
			if (known && score <= Number(record["score"]))
			{
				return Result("0");
			}
			foreach (string field in RecordFields)
			{
				record[field] = fields[field] ?? record[field];
			}
			return Result("1");
		}

		private string Nick(string duid, NameValueCollection fields)
		{
			if (duid.Length == 0 || string.IsNullOrEmpty(fields["nick"])) return Result("0");
			Record(duid)["nick"] = fields["nick"];
			return Result("1");
		}

		private string Stats(string duid, NameValueCollection fields)
		{
			List<Dictionary<string, string>> list;
			if (!statsPosted.TryGetValue(duid, out list))
			{
				list = new List<Dictionary<string, string>>();
				statsPosted[duid] = list;
			}
			list.Add(fields.AllKeys.Where(key => key != null).ToDictionary(key => key, key => fields[key]));
			return Result("1");
		}

		/// <summary>
		/// Device ids by best score (first poster first on a tie).
		/// </summary>
		private List<string> Ranking()
		{
			return _firstPosts.Where(records.ContainsKey).OrderByDescending(duid => Number(records[duid]["score"])).ToList();
		}

		/// <summary>
		/// The device's place in the world ranking, 0 when it posted nothing.
		/// </summary>
		public int Place(string duid)
		{
			return Ranking().IndexOf(duid) + 1;
		}

		private JsonData Row(string duid, int rank)
		{
			JsonData row = new JsonData();
			row["duid"] = duid;
			row["rank"] = rank;
			Dictionary<string, string> record = duid != null && records.ContainsKey(duid) ? records[duid] : null;
			foreach (string field in RecordFields)
			{
				if (record == null)
				{
					row[field] = NumberFields.Contains(field) ? new JsonData(0) : new JsonData(string.Empty);
				}
				else if (NumberFields.Contains(field))
				{
					row[field] = Number(record[field]);
				}
				else
				{
					row[field] = record[field];
				}
			}
			return row;
		}

		/// <summary>
		/// {"data":[the five best rows, then the asking device's row]}; empty places are blank
		/// rows, and the device's row is all null when it posted nothing.
		/// </summary>
		private string Rank(string duid)
		{
			List<string> ranking = Ranking();
			JsonData data = new JsonData();
			data.SetJsonType(JsonType.Array);
			for (int i = 0; i < 5; i++)
			{
				data.Add(i < ranking.Count ? Row(ranking[i], i + 1) : Row(string.Empty, i + 1));
			}
			int place = ranking.IndexOf(duid);
			if (place >= 0)
			{
				data.Add(Row(duid, place + 1));
			}
			else
			{
				JsonData empty = new JsonData();
				empty["duid"] = null;
				empty["rank"] = null;
				foreach (string field in RecordFields)
				{
					empty[field] = null;
				}
				data.Add(empty);
			}
			JsonData reply = new JsonData();
			reply["data"] = data;
			return reply.ToJson();
		}

		/// <summary>
		/// Adds the posted pay to the device's month and day totals; v_result "1" past 300 in the
		/// month, "2" past 100 in the day, else "0".
		/// </summary>
		private string OverPayment(NameValueCollection fields)
		{
			string duid = fields["duid"] ?? string.Empty;
			int pay = Number(fields["pay"]);
			DateTime now = DateTime.Now;
			string monthKey = duid + ":" + now.ToString("yyyyMM");
			string dayKey = duid + ":" + now.ToString("yyyyMMdd");
			int month, day;
			_payments.TryGetValue(monthKey, out month);
			_payments.TryGetValue(dayKey, out day);
			month += pay;
			day += pay;
			_payments[monthKey] = month;
			_payments[dayKey] = day;

			JsonData data = new JsonData();
			data["v_result"] = month > 300 ? "1" : day > 100 ? "2" : "0";
			data["v_mamount"] = month.ToString();
			data["v_damount"] = day.ToString();
			JsonData reply = new JsonData();
			reply["result"] = "0";
			reply["year"] = now.ToString("yyyy");
			reply["month"] = now.ToString("MM");
			reply["day"] = now.ToString("dd");
			reply["data"] = data;
			return reply.ToJson();
		}

		private string AdInfo()
		{
			if (ad == null || string.IsNullOrEmpty(ad.imgurl))
			{
				return Result("0");
			}
			JsonData data = new JsonData();
			data["id"] = ad.id ?? string.Empty;
			data["state"] = ad.state;
			data["aosdlurl"] = ad.aosdlurl;
			data["imgurl"] = ad.imgurl;
			JsonData reply = new JsonData();
			reply["result"] = "1";
			reply["data"] = data;
			return reply.ToJson();
		}

		/// <summary>
		/// The reward code of a place: 1 the first prize, 2-5 the second, 6-10 gold (29), 11-20
		/// money (99), 21-50 items (100), else none (0).
		/// </summary>
		public static int RewardOf(int place)
		{
			if (place <= 0) return 0;
			if (place <= 5) return place;
			if (place <= 10) return 29;
			if (place <= 20) return 99;
			if (place <= 50) return 100;
			return 0;
		}

		/// <summary>
		/// The event's settings with the asking device's place, reward and draw number (its order of
		/// first post to /score), and the five best as the winners list.
		/// </summary>
		private string EventInfo(string duid)
		{
			List<string> ranking = Ranking();
			int place = ranking.IndexOf(duid) + 1;

			JsonData prizes = new JsonData();
			prizes.SetJsonType(JsonType.Array);
			foreach (string prize in eventPrizes)
			{
				prizes.Add(prize);
			}
			JsonData winners = null;
			if (ranking.Count > 0)
			{
				winners = new JsonData();
				winners.SetJsonType(JsonType.Array);
				for (int i = 0; i < ranking.Count && i < 5; i++)
				{
					JsonData row = new JsonData();
					row["rank"] = i + 1;
					row["nick"] = records[ranking[i]]["nick"];
					row["score"] = Number(records[ranking[i]]["score"]);
					winners.Add(row);
				}
			}

			JsonData data = new JsonData();
			data["ano"] = eventNumber;
			data["ver"] = eventVersion;
			data["vertime"] = eventVersionTime;
			data["acdate"] = eventDate;
			data["eventtime"] = eventTime;
			data["oid"] = place > 0 ? (_firstPosts.IndexOf(duid) + 1).ToString("D6") : string.Empty;
			data["isreward"] = RewardOf(place);
			data["rank"] = place;
			data["toplist"] = prizes;
			data["pnllist"] = winners;
			JsonData reply = new JsonData();
			reply["result"] = "1";
			reply["data"] = data;
			return reply.ToJson();
		}
	}
}
