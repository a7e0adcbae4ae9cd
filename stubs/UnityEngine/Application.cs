// Stands in for UnityEngine.Application and AsyncOperation: scene loading through the host's scene
// table (Hosting.Engine.Scenes/SceneOrder), Quit (a flag the host reads), OpenURL (logged) and the
// device facts the code asks for, fixed to an Android phone on a local network.
using UnityEngine.Hosting;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string m_Scene;
		internal int m_Frames;
		internal float m_Progress;
		internal bool m_IsDone;

		public bool isDone { get { return m_IsDone; } }
		public float progress { get { return m_Progress; } }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static string loadedLevelName { get { return Engine.LoadedScene ?? ""; } }
		public static int loadedLevel { get { return Engine.SceneOrder.IndexOf(Engine.LoadedScene); } }

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Engine.RequestScene(name); }

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.SceneOrder.Count)
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.RequestScene(Engine.SceneOrder[index]);
		}

		// progress rises over a few frames, then the scene loads at the end of a frame and isDone is true.
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			op.m_Scene = name;
			Engine.RequestSceneAsync(op);
			return op;
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
			PlayerPrefs.Flush();
		}

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
	}
}
