// Stands in for UnityEngine.WWW and WWWForm: real HTTP through HttpClient, started at construction
// and polled through isDone. Hosting.Engine.HostMap rewrites the URL's authority before sending; an
// unmapped 203.0.113.x address is never contacted (the request fails at once).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public sealed class AssetBundle : Object
	{
		/// <summary>
		/// Does nothing in this stub; Unity's Unload frees the bundle's memory and, given true,
		/// also destroys the objects loaded from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
		// Requests sent and not yet answered (Engine.WaitForRequests).
		internal static int s_InFlight;

		readonly string m_Url;
		readonly Task m_Task;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		volatile bool m_Done;
		Texture2D m_Texture;

		public WWW(string url) : this(url, (WWWForm)null) { }

		public WWW(string url, WWWForm form)
		{
			m_Url = url;
			string target;
			string refusal = Map(url, out target);
			if (refusal != null)
			{
				m_Error = refusal;
				m_Done = true;
				Debug.Log("WWW refused " + url + ": " + refusal);
				return;
			}
			HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, target);
			if (form != null) request.Content = new FormUrlEncodedContent(form.m_Fields);
			System.Threading.Interlocked.Increment(ref s_InFlight);
			m_Task = Run(request);
		}

		async Task Run(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
				{
					m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
						m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = e is TaskCanceledException ? "Request timeout" : e.Message;
			}
			finally
			{
				request.Dispose();
				m_Done = true;
				System.Threading.Interlocked.Decrement(ref s_InFlight);
			}
		}

		// Rewrites the authority through HostMap ("host:port" first, then "host"); refuses unmapped
		// addresses of 203.0.113.0/24.
		static string Map(string url, out string target)
		{
			target = url;
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return "Malformed URL: " + url;
			string mapped;
			if (!Engine.HostMap.TryGetValue(uri.Host + ":" + uri.Port, out mapped) && !Engine.HostMap.TryGetValue(uri.Host, out mapped))
			{
				if (uri.Host.StartsWith("203.0.113.")) return "Couldn't connect to host " + uri.Host + " (not mapped by the host)";
				return null;
			}
			UriBuilder b = new UriBuilder(uri);
			int colon = mapped.LastIndexOf(':');
			b.Host = colon < 0 ? mapped : mapped.Substring(0, colon);
			if (colon >= 0) b.Port = int.Parse(mapped.Substring(colon + 1));
			target = b.Uri.ToString();
			return null;
		}

		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Done; } }
		/// <summary>
		/// Jumps straight from 0 to 1 in this stub, unlike Unity, which reports the fraction
		/// downloaded so far.
		/// </summary>
		public float progress { get { return m_Done ? 1f : 0f; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public string text { get { return m_Done ? Encoding.UTF8.GetString(m_Bytes) : ""; } }
		/// <summary>
		/// Always null in this stub; Unity returns the bundle built from the downloaded bytes.
		/// </summary>
		public AssetBundle assetBundle { get { return null; } }

		// A blank texture; PNG/JPEG bodies give it their picture's size, anything else 8x8 (as Unity's
		// "?" texture).
		public Texture2D texture
		{
			get
			{
				if (!m_Done) return null;
				if (m_Texture == null)
				{
					int w, h;
					if (!ImageSize(m_Bytes, out w, out h)) w = h = 8;
					m_Texture = new Texture2D(w, h);
				}
				return m_Texture;
			}
		}

		static bool ImageSize(byte[] b, out int w, out int h)
		{
			w = h = 0;
			if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
			{
				w = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
				h = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
				return true;
			}
			if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < b.Length && b[i] == 0xFF)
				{
					int marker = b[i + 1];
					int len = b[i + 2] << 8 | b[i + 3];
					if (marker >= 0xC0 && marker <= 0xC3)
					{
						h = b[i + 5] << 8 | b[i + 6];
						w = b[i + 7] << 8 | b[i + 8];
						return true;
					}
					i += 2 + len;
				}
			}
			return false;
		}

		/// <summary>
		/// Does nothing in this stub, so the request keeps running; Unity's Dispose stops the
		/// download.
		/// </summary>
		public void Dispose() { }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
	}
}
