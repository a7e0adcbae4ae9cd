/*
 * Finds its child animated sprite in Awake, shows the "empty" clip in Start, and PlayUI plays
 * "normal" from frame 2.
 */
using UnityEngine;

public class UIObject : MonoBehaviour {
    public tk2dAnimatedSprite ani;

    // Use this for initialization
    void Awake() {
        this.ani = GetComponentInChildren<tk2dAnimatedSprite>();
    }

    void Start() {
        this.ani.Play("empty");
    }

    public void PlayUI() {
        ani.PlayFromFrame("normal", 2);
    }
}
