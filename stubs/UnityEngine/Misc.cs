// Stands in for UnityEngine's Debug (to Hosting.Engine.LogHandler, one line each), Screen,
// SystemInfo (a fixed device id derived from the machine), Physics (a ray hits what lies under the
// host's finger, Hosting.Engine.UnderPointer) and the script
// attributes (plain markers; [RequireComponent] is honoured by AddComponent).
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string prefix, object message)
		{
			string s = message == null ? "Null" : message.ToString();
			Engine.LogHandler?.Invoke(prefix + s.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", " | "));
		}

		public static void Log(object message) { Write("", message); }
		/// <summary>
		/// The context object is ignored, unlike Unity, which uses it to link the message to that
		/// object in the console.
		/// </summary>
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("WARNING: ", message); }
		public static void LogWarning(object message, Object context) { Write("WARNING: ", message); }
		public static void LogError(object message) { Write("ERROR: ", message); }
		public static void LogError(object message, Object context) { Write("ERROR: ", message); }
		public static void LogException(Exception exception) { Write("EXCEPTION: ", exception); }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 whatever the host's window, unlike Unity, which reports the real
		/// screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout = -2;
	}

	public static class SystemInfo
	{
		static string s_Id;

		// Stable between runs on one machine.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_Id == null)
				{
					byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes("device:" + Environment.MachineName + ":" + Environment.UserName));
					s_Id = Convert.ToHexString(hash).ToLowerInvariant();
				}
				return s_Id;
			}
		}

		/// <summary>
		/// A fixed string, unlike Unity, which reports the system it runs on.
		/// </summary>
		public static string operatingSystem { get { return "Android OS 4.4.2 / API-19 (KOT49H/eng)"; } }
	}

	public static class Physics
	{
		// The first object under the finger (front to back) whose collider is on.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			// The ray's origin and direction play no part. Only hitInfo.collider is set, so point,
			// normal and distance keep their defaults, unlike Unity, which fills them from the
			// actual hit.
			hitInfo = new RaycastHit();
			foreach (GameObject go in Engine.UnderPointer)
			{
				Collider c = go != null && go.activeInHierarchy ? go.GetComponent<Collider>() : null;
				if (c != null && c.enabled)
				{
					hitInfo.collider = c;
					return true;
				}
			}
			return false;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}
}
