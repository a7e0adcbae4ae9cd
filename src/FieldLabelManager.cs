/*
 * Pools FieldLabel instances in an active list and a ready list. Reuse comes from the front of the
 * ready list, and new clones of targetLabel are parented under Main. Iteration runs backwards:
 * InitSearch sets the index to the active count, and GetNextFieldLabel decrements before reading.
 * Removing the current entry during a pass therefore shifts only entries already visited.
 */
using UnityEngine;
using System.Collections.Generic;

public class FieldLabelManager : MonoBehaviour{
	public List<FieldLabel> listFieldLabels;
	private List<FieldLabel> listReadyFieldLabels;
	
	private int _searchIndex;
	
	public FieldLabel targetLabel;

	private FieldLabel fl_tmp_GetNewObject;

	void Awake(){
		listFieldLabels = new List<FieldLabel>();
		
		listReadyFieldLabels = new List<FieldLabel>();
		
		InitSearch();
	}

	public FieldLabel GetNewObject(){
		if(listReadyFieldLabels.Count == 0){
			// With an empty ready list, a fresh clone is created. Reused labels come back without
			// any change to their state.
			fl_tmp_GetNewObject = (FieldLabel)Instantiate(targetLabel);
			fl_tmp_GetNewObject.transform.parent = Main.GetInstance().transform;
		}
		else{
			fl_tmp_GetNewObject = (FieldLabel)listReadyFieldLabels[0];
			listReadyFieldLabels.RemoveAt(0);
		}
		
		listFieldLabels.Add(fl_tmp_GetNewObject);
		
		return fl_tmp_GetNewObject;
	}
	
	private FieldLabel fl_tmp_RemoveUsingObject;

	/// <summary>
	/// The index must be within the active list, or the List indexer throws. The label is parked at
	/// (-1000, -1000) with its depth kept, then moved to the ready list.
	/// </summary>
	public void RemoveUsingObject(int index_p){
		fl_tmp_RemoveUsingObject = (FieldLabel)listFieldLabels[index_p];
		fl_tmp_RemoveUsingObject.x = -1000;
		fl_tmp_RemoveUsingObject.y = -1000;
		fl_tmp_RemoveUsingObject.transform.localPosition = new Vector3(-1000, -1000, fl_tmp_RemoveUsingObject.transform.localPosition.z);
		
		listReadyFieldLabels.Add(listFieldLabels[index_p]);
		listFieldLabels.RemoveAt(index_p);
	}
	
	private FieldLabel fl_tmp_RemoveAllUsingObjectsFromMemory;
	private int i_tmp_RemoveAllUsingObjectsFromMemory;
	
	/// <summary>
	/// Every active label is recycled first, then every pooled GameObject is destroyed. This leaves
	/// both lists empty and the search index at 0.
	/// </summary>
	public void RemoveAllUsingObjectsFromMemory(){
		for(i_tmp_RemoveAllUsingObjectsFromMemory=listFieldLabels.Count-1; i_tmp_RemoveAllUsingObjectsFromMemory>=0; i_tmp_RemoveAllUsingObjectsFromMemory--){
			RemoveUsingObject(i_tmp_RemoveAllUsingObjectsFromMemory);
		}
		
		for(i_tmp_RemoveAllUsingObjectsFromMemory=listReadyFieldLabels.Count-1; i_tmp_RemoveAllUsingObjectsFromMemory>=0; i_tmp_RemoveAllUsingObjectsFromMemory--){
			fl_tmp_RemoveAllUsingObjectsFromMemory = (FieldLabel)listReadyFieldLabels[i_tmp_RemoveAllUsingObjectsFromMemory];
			Destroy(fl_tmp_RemoveAllUsingObjectsFromMemory.gameObject);
			listReadyFieldLabels.RemoveAt(i_tmp_RemoveAllUsingObjectsFromMemory);
		}
		
		InitSearch();
	}
	
	private FieldLabel fl_tmp_RemoveUsingObject2;
	
	/// <summary>
	/// Only the first match by reference is removed. Nothing happens if the label is absent.
	/// </summary>
	public void RemoveUsingObject(FieldLabel targetLabel_p){
		for(int i=0; i<listFieldLabels.Count; i++){
			fl_tmp_RemoveUsingObject2 = (FieldLabel)listFieldLabels[i];
			if(fl_tmp_RemoveUsingObject2 == targetLabel_p){
				RemoveUsingObject(i);
				break;
			}
		}
	}
	
	public void RemoveNowSearchingObject(){
		// This guard makes the call do nothing when no valid entry is being visited.
		if(_searchIndex > -1 && _searchIndex < listFieldLabels.Count){
			RemoveUsingObject(_searchIndex);
		}
	}

	public void InitSearch(){
		_searchIndex = listFieldLabels.Count;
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
	/// For example, with 3 active labels and an index of 3, successive calls return entries 2, 1
	/// and 0. After that IsLeftNextObject returns false.
	/// </summary>
	public FieldLabel GetNextFieldLabel(){
		_searchIndex--;
		
		if(listFieldLabels.Count > _searchIndex &&
			_searchIndex > -1){
			return (FieldLabel)listFieldLabels[_searchIndex];
		}
		else{
			return null;
		}
	}
	
	public int GetNowSearchIndex(){
		return _searchIndex;
	}
}
