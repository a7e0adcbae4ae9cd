/*
 * Pools clones of targetObject in an active ArrayList and a ready ArrayList, with pooled objects
 * deactivated and parked at (-1000, -1000). _listFieldObjectsCount mirrors the active count after
 * each change, and the search and bulk removal loops go by it. Search runs backwards as in the
 * label pool, so removing the current object leaves unvisited indices unchanged. Failed list
 * lookups call PerformanceManager's SetCheater instead of throwing.
 */
using UnityEngine;
using System.Collections;

public class FieldObjectManager : MonoBehaviour{
	public ArrayList listFieldObjects;
	private ArrayList listReadyFieldObjects;
	
	public FieldObject targetObject;
	public Xint _listFieldObjectsCount = (Xint)0;
	public Xint _searchIndex = (Xint)0;

	private FieldObject _tmpFieldObject;



	void Awake(){
		listFieldObjects = new ArrayList();
		listReadyFieldObjects = new ArrayList();
		_listFieldObjectsCount = (Xint)0;
		
		InitSearch();
	}
	
	public int GetReadyObjectsNum(){
		return listReadyFieldObjects.Count;
	}
	
	public int GetUsingObjectsNum(){
		return _listFieldObjectsCount;
	}
	
	private FieldObject fo_tmp_CreateNewObject;

	/// <summary>
	/// Reused objects are reactivated and taken from the front of the ready list. Either way, the
	/// animation is restarted.
	/// </summary>
	public FieldObject GetNewObject(){
		if(listReadyFieldObjects.Count == 0){
			_tmpFieldObject = (FieldObject)Instantiate(targetObject);
			_tmpFieldObject.transform.parent = Main.GetInstance().transform;
		}
		else{
			_tmpFieldObject = (FieldObject)listReadyFieldObjects[0];
			_tmpFieldObject.gameObject.SetActive(true);
	
			listReadyFieldObjects.RemoveAt(0);
		}
		
		listFieldObjects.Add(_tmpFieldObject);
		_listFieldObjectsCount = (Xint)listFieldObjects.Count;
		
		if(_tmpFieldObject.ani != null){
			_tmpFieldObject.ani.Play();
		}
		
		return _tmpFieldObject;
	}
	
	/// <summary>
	/// This prefills the pool with makeNum inactive, parked clones whose colliders are removed. A
	/// makeNum of 0 or less does nothing.
	/// </summary>
	public void CreateNewObject(int makeNum){
		for(int i=0; i<makeNum; i++){
			fo_tmp_CreateNewObject = (FieldObject)Instantiate(targetObject);
			fo_tmp_CreateNewObject.transform.parent = Main.GetInstance().transform;
			
			fo_tmp_CreateNewObject.x = -1000;
			fo_tmp_CreateNewObject.y = -1000;
			fo_tmp_CreateNewObject.RenderPosition();

			fo_tmp_CreateNewObject.gameObject.SetActive(false);
			
			fo_tmp_CreateNewObject.RemoveColiderBodies();
			
			listReadyFieldObjects.Add(fo_tmp_CreateNewObject);
		}
	}

	private FieldObject fo_tmp_RemoveUsingObject;

	/// <summary>
	/// An out-of-range index makes the ArrayList throw. The catch then calls SetCheater and returns
	/// with both lists unchanged.
	/// </summary>
	public void RemoveUsingObject(int index_p){
		try{
			fo_tmp_RemoveUsingObject = (FieldObject)listFieldObjects[index_p];
		}catch{
			PerformanceManager.GetInstance().SetCheater();
			return;
		}
		
		fo_tmp_RemoveUsingObject.x = -1000;
		fo_tmp_RemoveUsingObject.y = -1000;
		fo_tmp_RemoveUsingObject.RenderPosition();
		fo_tmp_RemoveUsingObject.gameObject.SetActive(false);
		
		listReadyFieldObjects.Add(fo_tmp_RemoveUsingObject);
		listFieldObjects.RemoveAt(index_p);
		
		_listFieldObjectsCount = (Xint)listFieldObjects.Count;
	}
	
	private int i_tmp;
	private FieldObject fo_tmp_RemoveAllUsingObjectsFromMemory;
	
	public void RemoveAllUsingObjectsFromMemory(){
		// The loop counts down from the mirrored count, so each removal leaves lower indices
		// valid.
		for(i_tmp=(int)_listFieldObjectsCount-1; i_tmp>=0; i_tmp--){
			RemoveUsingObject(i_tmp);
		}
		
		for(i_tmp=listReadyFieldObjects.Count-1; i_tmp>=0; i_tmp--){
			fo_tmp_RemoveAllUsingObjectsFromMemory = (FieldObject)listReadyFieldObjects[i_tmp];
			Destroy(fo_tmp_RemoveAllUsingObjectsFromMemory.gameObject);
			listReadyFieldObjects.RemoveAt(i_tmp);
			_listFieldObjectsCount = (Xint)listFieldObjects.Count;
		}
		
		InitSearch();
	}
	
	private FieldObject RemoveUsingObject_f;
	
	/// <summary>
	/// Only the first match by reference is removed. Nothing happens if the object is absent.
	/// </summary>
	public void RemoveUsingObject(FieldObject targetObject_p){
		for(int i=0; i<(int)_listFieldObjectsCount; i++){
			try{
				RemoveUsingObject_f = (FieldObject)listFieldObjects[i];
			}catch{
				PerformanceManager.GetInstance().SetCheater();
				break;
			}
			
			if(RemoveUsingObject_f == targetObject_p){
				RemoveUsingObject(i);
				break;
			}
		}
	}
	
	public void RemoveNowSearchingObject(){
		if(_searchIndex > -1 && _searchIndex < _listFieldObjectsCount){
			RemoveUsingObject((int)_searchIndex);
		}
	}

	public void InitSearch(){
		_searchIndex = _listFieldObjectsCount;
	}

	public bool IsLeftNextObject(){
		if(_searchIndex > 0){
			return true;
		}
		else{
			return false;
		}
	}
	
	/// <summary>
	/// For example, with 2 active objects after InitSearch, calls return entries 1 and 0, then
	/// null.
	/// </summary>
	public FieldObject GetNextFieldObject(){
		_searchIndex--;
		
		if(_listFieldObjectsCount > _searchIndex && _searchIndex > -1){
			try{
				return (FieldObject)listFieldObjects[(int)_searchIndex];
			}catch{
				PerformanceManager.GetInstance().SetCheater();
				return null;
			}
		}
		else{
			return null;
		}
	}
	
	public int GetNowSearchIndex(){
		return _searchIndex;
	}
}
