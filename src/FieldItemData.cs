using UnityEngine;

public class FieldItemData{
	public static int TYPE_ITME = 1;		/// 지형 아이템타입
	public static int TYPE_MONSTER = 2;	/// 몬스터 타입
	public int itemType;		/// 몬스터를 잡으면 아이템 주는 아이템/
	public int useCount;
	public Vector2 pos;
	/// <summary>
	/// Resets useCount, so a reused instance starts counting from 0.
	/// </summary>
	public void SetItem( int type_p,int localx_p ,int localy_p ){
		useCount = 0; 
		itemType = type_p;
		pos = new Vector2(localx_p,localy_p);
	}

	public void CountUp() {
		useCount ++;
	}
}
