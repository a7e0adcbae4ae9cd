// Stands in for the game's servers on 127.0.0.1: the game server that EpiServer talks to (one
// in-memory player, see Player.cs) and the web services the code calls with WWW (world ranking,
// stats, payment cap, ads, event data, see WebServices.cs), all on one loopback port. What they
// hold is kept in a state file, when one is given, and loaded from it at start.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace GameServer
{
	/// <summary>
	/// The host starts it on a given or free loopback port, points EpiServer.serverUrl at Url and
	/// maps the code's fixed addresses to Port, and stops it at the end.
	/// EpiServer's protocol: POST to any other path with the form field "data" holding a ToS_*
	/// packet as JSON; the reply is the ToC_* packet as JSON, a ToC_ERROR (errAct: "1" refused,
	/// "2" client too old, "5" not signed in) or {"cmd":"restart"} when the session is unknown.
	/// </summary>
	public class LocalGameServer : IDisposable
	{
		public const int DefaultPort = 8090;

		private readonly HttpListener _listener = new HttpListener();
		private readonly object _lock = new object();
		private static readonly JsonSerializerOptions StateOptions = new JsonSerializerOptions() { IncludeFields = true };
		private readonly string _statePath;
		private Thread _thread;

		public int Port { get; private set; }
		public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

		/// <summary>
		/// The one player of the game server.
		/// </summary>
		public Player Player { get; private set; }
		public WebServices Web { get; private set; }

		/// <summary>
		/// What the servers keep: the game server's player and the web services' records.
		/// </summary>
		public class State
		{
			public Player player = new Player();
			public WebServices web = new WebServices();
		}

		/// <summary>
		/// port 0 takes a free port; statePath names the file that keeps the servers' state between
		/// runs (loaded here when it exists, written after each answer), null for none.
		/// </summary>
		public LocalGameServer(int port = 0, string statePath = null)
		{
			Port = port;
			_statePath = statePath;
			State state = statePath != null && File.Exists(statePath) ? JsonSerializer.Deserialize<State>(File.ReadAllText(statePath), StateOptions) : new State();
			Player = state.player;
			Web = state.web;
			Player.web = Web;
		}

		public void Start()
		{
			if (Port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				Port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			_listener.Prefixes.Add(Url);
			_listener.Start();
			_thread = new Thread(Listen);
			_thread.IsBackground = true;
			_thread.Start();
		}

		public void Stop()
		{
			if (_listener.IsListening)
			{
				_listener.Stop();
				_listener.Close();
			}
		}

		public void Dispose()
		{
			Stop();
		}

		private void Listen()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = _listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(delegate { Answer(context); });
			}
		}

		private void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			NameValueCollection fields = context.Request.QueryString;
			if (context.Request.HttpMethod == "POST")
			{
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				{
					fields = HttpUtility.ParseQueryString(reader.ReadToEnd());
				}
			}

			byte[] body;
			string contentType = "application/json; charset=utf-8";
			try
			{
				lock (_lock)
				{
					if (WebServices.IsImage(path))
					{
						body = WebServices.Image();
						contentType = "image/png";
					}
					else
					{
						string text = Web.Answer(path, fields);
						if (text == null)
						{
							text = Player.Answer(fields["data"], Url);
						}
						body = Encoding.UTF8.GetBytes(text);
						if (_statePath != null)
						{
							File.WriteAllText(_statePath, JsonSerializer.Serialize(new State() { player = Player, web = Web }, StateOptions));
						}
					}
				}
			}
			catch (Exception e)
			{
				body = Encoding.UTF8.GetBytes("{\"errAct\":\"1\",\"errMsg\":\"" + e.GetType().Name + "\",\"cmd\":\"error\"}");
			}
			try
			{
				context.Response.ContentType = contentType;
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.OutputStream.Close();
			}
			catch (Exception)
			{
			}
		}
	}
}
