/*
 * Holds the shared flyCoin prefab. The first instance to wake stays, and any later one destroys
 * its own GameObject.
 */
using UnityEngine;

public class PrefabManager : MonoBehaviour {

    private static PrefabManager _instance;

    public FlyCoin flyCoin;

    public static PrefabManager GetInstance() {
        return _instance;
    }

    void Awake() {

        if (_instance == null) {

            _instance = this;
        }
        else {

            Destroy(gameObject);
        }
    }
}
