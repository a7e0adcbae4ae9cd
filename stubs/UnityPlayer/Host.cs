// Stands in for the Unity player on the phone: sets up the engine stand-in (scenes from SceneTable,
// PlayerPrefs file, Resources folder, the game server stand-in on loopback with its state file beside
// the PlayerPrefs file, the host mapping of the code's fixed addresses, the Android side), loads
// scene_loading and runs frames while it takes typed commands: click/press/release <path>,
// type <path> <text>, key <KeyCode>, wait <seconds>, show, quit. A path is object names from a root
// joined with '/' (the second child of one name is name#2, and so on), or a unique name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using GameServer;
using UnityEngine;
using UnityEngine.Hosting;

namespace UnityPlayer
{
	public static class Host
	{
		static LocalGameServer server;
		static readonly StringBuilder output = new StringBuilder();

		public static AndroidSide Android { get; private set; }
		public static bool Finished { get; private set; }

		// Starts the server stand-in and the game on scene_loading; returns what happened on the way.
		public static string Start(string prefsPath)
		{
			server = new LocalGameServer(0, StatePath(prefsPath));
			server.Start();
			EpiServer.serverUrl = server.Url;
			foreach (string host in new[] { "203.0.113.10", "203.0.113.20", "patch.example" })
				Engine.HostMap[host] = "127.0.0.1:" + server.Port;

			Engine.PrefsPath = prefsPath;
			string dir = Path.GetDirectoryName(typeof(Host).Assembly.Location);
			Engine.ResourcesPath = Path.Combine(dir, "Resources");
			foreach (KeyValuePair<string, SceneTable.Scene> s in SceneTable.Scenes)
			{
				SceneTable.Scene scene = s.Value;
				Engine.Scenes[s.Key] = () => SceneBuilder.Build(scene);
				Engine.SceneOrder.Add(s.Key);
			}
			Android = new AndroidSide();
			Engine.Android = Android.Call;

			Engine.LoadScene("scene_loading");
			Frames(1);
			return Flush();
		}

		// The file beside the PlayerPrefs file that keeps the game server's state and the web
		// services' records between runs: my.json keeps them in my.server.json.
		public static string StatePath(string prefsPath) { return Path.ChangeExtension(prefsPath, ".server.json"); }

		// The ad service offers an advert from now on (the program's --ad option); none by default.
		public static void OfferAd()
		{
			server.Web.ad = new WebServices.Ad { id = "1", imgurl = "ad1.png", aosdlurl = "http://patch.example/app.apk" };
		}

		// The game server runs its events (the program's --events option) or offers its promoted
		// product (--sale) from now on; neither by default.
		public static void RunEvents() { server.Player.runsEvents = true; }

		public static void OfferSale() { server.Player.offersSale = true; }

		public static void Stop()
		{
			Finished = true;
			if (server != null) server.Stop();
			server = null;
			PlayerPrefs.Save();
		}

		// For tests only: a friend's message waits in the game server's inbox (code "<friend id>:<n>").
		public static void GiveMessage(string code, string type, string text)
		{
			server.Player.messages[code] = new P_Message { type = type, text = text };
		}

		// Runs one typed command; returns what it printed.
		public static string Run(string line)
		{
			line = line.Trim();
			int sp = line.IndexOf(' ');
			string verb = sp < 0 ? line : line.Substring(0, sp);
			string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			if (Finished && verb != "") return "the game has ended\n";
			switch (verb)
			{
				case "":
					break;
				case "click":
				case "press":
				case "release":
				{
					GameObject go = Find(rest);
					if (go == null) break;
					bool taken = verb == "click" ? Tap(go) : UICamera.Press(go, verb == "press");
					if (!taken) Print("not clickable: " + rest);
					Frames(1);
					break;
				}
				case "type":
				{
					int p = rest.IndexOf(' ');
					GameObject go = Find(p < 0 ? rest : rest.Substring(0, p));
					if (go == null) break;
					UIInput input = go.GetComponent<UIInput>();
					if (input == null || !go.activeInHierarchy) Print("no active input: " + rest);
					else input.text = p < 0 ? "" : rest.Substring(p + 1);
					Frames(1);
					break;
				}
				case "key":
				{
					KeyCode key;
					if (!Enum.TryParse(rest, true, out key)) { Print("unknown key: " + rest); break; }
					Engine.PressKey(key);
					Frames(1);
					break;
				}
				case "wait":
				{
					float seconds;
					if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0f) { Print("wait needs seconds"); break; }
					Frames(Math.Max(1, (int)Math.Ceiling(seconds / Engine.FrameStep - 1e-4)));
					break;
				}
				case "show":
					Show();
					break;
				case "quit":
					Stop();
					Print("bye");
					break;
				default:
					Print("commands: click|press|release <path>, type <path> <text>, key <KeyCode>, wait <seconds>, show, quit");
					break;
			}
			return Flush();
		}

		// A tap lands on the first collider under the finger: an object the scene lays over go
		// (SceneTable.Covers) takes it while its collider is on; a ray cast meanwhile sees both.
		static bool Tap(GameObject go)
		{
			GameObject front;
			if (SceneTable.Covers.TryGetValue(go, out front) && UICamera.IsClickable(front)) Engine.UnderPointer.Add(front);
			Engine.UnderPointer.Add(go);
			Engine.TouchCount = 1;
			bool taken = UICamera.Click(Engine.UnderPointer[0]);
			Engine.TouchCount = 0;
			Engine.UnderPointer.Clear();
			return taken;
		}

		// A scene loaded at the end of the last frame shows after its first frame (its Starts), as in Unity.
		// The loopback servers answer within a frame, as a quick network would: each frame waits
		// for the requests of the frames before.
		static void Frames(int n)
		{
			for (int i = 0; i < n && !Finished; i++)
			{
				string scene = Engine.LoadedScene;
				Engine.WaitForRequests(10f);
				Android.Deliver();
				Engine.Frame();
				if (i == n - 1 && Engine.LoadedScene != scene) n++;
				if (Engine.QuitRequested)
				{
					Print("the application quit");
					Stop();
				}
			}
		}

		static void Print(string line) { output.Append(line).Append('\n'); }

		static string Flush()
		{
			List<string> android = Android.TakeLog();
			string printed = output.ToString();
			output.Clear();
			return (android.Count > 0 ? string.Join("\n", android) + "\n" : "") + printed;
		}

		// ------------------------------------------------------------------ paths

		static IEnumerable<KeyValuePair<string, GameObject>> Walk(bool activeOnly)
		{
			Stack<KeyValuePair<string, GameObject>> todo = new Stack<KeyValuePair<string, GameObject>>();
			List<GameObject> roots = new List<GameObject>(Engine.Roots);
			for (int i = roots.Count - 1; i >= 0; i--) todo.Push(new KeyValuePair<string, GameObject>(roots[i].name, roots[i]));
			while (todo.Count > 0)
			{
				KeyValuePair<string, GameObject> n = todo.Pop();
				if (activeOnly && !n.Value.activeSelf) continue;
				yield return n;
				Transform t = n.Value.transform;
				// Children of one name (clones of a template) are told apart: the second is name#2, and so on.
				string[] keys = new string[t.childCount];
				Dictionary<string, int> seen = new Dictionary<string, int>();
				for (int i = 0; i < keys.Length; i++)
				{
					string name = t.GetChild(i).gameObject.name;
					int k;
					seen.TryGetValue(name, out k);
					seen[name] = ++k;
					keys[i] = n.Key + "/" + name + (k > 1 ? "#" + k : "");
				}
				for (int i = t.childCount - 1; i >= 0; i--)
					todo.Push(new KeyValuePair<string, GameObject>(keys[i], t.GetChild(i).gameObject));
			}
		}

		// By full path, else by a unique name (an active object wins over inactive ones).
		static GameObject Find(string path)
		{
			List<KeyValuePair<string, GameObject>> hits = new List<KeyValuePair<string, GameObject>>();
			foreach (KeyValuePair<string, GameObject> n in Walk(false))
				if (n.Key == path || (path.IndexOf('/') < 0 && n.Value.name == path)) hits.Add(n);
			if (hits.Count > 1)
			{
				List<KeyValuePair<string, GameObject>> active = hits.FindAll(n => n.Value.activeInHierarchy);
				if (active.Count > 0) hits = active;
			}
			if (hits.Count == 1) return hits[0].Value;
			if (hits.Count == 0) Print("no object: " + path);
			else Print("several objects: " + string.Join(", ", hits.ConvertAll(n => n.Key)));
			return null;
		}

		// ------------------------------------------------------------------ show

		// The run's field, which the phone draws as sprites: the player and what is on screen ahead.
		static void ShowRun()
		{
			Main main = Main.GetInstance();
			if (main == null || main.player == null || main.mapData == null || main.mapData.Count == 0) return;
			Player p = main.player;
			string state = p.isDied == true ? "dead" : p.isDescent == true ? "descending" : p.isAir == true ? "in the air" : "on the ground";
			string status = main.playStatus == Main.STATUS_TUTORIAL ? "tutorial" : main.playStatus == Main.STATUS_INTRO ? "intro" : main.playStatus == Main.STATUS_PLAY ? "play" : "over";
			ItemStatusManager items = main.itemStatusManager;
			List<string> on = new List<string>();
			if (items.isBoosterOn == true) on.Add("booster");
			if (items.isMagnetOn == true) on.Add("magnet");
			if (items.isBombOn == true) on.Add("big");
			if (items.isBridgeOn == true) on.Add("bridge");
			if (items.isBigStarOn == true) on.Add("big star");
			if (items.isShieldOn == true) on.Add("shield");
			if (items.isGhostOn == true) on.Add("ghost");
			if (items.isFever == true) on.Add("fever");
			Print(string.Format(CultureInfo.InvariantCulture, "run: {0}  player x {1:0} y {2:0} {3}{4}", status, p.x, p.y, state, on.Count > 0 ? "  items: " + string.Join(", ", on) : ""));
			// The tiles on screen, 79 wide from the left edge: the ground level (the player stands at y
			// 240, 180, 120 on 1, 2, 3) or _ for a gap; footholds are listed with the y one stands at.
			StringBuilder ground = new StringBuilder();
			List<string> ahead = new List<string>();
			for (int i = 0; i < main.lands.Length && main.mapStartIndex + i < main.mapData.Count; i++)
			{
				int tile = main.mapStartIndex + i;
				int level = main.mapData[tile] > 900 ? main.mapData[tile] - 900 : main.mapData[tile];
				ground.Append(level == 0 ? '_' : (char)('0' + level));
				if (main.mapFootHoldData[tile] > -9)
					ahead.Add(string.Format(CultureInfo.InvariantCulture, "foothold {0:0},{1:0}", main.lands[i].x, main.mapFootHoldData[tile] + 78));
			}
			Print(string.Format(CultureInfo.InvariantCulture, "ground: {0} from x {1:0}", ground, main.lands[0].x));
			foreach (FieldObjectManager pool in new[] { main.hurdle1fFieldManager, main.hurdle2fFieldManager, main.tornadoFieldManager, main.icevoltFieldManager, main.cloudFieldManager, main.fireballFieldManager, main.coinFieldManager })
				foreach (FieldObject o in pool.listFieldObjects)
					if (o.x > p.x - 100 && o.x < 1170)
					{
						string name = o.GetType().Name.ToLowerInvariant() + (string.IsNullOrEmpty(o.type) ? "" : " " + o.type);
						if (o is Hurdle && ((Hurdle)o).isDie) name += " down";
						ahead.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1:0},{2:0}", name, o.x, o.y));
					}
			if (ahead.Count > 0) Print("field: " + string.Join("; ", ahead));
		}

		// The active screen: scene and screen state, open popups, labels with text, sprites the code
		// named, checkboxes, sliders and the objects that take clicks.
		static void Show()
		{
			StringBuilder head = new StringBuilder("scene: " + Engine.LoadedScene);
			if (SceneManager.GetInstance() != null) head.Append("  screen: " + SceneManager.GetInstance().status);
			if (UIManager.GetInstance() != null && SceneManager.GetInstance() != null && SceneManager.GetInstance().status == SceneManager.STATUS_MENU)
				head.Append("  page: " + UIManager.GetInstance().nowPageName);
			Print(head.ToString());
			if (SceneManager.GetInstance() != null && SceneManager.GetInstance().status == SceneManager.STATUS_GAME_PLAY) ShowRun();

			List<string> popups = new List<string>(), lines = new List<string>(), buttons = new List<string>();
			Dictionary<string, int> names = new Dictionary<string, int>();
			foreach (KeyValuePair<string, GameObject> n in Walk(false))
			{
				int count;
				names.TryGetValue(n.Value.name, out count);
				names[n.Value.name] = count + 1;
			}
			foreach (KeyValuePair<string, GameObject> n in Walk(true))
			{
				GameObject go = n.Value;
				foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
				{
					string cls = b.GetType().Name;
					if ((cls.StartsWith("UIPopup") || cls == "UISystemPopup") && !SceneTable.NotPopups.Contains(b.GetType())) popups.Add(n.Key);
				}
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && label.text.Length > 0) lines.Add("label " + n.Key + ": " + label.text.Replace("\r", "").Replace("\n", " | "));
				UISprite sp = go.GetComponent<UISprite>();
				if (sp != null && sp.spriteName.Length > 0) lines.Add("sprite " + n.Key + ": " + sp.spriteName);
				UICheckbox box = go.GetComponent<UICheckbox>();
				if (box != null) lines.Add("checkbox " + n.Key + ": " + (box.isChecked ? "[x]" : "[ ]"));
				UISlider slider = go.GetComponent<UISlider>();
				if (slider != null) lines.Add("slider " + n.Key + ": " + slider.sliderValue.ToString("0.00", CultureInfo.InvariantCulture));
				UIEventListener listener = go.GetComponent<UIEventListener>();
				bool clicks = box != null || listener != null && (listener.onClick != null || listener.onPress != null);
				if (clicks && UICamera.IsClickable(go)) buttons.Add(names[go.name] == 1 ? go.name : n.Key);
			}
			Print("popups: " + (popups.Count > 0 ? string.Join(", ", popups) : "none"));
			foreach (string l in lines) Print(l);
			Print("buttons: " + string.Join(" ", buttons));
		}
	}
}
