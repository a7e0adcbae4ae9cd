/*
 * Holds two animated sprites, select0 and select1, assigned in the inspector; it has no logic of
 * its own.
 */
using UnityEngine;

public class UIPetSet : MonoBehaviour {
    public tk2dAnimatedSprite select0;
    public tk2dAnimatedSprite select1;
	
}
