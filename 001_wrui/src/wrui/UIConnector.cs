using UnityEngine;

namespace wrui {
	public class UIConnector : MonoBehaviour {

	}
}
