/*
 * Remembers the last tile index it was given; IsNewIndex reports a change, records it and clears
 * isAbsItem, and the starting -1 makes any first non-negative index count as new.
 */
using UnityEngine;

public class Land : FieldObject {
	private int _lastTileIndex = -1;
	
	public bool isAbsItem;
	
	private void Start () {
		_lastTileIndex = -1;
	}

	private void SetLastIndex (int index_p) {
		_lastTileIndex = index_p;
	}
	
	public bool IsNewIndex (int index_p) {
		if (_lastTileIndex != index_p) {
			isAbsItem = false;
			SetLastIndex (index_p);
			return true;
		} else {
			return false;
		}
	}
}
