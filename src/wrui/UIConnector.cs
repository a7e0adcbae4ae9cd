using UnityEngine;

namespace wrui {
	/// <summary>
	/// Connects the first screen: nothing else calls LoadScene.LoadConnect.
	/// </summary>
	public class UIConnector : MonoBehaviour {

		public LoadScene loadScene;

		void Start() {
			loadScene.LoadConnect();
		}
	}
}
