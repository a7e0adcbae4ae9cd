/*
 * Drives the rune stone screen, which switches between four page types held in pageType: the full
 * list, the target list, the material list and the reinforcement menu. Refresh hides every panel
 * and shows the ones for the requested page. For list pages it starts RefreshCoroutine, which
 * filters, sorts and lays out one page of stones beginning at startIndex. The target and up to
 * four materials are kept in runeStoneTarget and runeStoneMaterials; the menu reads them to
 * preview the experience gain, and the selection lists read them to exclude stones already chosen.
 * Starting reinforcement sends them to the network layer, and StartRefreshFromReinforcement later
 * plays an effect, waits, and rebuilds the menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPopupRuneStoneBack : UIPopupBase 
{
	/// <summary>
	/// Page type values, compared by Refresh, RefreshCoroutine and OnCloseSub to pick panels,
	/// filters and back navigation.
	/// </summary>
	public const string TYPE_LIST_ALL ="LIST_ALL";
	public const string TYPE_LIST_REINFORCEMENT = "LIST_REINFORCEMENT";
	public const string TYPE_LIST_REINFORCEMENT_MATERIAL = "TYPE_LIST_REINFORCEMENT_MATERIAL";
	public const string TYPE_MENU_REINFORCEMENT ="TYPE_REINFORCEMENT";

	/// <summary>
	/// Stones per list page, laid out by RefreshCoroutine as three rows of five.
	/// </summary>
	private const int MAX_NUM = 15;
	
	public GameObject pnlList;
	public GameObject pnlSelectRuneStone;
	public GameObject pnlListAll;
	public GameObject pnlMenuReinforcement;
	public UIButton btnCloseSub;
	public UIPopupFindRuneStone_Result popupResult;
		
	/// <summary>
	/// Grid slots. slots[0] is the template cloned when a page needs more slots than exist, and
	/// clones stay in the list for later pages.
	/// </summary>
	public List<RuneStoneSlot> slots = new List<RuneStoneSlot>();
	public UIMoneyViewer moneyViewer;
	public UIMoneyViewer goldViewer;
	
	public UIButton btnNext;
	public UIButton btnPrev;
	public UIButton btnGoReinforcement;
	public UIButton btnStartReinforcement;
	public UIButton btnGoExplore;
	
	public UIButton btnBuyRuneStone0;
	public UIButton btnBuyRuneStone1;

	public UIPopupRuneStoneInfo popupRuneStoneInfo;
	
	public GameObject pnlPlzSelectTargetRuneStone;
	public GameObject pnlPlzSelectMaterialRuneStone;
	
	public UILabel lblRuneStonePrice0;
	public UILabel lblRuneStonePrice1;
		
	public UIButton btnSelectedRuneStone_target;
	/// <summary>
	/// Index i of these buttons matches index i of runeStoneMaterials and runeStoneSlotMaterials in
	/// Refresh.
	/// </summary>
	public UIButton[] btnSelectedRuneStone_materials;
	public RuneStoneSlot runeStoneSlot_target;
	public RuneStoneSlot[] runeStoneSlotMaterials;
	
	public UILabel lblTargetRuneStoneExp;
	public UISlider barTargetRuneStoneExp;
	
	public ParticleSystem effStartReimforcement;
	
	public RuneStoneSlot previewSlot;
	public UISlider barPreview_before;
	public UISlider barPreview_after;
	public UILabel lblPreviewInfoBefore;
	public UILabel lblPreviewInfoAfter;
	public UILabel lblPreviewExp;
	public UILabel lblPreviewName;
	
	public string runeStoneTarget;							//초기화 필요
	/// <summary>
	/// Material ids by slot; null or empty marks a free slot.
	/// </summary>
	public string[] runeStoneMaterials = new string[4];		//초기화 필요
	
	/// <summary>
	/// Position in the sorted list where the current page begins; it moves in steps of MAX_NUM.
	/// </summary>
	private int startIndex = 0;
	private int totalNum = 0;
	public string pageType;								//초기화 필요
	/// <summary>
	/// Material slot that the material list is filling, taken from the clicked button's name.
	/// </summary>
	public int readyReinforcementSlotNum = 0;					//초기화 필요

	/// <summary>
	/// Shown during the delay after reinforcement so the screen takes no clicks.
	/// </summary>
	public GameObject maskClickLock;							//초기화 필요

	void Start(){
		
		UIEventListener.Get(btnPrev.gameObject).onClick += OnPrevPage;
		UIEventListener.Get(btnNext.gameObject).onClick += OnNextPage;
		
		UIEventListener.Get(btnGoReinforcement.gameObject).onClick += OnGoReinforcement;
		UIEventListener.Get(btnStartReinforcement.gameObject).onClick += OnStartReinforcement;
		
		UIEventListener.Get(btnBuyRuneStone0.gameObject).onClick -= OnBuyRuneStone0;
		UIEventListener.Get(btnBuyRuneStone0.gameObject).onClick += OnBuyRuneStone0;
		UIEventListener.Get(btnBuyRuneStone1.gameObject).onClick -= OnBuyRuneStone1;
		UIEventListener.Get(btnBuyRuneStone1.gameObject).onClick += OnBuyRuneStone1;
		
		UIEventListener.Get(btnGoExplore.gameObject).onClick += OnGoExplore;
		
		UIEventListener.Get(btnCloseSub.gameObject).onClick += OnCloseSub;
		
		UIEventListener.Get(btnSelectedRuneStone_target.gameObject).onClick += OnGoSelectRuneStone_target;
		
		for(int i=0; i<btnSelectedRuneStone_materials.Length; i++)
		{
			UIEventListener.Get(btnSelectedRuneStone_materials[i].gameObject).onClick += OnGoSelectRuneStone_material;
			// Naming each button after its index lets OnGoSelectRuneStone_material recover the
			// slot with int.Parse(go.name).
			btnSelectedRuneStone_materials[i].gameObject.name = i.ToString();
		}
		
		lblRuneStonePrice0.text = UIManager.GetCommaScore(epi.Shop.runestonePriceNormal);
		lblRuneStonePrice1.text = UIManager.GetCommaScore(epi.Shop.runestonePricePremium);
	}
	
	public void Open()
	{
		Open(UIPopupRuneStoneBack.TYPE_LIST_ALL);
	}
	
	
	public void Open(string pageType_p)
	{
		maskClickLock.gameObject.SetActive(false);
		
		pageType = pageType_p;
		UIManager.GetInstance().CloseAllPopups();
		base.Open();
		this.gameObject.SetActive(true);
		popupRuneStoneInfo.Close();
		// Every open starts on the first page of the list.
		startIndex = 0;
		Refresh(pageType);
	}
	
	public void Refresh()
	{
		Refresh(TYPE_LIST_ALL);
	}
	
	public void Refresh(string pageType_p)
	{
		pageType = pageType_p;
		// Everything is hidden first, so each branch only turns on its own panels.
		pnlList.gameObject.SetActive(false);
		pnlSelectRuneStone.gameObject.SetActive(false);
		
		pnlListAll.gameObject.SetActive(false);
		pnlMenuReinforcement.gameObject.SetActive(false);
		
		pnlPlzSelectTargetRuneStone.gameObject.SetActive(false);
		pnlPlzSelectMaterialRuneStone.gameObject.SetActive(false);
		
		btnCloseSub.gameObject.SetActive(false);
		btnCloseCancel.gameObject.SetActive(false);
		
		// Counted only in the menu branch, so on list pages the start button ends up disabled.
		int filledCount = 0;
		
		if(pageType == TYPE_LIST_ALL)
		{
			pnlListAll.gameObject.SetActive(true);
			pnlList.gameObject.SetActive(true);
			
			// Hiding every slot clears the previous page; RefreshCoroutine re-enables only the
			// slots it fills.
			for(int i=0; i<slots.Count; i++)
			{
				slots[i].gameObject.SetActive(false);
			}

			btnPrev.gameObject.SetActive(false);
			btnNext.gameObject.SetActive(false);
			
			btnCloseCancel.gameObject.SetActive(true);
			
			StartCoroutine(RefreshCoroutine());
			
		}
		else if(pageType == TYPE_LIST_REINFORCEMENT)
		{
			pnlMenuReinforcement.gameObject.SetActive(true);
			pnlList.gameObject.SetActive(true);
			
			for(int i=0; i<slots.Count; i++)
			{
				slots[i].gameObject.SetActive(false);
			}
			
			btnPrev.gameObject.SetActive(false);
			btnNext.gameObject.SetActive(false);
			btnStartReinforcement.gameObject.SetActive(false);
			pnlPlzSelectTargetRuneStone.gameObject.SetActive(true);

			btnCloseSub.gameObject.SetActive(true);
			
			StartCoroutine(RefreshCoroutine());
			
		}
		else if(pageType == TYPE_LIST_REINFORCEMENT_MATERIAL)
		{
			pnlMenuReinforcement.gameObject.SetActive(true);
			pnlList.gameObject.SetActive(true);
			for(int i=0; i<slots.Count; i++)
			{
				slots[i].gameObject.SetActive(false);
			}

			btnPrev.gameObject.SetActive(false);
			btnNext.gameObject.SetActive(false);
			btnStartReinforcement.gameObject.SetActive(false);
			pnlPlzSelectMaterialRuneStone.gameObject.SetActive(true);

			btnCloseSub.gameObject.SetActive(true);
			
			StartCoroutine(RefreshCoroutine());
		}
		else if(pageType == TYPE_MENU_REINFORCEMENT)
		{
			pnlMenuReinforcement.gameObject.SetActive(true);
			pnlSelectRuneStone.gameObject.SetActive(true);
			btnStartReinforcement.gameObject.SetActive(true);
			
			btnCloseCancel.gameObject.SetActive(false);
			btnCloseSub.gameObject.SetActive(true);
			
			
			
			
			for(int i=0; i<runeStoneMaterials.Length; i++)
			{
				
				// An empty material slot shows its select button, and a filled one shows the stone
				// and records its slot index.
				if(string.IsNullOrEmpty(runeStoneMaterials[i]))
				{
					runeStoneSlotMaterials[i].gameObject.SetActive(false);
					btnSelectedRuneStone_materials[i].gameObject.SetActive(true);
				}
				else
				{
					runeStoneSlotMaterials[i].gameObject.SetActive(true);
					runeStoneSlotMaterials[i].SetData(runeStoneMaterials[i]);
					runeStoneSlotMaterials[i].materialSlotIndex = i;
					filledCount++;
					btnSelectedRuneStone_materials[i].gameObject.SetActive(false);
				}
				
				
			}
			
			
			// A target at level 40 or higher is dropped, so the menu shows an empty target slot
			// and the start button stays disabled.
			if(!string.IsNullOrEmpty(runeStoneTarget))
			{
				int runeStoneLevel = PlayerInfo.GetInstance().GetRuneStoneLevel(runeStoneTarget);
				if(runeStoneLevel >= 40)
				{
					runeStoneTarget = null;
				}
			}
			
			if(string.IsNullOrEmpty(runeStoneTarget))
			{
				runeStoneSlot_target.gameObject.SetActive(false);
				btnSelectedRuneStone_target.gameObject.SetActive(true);
				lblPreviewInfoBefore.text = string.Empty;
				lblPreviewInfoAfter.text = string.Empty;
				lblPreviewName.text = string.Empty;
				lblPreviewExp.text = string.Empty;
				barPreview_after.sliderValue = 0;
				barPreview_before.sliderValue = 0;
				
				previewSlot.pnlRuneStone.gameObject.SetActive(false);
				previewSlot.charSlot.gameObject.SetActive(false);
				previewSlot.pnlGrade.gameObject.SetActive(false);
				previewSlot.lblLevel.text = string.Empty;
			}
			else
			{
				runeStoneSlot_target.gameObject.SetActive(true);
				runeStoneSlot_target.SetData(runeStoneTarget);
				runeStoneSlot_target.targetSlotIndex = 0;
				
				int runeStoneExpPercent = PlayerInfo.GetInstance().GetRuneStoneExpPercent(runeStoneTarget);
				// Percent becomes a 0..1 fill, for example 65 gives 0.65.
				barTargetRuneStoneExp.sliderValue = runeStoneExpPercent * 0.01f;
				lblTargetRuneStoneExp.text = runeStoneExpPercent + "%";
				
				btnSelectedRuneStone_target.gameObject.SetActive(false);
				
				// Preview Slot coding
				previewSlot.SetData(runeStoneTarget);;
				previewSlot.isClickLock = true;
				previewSlot.pnlRuneStone.gameObject.SetActive(true);
				previewSlot.charSlot.gameObject.SetActive(false);

				P_RuneStoneData targetData = epi.GAME_DATA.runeStoneDatas[runeStoneTarget];
				
				string type = targetData.type;
				int exp = targetData.exp;
				lblPreviewName.text = TextDatas.GetInstance().RUNESTONE_NAMES[type];
				
				
				// Experience the materials would add. POWER and SUPER stones give their full exp.
				// Other types give exp scaled by a rate looked up with "EXPRATE_" plus their type
				// from the fifth character on, for example exp 200 at rate 0.5 adds 100. The int
				// cast truncates the result.
				int deltaExp = 0;
				for(int i=0; i<runeStoneMaterials.Length; i++)
				{
					if(!string.IsNullOrEmpty(runeStoneMaterials[i]))
					{
						if(epi.GAME_DATA.runeStoneDatas[runeStoneMaterials[i]].type == "POWER")
						{
							deltaExp += epi.GAME_DATA.runeStoneDatas[runeStoneMaterials[i]].exp;
						}
						else if(epi.GAME_DATA.runeStoneDatas[runeStoneMaterials[i]].type == "SUPER")
						{
							deltaExp += epi.GAME_DATA.runeStoneDatas[runeStoneMaterials[i]].exp;
						}
						else
						{
							int baseExp = epi.GAME_DATA.runeStoneDatas[runeStoneMaterials[i]].exp;
							string typeKey = epi.GAME_DATA.runeStoneDatas[runeStoneMaterials[i]].type.Substring(4);
							float deltaRate = epi.GAME_DATA.runeStoneExpDownRates["EXPRATE_" + typeKey];
							deltaExp += (int)(baseExp * deltaRate);
						}
					}
				}
				
				// Levels before and after adding deltaExp, used to choose the bar fills and the
				// ability texts.
				int beforeLevel = PlayerInfo.GetInstance().GetRuneStoneLevelFromExp(exp);
				exp += deltaExp;
				int afterLevel = PlayerInfo.GetInstance().GetRuneStoneLevelFromExp(exp);
				
				previewSlot.lblLevel.text = string.Empty;
				int afterExpPercent = PlayerInfo.GetInstance().GetRuneStoneExpPercent(exp);
				barPreview_after.sliderValue = afterExpPercent * 0.01f;
				int beforeExpPercent = PlayerInfo.GetInstance().GetRuneStoneExpPercent(runeStoneTarget);

				// 퍼센트 감소 처리.
				if(beforeExpPercent > afterExpPercent)
				{
					// A lower percent after the gain means the level rolled over. The before bar
					// is emptied and the level label gets an NGUI color tag in front.
					beforeExpPercent = 0;
					previewSlot.lblLevel.text += "[FF0000]";
				}

				// When the level rises, the before bar is emptied as well, because its old fill
				// belongs to the lower level.
				if(afterLevel > beforeLevel)
				{
					barPreview_before.sliderValue = 0;
				}
				else
				{
					barPreview_before.sliderValue = beforeExpPercent * 0.01f;
				}

				previewSlot.lblLevel.text += "Lv." + afterLevel.ToString(); 

				// Ability text is asked for at level minus one, so level 1 maps to index 0.
				lblPreviewInfoBefore.text = PlayerInfo.GetInstance().GetRuneStoneAbillityText(runeStoneTarget, (beforeLevel-1));
				lblPreviewInfoAfter.text = PlayerInfo.GetInstance().GetRuneStoneAbillityText(runeStoneTarget, (afterLevel-1));
				
			}
			
		}
		
		// Start is enabled only with a target and at least one material.
		if(filledCount > 0 && !string.IsNullOrEmpty(runeStoneTarget))
		{
			btnStartReinforcement.isEnabled = true;
		}
		else
		{
			btnStartReinforcement.isEnabled = false;
		}
		
		RefreshMyMoneyAndGold();
	}
	
	private IEnumerator RefreshCoroutine()
	{
		List<RuneStoneForList> dataSort = new List<RuneStoneForList>();
		
		if(epi.GAME_DATA.runeStoneDatas != null)
		{						
			foreach(string key in epi.GAME_DATA.runeStoneDatas.Keys)
			{
				// A stone cannot be a target if it is POWER or SUPER, is already a material, or is
				// at level 40 or higher.
				if(pageType == TYPE_LIST_REINFORCEMENT)
				{
					bool isUsed = false;
					
					if(epi.GAME_DATA.runeStoneDatas[key].type == "POWER"
						|| epi.GAME_DATA.runeStoneDatas[key].type == "SUPER"){
							isUsed = true;
					
					}else{
						for(int i=0; i<runeStoneMaterials.Length; i++)
						{
							if(runeStoneMaterials[i] == key)
							{
								isUsed = true;
								break;
							}
						}
					}

					if(PlayerInfo.GetInstance().GetRuneStoneLevelFromExp(epi.GAME_DATA.runeStoneDatas[key].exp) >= 40)
						{
							isUsed = true;
							
						}
					
					if(isUsed == false)
					{
						RuneStoneForList rsdata = new RuneStoneForList(key, epi.GAME_DATA.runeStoneDatas[key]);
						dataSort.Add(rsdata);
					}
				}
				else if(pageType == TYPE_LIST_REINFORCEMENT_MATERIAL)
				{
					
					// A stone cannot be a material if it is equipped on any character, already
					// fills a material slot, or is the current target.
					bool isUsed = false;
					foreach(string key2 in epi.GAME_DATA.localUser.characterData.Keys)
					{
						if(epi.GAME_DATA.localUser.characterData[key2].runeStone == key)
						{
							isUsed = true;
							break;
						}
					}
					
					for(int i=0; i<runeStoneMaterials.Length; i++)
					{
						if(runeStoneMaterials[i] == key)
						{
							isUsed = true;
							break;
						}
					}
					
					if(runeStoneTarget == key)
					{
						isUsed = true;
					}
					
					if(isUsed == false)
					{
						RuneStoneForList rsdata = new RuneStoneForList(key, epi.GAME_DATA.runeStoneDatas[key]);
						dataSort.Add(rsdata);
					}
				}
				else 
				{
					// The full list takes every stone without filtering.
					RuneStoneForList rsdata = new RuneStoneForList(key, epi.GAME_DATA.runeStoneDatas[key]);
					dataSort.Add(rsdata);
				}
				
			}
		}
		
		// Highest sort_exp comes first, and ties go to the higher grade. POWER and SUPER carry -2
		// and -1, so they sort below any stone whose level is zero or more.
		dataSort.Sort(
			delegate(RuneStoneForList g0, RuneStoneForList g1) {
				if(g1.sort_exp == g0.sort_exp){
					return g1.grade.CompareTo(g0.grade);
				}
				return g1.sort_exp.CompareTo(g0.sort_exp);
			}
		);

		bool isExistNextPage = false;
		// nowIndex counts positions on this page, and items before startIndex are skipped.
		// Reaching a sixteenth item sets isExistNextPage and stops the loop. For example, 20
		// stones from startIndex 0 show 0..14 with Next, and from startIndex 15 show 15..19
		// without it.
		int nowIndex = -1;
		for(int i=0; i<dataSort.Count; i++)
		{
			if(startIndex <= i)
			{
				nowIndex++;
				
				if(nowIndex >= MAX_NUM)
				{
					isExistNextPage = true;
					break;
				}
				
				if(slots.Count <= nowIndex)
				{
					// Each missing slot is cloned from slots[0] after a short wait and placed
					// under the same parent.
					yield return new WaitForSeconds(0.01f);
					
					RuneStoneSlot tmpSlot = GameObject.Instantiate(slots[0]) as RuneStoneSlot;
					tmpSlot.gameObject.transform.parent = slots[0].gameObject.transform.parent;
					slots.Add(tmpSlot);
				}
				
				// Five columns 110 apart and rows 115 apart. For example, nowIndex 7 is row 1,
				// column 2, at (-14, 148).
				int row = nowIndex / 5;
				int col = nowIndex % 5;
				
				slots[nowIndex].gameObject.SetActive(true);
				slots[nowIndex].gameObject.transform.localPosition = new Vector3(-234 + col * 110, 263 - row * 115, 0);
				
				slots[nowIndex].SetData(dataSort[i].id);
			}
		}
		
		
		// Prev is shown on every page but the first.
		if(startIndex > 0)
		{
			btnPrev.gameObject.SetActive(true);
		}
		else
		{
			btnPrev.gameObject.SetActive(false);
		}
		
		if(isExistNextPage == true)
		{
			btnNext.gameObject.SetActive(true);
		}
		else
		{
			btnNext.gameObject.SetActive(false);
		}
	}
	
	public void RefreshMyMoneyAndGold()
	{
		moneyViewer.RefreshValues();
		goldViewer.RefreshValues();
	}
	
	/// <summary>
	/// Stores the id in the slot picked by the last material button click; the view is not
	/// refreshed here.
	/// </summary>
	public void SetMaterial(string runeStoneId_p)
	{
		runeStoneMaterials[readyReinforcementSlotNum] = runeStoneId_p;
	}
	
///////////////////////////////////////////////////////////button event///////////////////////////////////////////////////////////////////////
	private void OnPrevPage(GameObject go)
	{
		// Clamped at 0 so the first page is never passed.
		startIndex -= MAX_NUM;
		if(startIndex < 0)
		{
			startIndex = 0;
		}
		
		Refresh(pageType);
	}
	
	private void OnNextPage(GameObject go)
	{
		// No upper bound is applied here; Next is only shown when RefreshCoroutine found more
		// items.
		startIndex += MAX_NUM;
		
		Refresh(pageType);
	}
	

	private void OnGoReinforcement(GameObject go)
	{
		// The whole selection is cleared, so the menu opens with empty slots.
		runeStoneTarget = null;
		for(int i=0; i<runeStoneMaterials.Length; i++)
		{
			runeStoneMaterials[i] = null;
		}
		
		Refresh(TYPE_MENU_REINFORCEMENT);
	}
	
	private void OnGoSelectRuneStone_target(GameObject go)
	{
		// Selection lists always open on their first page.
		startIndex = 0;
		Refresh(TYPE_LIST_REINFORCEMENT);
	}
	
	private void OnGoSelectRuneStone_material(GameObject go)
	{
		startIndex = 0;
		readyReinforcementSlotNum = int.Parse(go.name);
		Refresh(TYPE_LIST_REINFORCEMENT_MATERIAL);
	}
	
	private void OnStartReinforcement(GameObject go)
	{
		string materialsIdsStr = string.Empty;
		
		// Joins the non-empty ids with commas, for example {"a", null, "b", null} gives "a,b".
		for(int i=0; i<runeStoneMaterials.Length; i++)
		{
			if(!string.IsNullOrEmpty(runeStoneMaterials[i]))
			{
				if(materialsIdsStr.Length > 0)
				{
					materialsIdsStr += ",";
				}
				materialsIdsStr += runeStoneMaterials[i];
			}
		}
	
		NetworkManager.GetInstance().SendRuneStoneLevelUp(runeStoneTarget, materialsIdsStr);
	}

	private void OnBuyRuneStone0(GameObject go)
	{
		NetworkManager.GetInstance().SendBuyRuneStone(0);
	}
	
	private void OnBuyRuneStone1(GameObject go)
	{
		NetworkManager.GetInstance().SendBuyRuneStone(1);
	}

	private void OnGoExplore(GameObject go)
	{
		UIManager.GetInstance().popupFindRuneStone.Open();
	}
	
	private void OnCloseSub(GameObject go)
	{
		// Back navigation: the menu returns to the full list, the selection lists return to the
		// menu, and any other page closes the popup.
		if(pageType == TYPE_MENU_REINFORCEMENT)
		{
			Refresh(TYPE_LIST_ALL);
		}
		else if(pageType == TYPE_LIST_REINFORCEMENT || pageType == TYPE_LIST_REINFORCEMENT_MATERIAL)
		{
			Refresh(TYPE_MENU_REINFORCEMENT);
		}
		else
		{
			Close();
		}
	}
	
	
	
	public void StartRefreshFromReinforcement()
	{
		// The mask blocks clicks for the 1.5 seconds the effect plays before the coroutine
		// rebuilds the menu.
		maskClickLock.gameObject.SetActive(true);
		effStartReimforcement.Play();
		StartCoroutine(Co_StartRefreshFromReinforcement());
	}
	
	private IEnumerator Co_StartRefreshFromReinforcement()
	{
		yield return new WaitForSeconds(1.5f);
		popupRuneStoneInfo.Open(runeStoneTarget);
		// A new array clears all four materials while runeStoneTarget is kept; Refresh then drops
		// the target if it reached level 40.
		runeStoneMaterials = new string[4];
		Refresh(UIPopupRuneStoneBack.TYPE_MENU_REINFORCEMENT);
		maskClickLock.gameObject.SetActive(false);
	}
}


/// <summary>
/// Sort entry for one stone. sort_exp holds its level, or -2 for POWER and -1 for SUPER. type keeps
/// the fourth character of the type string, and grade holds the number parsed from the fifth, left
/// at 0 when that character is not a digit.
/// </summary>
class RuneStoneForList{
	public string id;
	public int sort_exp;
	public string type;
	public int grade;
	public P_RuneStoneData data;
	
	public RuneStoneForList(string id_p, P_RuneStoneData serverData_p){
		data = serverData_p;
		
		id = id_p;
		sort_exp = PlayerInfo.GetInstance().GetRuneStoneLevelFromExp(serverData_p.exp);
		if(data.type == "POWER"){
			sort_exp = -2;
		}else if(data.type == "SUPER"){
			sort_exp = -1;
		}

		type = serverData_p.type.Substring(3, 1);
		int.TryParse(serverData_p.type.Substring(4, 1), out grade);
	}
}
