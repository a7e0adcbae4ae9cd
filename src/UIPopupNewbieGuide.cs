/*
 * Runs the newbie guide as a state machine kept in PlayerPrefs. "xinshouyindao_view" selects which
 * guide stage Open shows, and "xinshouyindao_btn" holds the step that the next guide-button tap
 * handles. Start registers the dialogue, trigger and pet buttons and publishes the static
 * instance. OnTriggEvent performs a step's game action, hides that step's TriggerEventView and
 * shows the next one, and bumps PlayerInfo guide counters. OnTriggerDialogue closes the menu or
 * in-game dialogue and branches on the step and on the FirstPet and StartAttackGame flags. Both
 * handlers re-read the step on every tap, so whatever writes it between taps decides the next
 * branch.
 */
using UnityEngine;

public class UIPopupNewbieGuide : MonoBehaviour {
	
	public UIButton [] TriggerEventBtn;
	public GameObject [] TriggerEventView;
	public GameObject RootTriggerventView;
	
	public UIButton [] PetBtn;
	public GameObject [] PetView;
	
	/// <summary>
	/// Set in Start, so GetInstance returns null before this component has started.
	/// </summary>
	public static UIPopupNewbieGuide PopupNewbieGuide;
	
	// 引导按钮一的方框提示 箭头
	public GameObject Tirggerbtn1_Arrow ;
	
	//引导对话按钮
	public UIButton TriggerEventDialogueBtn;
	//游戏模式下引导对话按钮
	public UIButton PlayGameTriggerEventDialogueBtn;
	
	// 引导对话框
	public GameObject DialogueView;
	// 游戏模式下引导对话框
	public GameObject PlayGameDialogueView;
	
	//0个角色对话
	public UILabel lbl_Meun_duihua;
	
	public UILabel lbl_Play_duihua;
	
	
	
	// 判断出发前引导 点歪的话。。。
	private bool _IsDialogueViewOpen ;
 
    public bool IsDialogueViewOpen()
	{
	  return _IsDialogueViewOpen;
	}
	
	public void SetDialogueViewOpen(bool b)
	{
	  _IsDialogueViewOpen =b;
	}
	
 
	public static UIPopupNewbieGuide GetInstance() {
        return UIPopupNewbieGuide.PopupNewbieGuide;
    
	}
	
	void Start () {		
	
		UIEventListener.Get(PlayGameTriggerEventDialogueBtn .gameObject).onClick -= OnTriggerDialogue;
   		UIEventListener.Get(PlayGameTriggerEventDialogueBtn .gameObject).onClick += OnTriggerDialogue;
   		UIEventListener.Get(TriggerEventDialogueBtn .gameObject).onClick -= OnTriggerDialogue;
   		UIEventListener.Get(TriggerEventDialogueBtn .gameObject).onClick += OnTriggerDialogue;
   		
		PopupNewbieGuide=this;
		
		for(int i =0; i<TriggerEventBtn.Length;i++)
		{
		    // Null entries in TriggerEventBtn are skipped, but PetBtn must hold at least two
		    // entries or the lines below throw.
		    if (TriggerEventBtn[i] != null) {
		    UIEventListener.Get(TriggerEventBtn[i] .gameObject).onClick -= OnTriggEvent;
   		    UIEventListener.Get(TriggerEventBtn[i] .gameObject).onClick += OnTriggEvent;
   		    }
			
		}
		
		UIEventListener.Get(PetBtn[0] .gameObject).onClick -= OnPet1;
   		UIEventListener.Get(PetBtn[0] .gameObject).onClick += OnPet1;
		
		UIEventListener.Get(PetBtn[1] .gameObject).onClick -= OnPet2;
   		UIEventListener.Get(PetBtn[1] .gameObject).onClick += OnPet2;
	}
     
    private void OnPet1 (GameObject go)
    {
    		
    		PetView[0].SetActive(false);
    		
    		// Forwards the pet button itself as the sender of the change-pet popup's buy handler.
    		UIManager.GetInstance ().popupChangePet.OnBtnBuyPet( PetBtn[0].gameObject);
    		
    	
    }
    
    private void OnPet2 (GameObject go)
    {
    	     		
    		  	// Writes FirstPet = 3, a value OnTriggerDialogue's FirstPet == 1 check no longer
    		  	// matches.
    		  	PlayerPrefs.SetInt("FirstPet", 3);
    		
    		    PetView[1].SetActive(false);
    		    
    		    // The flag is cleared before Init, and the price label reads petPrice only after
    		    // Init has run.
    		    ShopDatas.GetInstance ().bAlreadyLoad=false;
        		ShopDatas.GetInstance ().Init ();
        		
        		UIManager.GetInstance ().popupChangePet.lblNeedMoney.text = UIManager.GetCommaScore((int) ShopDatas.GetInstance ().petPrice);
        		
        		UIManager.GetInstance ().popupChangePet.OnBtnPopupSelect(go);
    		
    		
    	
    }
    
    
    private void OnTriggerDialogue(GameObject go)
    {
    		

    	 int xinshouyindao_btn =PlayerPrefs.GetInt("xinshouyindao_btn");
    	 int PetFirst= 	PlayerPrefs.GetInt("FirstPet");
    	 int GameStartAttack= 	PlayerPrefs.GetInt("StartAttackGame");
    		
    		// An active DialogueView means the main-menu dialogue is being dismissed; otherwise
    		// the tap came from the in-game dialogue.
    		if (DialogueView.activeSelf)
    		{

    		
    		if(GameStartAttack==1)
    		{
    			
    				UIManager.GetInstance ().newbieAttack.Open (  );
    				
    				// Moving StartAttackGame from 1 to 2 makes the attack guide open only once.
    				PlayerPrefs.SetInt("StartAttackGame",2);
    		    
    		    }
    		    
    		
    			if (PetFirst==1)
    		    {
    		    	DialogueView.SetActive(false);
    		    		
    		    	_IsDialogueViewOpen=false;		
							
    		    	// FirstPet moves from 1 to 2 after the first pet view is shown, so this branch
    		    	// also fires only once.
    		    	GetInstance().PetView[0].SetActive(true);
    		    	
    		    		PlayerPrefs.SetInt("FirstPet",2);
    		    	
    		    }
    		    
    		    // Step 1 re-enters Open, which re-reads the stage; steps 10 to 14 show view index
    		    // step - 2, for example 10 shows view 8 and 14 shows view 12.
    		    if (xinshouyindao_btn==1)
    		   	{
    		    	//出发前引导
				   Open ();
				   
			   	}  
        		else if(xinshouyindao_btn==10)
	    		 {

	    	
	            	TriggerEventView[8].SetActive(true);
	    		
	    		
	            }
        	
        		else if(xinshouyindao_btn==11)
	   			 {

	    	
	            	TriggerEventView[9].SetActive(true);
	    		
	    		
	            }else if(xinshouyindao_btn==12)
	   			 {


	    	
	            	TriggerEventView[10].SetActive(true);
	    		
	    		
	            }else if(xinshouyindao_btn==13)
	   			 {
	    	
	                TriggerEventView[11].SetActive(true);
	    	
	            }
	            else if(xinshouyindao_btn==14)
	   			 {
	    	
	                TriggerEventView[12].SetActive(true);
	    	
	            }
    		
    		    // The menu dialogue closes whatever the step, including steps with no branch
    		    // above.
    		    DialogueView.SetActive(false);
    		    _IsDialogueViewOpen=false;
    		    
    		    
    		    
    		    
    		    
			}else
			{
		     	// In the in-game dialogue only steps 4 and 5 show a next view (views 2 and 3);
		     	// other steps just close it.
		     	PlayGameDialogueView.SetActive(false);
		     	///出发后引导
			    if(xinshouyindao_btn==4)
	    		{

	    	
	            	TriggerEventView[2].SetActive(true);
	    		
	    		
	            }else if(xinshouyindao_btn==5)
	   			 {
	    	
	                TriggerEventView[3].SetActive(true);
	    	
	            }
			
			}
	    	
    	
    }
    
       public void Open (  )
	{

        RootTriggerventView.SetActive(true);

		// Stage 0 opens the start dialogue. Stage 1 sets step 1, stage 2 step 3, stage 3 step 8,
		// and stages 4 or 5 step 10, each showing its view. Any other value, such as the -1
		// written at step 14, shows only the root.
		int newbieguide_loc =PlayerPrefs.GetInt("xinshouyindao_view");
	  	
	  	if (newbieguide_loc==0)
	  	{
	  		 	//开场对话
	  			DialogueView.SetActive(true);
	  			
	  			_IsDialogueViewOpen=true;

	  			PlayerInfo.GetInstance().AddNewbieGuideButtonNumber();

				PlayerInfo.GetInstance().AddNewbieGuideViewNumber();
				
				//首页出发对话
				lbl_Meun_duihua.text="出发前使用[ff0000]超级道具[-],一起体验飞一般的感觉 ~~"; 
	  			
		 }else if(newbieguide_loc==1)
		 
		 {
		     
		     PlayerPrefs.SetInt("xinshouyindao_btn",1);
		 	 // For stage 1 this is view index 0.
		 	 TriggerEventView[newbieguide_loc-1].SetActive (true);
		 	 //箭头指示
		 	 Tirggerbtn1_Arrow.SetActive (true);
		 	 //超级道具开启
			 TriggerEventBtn[0].gameObject.SetActive(true);
			 

		 }else if(newbieguide_loc==2)
		 
		 {
		 	
		 	        PlayerPrefs.SetInt("xinshouyindao_btn",3);
		 	        TriggerEventView[newbieguide_loc-1].SetActive (true);
		 	 
		 }else if(newbieguide_loc==3)
		 
		 {
		 	
		 			TriggerEventView[6].gameObject .SetActive(true);
		 			PlayerPrefs.SetInt("xinshouyindao_btn",8);
		 
		 }else if(newbieguide_loc==4||newbieguide_loc==5)
		 
		 {
		 	
		 			
		 			TriggerEventView[8].gameObject .SetActive(true);
		 			PlayerPrefs.SetInt("xinshouyindao_btn",10);
		 
		 }
   

       
      
	}
	
	void Update () {		
	
	   

	}
	
	/// <summary>
	/// Called by name through Invoke 0.5 s after step 1, after the scroll animation has started;
	/// renaming the method breaks that call without a compile error.
	/// </summary>
	private void SlideWaitfor()
	{
						
		PlayerInfo.GetInstance().AddNewbieGuideButtonNumber();
		
		TriggerEventBtn[1].gameObject .SetActive(true);

	}

    private void OnTriggEvent(GameObject go){
   
  		// Steps 9 and values outside 1 to 14 match no branch, so such a tap only logs.
  		int newbieguide_btn =PlayerPrefs.GetInt("xinshouyindao_btn");
  		
  		Debug.Log("xinshouyindao_btn == "+newbieguide_btn);
  		//超级道具界面 设置
  		if(newbieguide_btn==1)
		{
			
			 StartCoroutine (UINewShopItemSlot.GetInstance().scrollAnim1());
			
			 // The button index is step - 1, so step 1 hides button 0.
			 TriggerEventBtn[newbieguide_btn-1].gameObject .SetActive(false);
			 
			 Tirggerbtn1_Arrow.SetActive(false);
			 
			 Invoke("SlideWaitfor",0.5f);
		}
		
		//选择超级道具界面设置
		else if (newbieguide_btn==2)
		{
			 
			 
			 UINewShopItemSlot.GetInstance().OnActivate5(true);
			 
			 TriggerEventBtn[newbieguide_btn-1].gameObject .SetActive(false);
			 
			 int newbieguide_loc =PlayerPrefs.GetInt("xinshouyindao_view");
		  	
		  	 // Step 2 moves from view stage - 1 to view stage; for example stage 1 hides view 0
		  	 // and shows view 1.
		  	 TriggerEventView[newbieguide_loc-1].SetActive (false);
		  	
		  		PlayerInfo.GetInstance().AddNewbieGuideButtonNumber();
		  		
		  	    PlayerInfo.GetInstance().AddNewbieGuideViewNumber();
		  	
		  	 TriggerEventView[newbieguide_loc].SetActive (true);
		
		}else if (newbieguide_btn==3)
		{
				// Game type 0 here, whereas the attack guide view starts games with type 1.
				Player.GameType = 0;
		
				UIManager.GetInstance().StartGame ();
				
				int newbieguide_loc =PlayerPrefs.GetInt("xinshouyindao_view");
		  	
		  		TriggerEventView[newbieguide_loc-1].SetActive (false);

			 	PlayerInfo.GetInstance().AddNewbieGuideButtonNumber();
			
			 	PlayerInfo.GetInstance().AddNewbieGuideViewNumber();
		
		}else if (newbieguide_btn==4)
		{
			
			 UIManager.GetInstance().popupResult.popupBestScore .gameObject.SetActive(false);
			 
			int newbieguide_loc =PlayerPrefs.GetInt("xinshouyindao_view");
		  	
		  	 TriggerEventView[newbieguide_loc-1].SetActive (false);
		  	
		  	PlayerInfo.GetInstance().AddNewbieGuideButtonNumber();
		  	
		  	// The in-game dialogue shown here is later dismissed through OnTriggerDialogue's
		  	// in-game branch.
		  	PlayGameDialogueView.SetActive (true);
		  	lbl_Play_duihua.text="[ff0000]任务[-]完成!!快快领取奖励吧~~";
		  	
		
		}else if (newbieguide_btn==5)
		{

			
			// The guide button stands in as the sender for mission slot 0's reward click.
			UIManager.GetInstance().popupResult.missionSlots[0].OnClickReward(TriggerEventBtn[newbieguide_btn-1].gameObject );
			
			TriggerEventView[3].SetActive(false);
			
		 	PlayerInfo.GetInstance().AddNewbieGuideButtonNumber();
						
			TriggerEventView[4].SetActive(true);	


		}else if (newbieguide_btn==6)
		{
			TriggerEventView[4].SetActive(false);
		 
		   	 UISystemPopup.GetInstance().OnBtnCancel (TriggerEventBtn[newbieguide_btn-1].gameObject);
		   	 
		   	PlayerInfo.GetInstance().AddNewbieGuideButtonNumber();
		   	 
		   	TriggerEventView[5].SetActive(true);	
		
		}else if (newbieguide_btn==7)
		{
			TriggerEventView[5].SetActive(false);
			
		     	UIManager.GetInstance().popupResult.OnSelectReturn (TriggerEventBtn[newbieguide_btn-1].gameObject );
		     	
		     	TriggerEventView[6].SetActive(true);
		     	
		     	PlayerInfo.GetInstance().AddNewbieGuideButtonNumber();
		     	 
		     	
		}else if (newbieguide_btn==8)
		{
		//重试界面引导
		     	TriggerEventView[6].SetActive(false);
		    	// Step 8 starts a trial of vehicle "RIDE22", selects it, refreshes the vehicle and
		    	// menu views and saves local data.
		    	TryOut.GetInstance ().TryVehicleStart ( "RIDE22" );
		    	PlayerInfo _Info = PlayerInfo.GetInstance ();
		    	_Info.SelectVehicle("RIDE22");
		    	
		    	UIManager.GetInstance().popupChangeVehicle.RefreshSelect ();
		    	
		    	 PlayerInfo.GetInstance ().SaveLocalDatas();
		   		UIManager.GetInstance().RefreshMainMenu (true );
		   		//更新载具
		   		UIManager.GetInstance().uiShopPanel.RefreshMyLevel ();
		   		PlayerInfo.GetInstance().AddNewbieGuideButtonNumber();
		   		PlayerInfo.GetInstance().AddNewbieGuideViewNumber();
		     	
		     	// The button counter is bumped twice in this step, once before and once after the
		     	// view counter.
		     	PlayerInfo.GetInstance().AddNewbieGuideButtonNumber();
		   	 	DialogueView.SetActive(true);
		   	 		    
	  			_IsDialogueViewOpen=true;
	  			//主界面角色对话
		   	 	lbl_Meun_duihua.text="哇~很酷的[ff0000]顶级天马[-],还能[ff0000]免费试用[-]，已醉~~";
				
				
		}else if (newbieguide_btn==10)
		{
		    		TriggerEventView[8].SetActive(false);
		    		
			PlayerInfo.GetInstance().AddNewbieGuideButtonNumber();
		
		   	UIManager.GetInstance().popupChangeChartacter.Open ();
					
			// Calling next page twice advances the character popup by two pages.
			UIManager.GetInstance().popupChangeChartacter.OnBtnNextPage (TriggerEventBtn[newbieguide_btn-1].gameObject);

			UIManager.GetInstance().popupChangeChartacter.OnBtnNextPage (TriggerEventBtn[newbieguide_btn-1].gameObject);
			
			DialogueView.SetActive(true);
		   	 		    
	  			_IsDialogueViewOpen=true;
		   	 	lbl_Meun_duihua.text="让我们来帮助[ff0000]黄旋风成长[-]吧!!";
		     

		}else if (newbieguide_btn==11)
		{
					TriggerEventView[9].SetActive(false);
					
					

			PlayerInfo.GetInstance().AddNewbieGuideButtonNumber();

			UIManager.GetInstance().popupChangeChartacter.characterSlots[1].OnClickLevelUp(TriggerEventBtn[newbieguide_btn-1].gameObject );
			
			DialogueView.SetActive(true);
		   	 		    
	  			_IsDialogueViewOpen=true;
		   	 	lbl_Meun_duihua.text="使用金币可提升[ff0000]角色等级[-]和[ff0000]攻击距离[-],小投入,大回报!!";
		   	 	
		   	 	int newbieguide_loc =PlayerPrefs.GetInt("xinshouyindao_view");
		   	 	// At stage 5 the step is forced to 13, written after the counter call so it
		   	 	// replaces any value stored there.
		   	 	if (newbieguide_loc==5)
		   	 	{
		   	 		PlayerPrefs.SetInt("xinshouyindao_btn",13);
		   	 	}

		    	
		}else if (newbieguide_btn==12)
		{
		

		    TriggerEventView[10].SetActive(false);
			PlayerInfo.GetInstance().AddNewbieGuideButtonNumber();
			
			PlayerInfo.GetInstance().AddNewbieGuideViewNumber();
			

			 UIManager.GetInstance().popupLevelup.OnLevelUp(TriggerEventBtn[newbieguide_btn-1].gameObject);
			 
			DialogueView.SetActive(true);
		   	 		    
	  		_IsDialogueViewOpen = true;
			lbl_Meun_duihua.text="刷[ff0000]分[-]刷[ff0000]金币[-]再也不用愁啦啦啦啦~~";
			
		}else if (newbieguide_btn==13)
		{
		    	TriggerEventView[11].SetActive(false);
					
					

					PlayerInfo.GetInstance().AddNewbieGuideButtonNumber();
			
			
				DialogueView.SetActive(true);
		   	 		    
	  			_IsDialogueViewOpen=true;
		   	 	lbl_Meun_duihua.text="[ff0000]一键满级[-]可以帮助角色[ff0000]升到顶级[-]，成为人生大赢家!!!";
		   
					
		}
		else if (newbieguide_btn==14)
		{
		    	TriggerEventView[12].SetActive(false);
					
					

					PlayerInfo.GetInstance().AddNewbieGuideButtonNumber();
					
					// Stage -1 matches no branch in Open, and UIPopupTaskRoot.OnClose only reopens
					// the guide at stage 0, so the guide ends here.
					PlayerPrefs.SetInt("xinshouyindao_view",-1);
					
					UIManager.GetInstance().popup_IAPConfirm.Open ();
		   
					
		}

    }
    
}
