// Stands in for UnityEngine.AndroidJavaClass/AndroidJavaObject: every Call(method, args) is handed to
// the host's Android side (Hosting.Engine.Android); with no hook nothing happens.
using System;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

		public void Call(string methodName, params object[] args)
		{
			Action<string, object[]> hook = Engine.Android;
			if (hook != null) hook(methodName, args ?? new object[0]);
		}

		// A static field of an object type (e.g. UnityPlayer.currentActivity) is another proxy.
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_ClassName + "." + fieldName);
			return default(T);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
