// Stands in for UnityEngine.Input, fed by the host through Hosting.Engine (PressKey, SetMouseButton,
// MousePosition, TouchCount, DeviceOrientation); edges last one frame.
using UnityEngine.Hosting;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		static readonly System.Collections.Generic.HashSet<KeyCode> s_Keys = new System.Collections.Generic.HashSet<KeyCode>();
		static readonly bool[] s_PrevMouse = new bool[3];
		static readonly bool[] s_MouseDown = new bool[3];

		internal static void BeginFrame()
		{
			s_Keys.Clear();
			s_Keys.UnionWith(Engine.s_QueuedKeys);
			Engine.s_QueuedKeys.Clear();
			for (int i = 0; i < 3; i++)
			{
				s_MouseDown[i] = Engine.s_MouseHeld[i] && !s_PrevMouse[i];
				s_PrevMouse[i] = Engine.s_MouseHeld[i];
			}
		}

		internal static void EndFrame()
		{
			s_Keys.Clear();
			System.Array.Clear(s_MouseDown, 0, 3);
		}

		public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key); }
		/// <summary>
		/// Unlike Unity, where GetKey stays true while a key is held and GetKeyUp fires on release,
		/// both here repeat GetKeyDown.
		/// </summary>
		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Keys.Contains(key); }
		public static bool GetMouseButton(int button) { return Engine.s_MouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return s_MouseDown[button]; }
		public static Vector3 mousePosition { get { return Engine.MousePosition; } }
		public static int touchCount { get { return Engine.TouchCount; } }
		public static DeviceOrientation deviceOrientation { get { return Engine.DeviceOrientation; } }

		/// <summary>
		/// Ignores index and gives the host mouse position; Unity returns the data of the touch at
		/// that index.
		/// </summary>
		public static Touch GetTouch(int index)
		{
			Touch t = new Touch();
			t.position = Engine.MousePosition;
			return t;
		}
	}
}
