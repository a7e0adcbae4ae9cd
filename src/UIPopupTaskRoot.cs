/*
 * Tab container that switches between the mission popup and the achievement popup through two
 * checkboxes. Open wires the listeners, starts on the mission tab, shows the issue icon when
 * UIManager reports a completed achievement, and refreshes the claimed-count label. OnClose resets
 * the tabs to missions and, if the guide is still at stage 0, opens the newbie guide.
 */
using UnityEngine;

public class UIPopupTaskRoot : MonoBehaviour {

	public UICheckbox cbxCateOptions;
    public UICheckbox cbxCateRecords;

	public UIPopupMission popup_mission;
	public UIPopupAchievement popup_Achievement;
	
	public UIButton butClose;
	
	public UISprite Icon_issue;
	
	public UILabel labNumber;
	
	void Start () {

	}
	
	private void OnClickCateOptions(GameObject go)
	{
	    
		popup_mission.Open ();
		popup_Achievement.gameObject.SetActive(false);
		
	}
	
	private void OnClickCateRecords(GameObject go)
	{
       
		popup_mission.gameObject.SetActive(false);
		popup_Achievement .Open ();

	}
	
	/// <summary>
	/// Counts entries whose claim flag equals 1; for example 3 claimed out of 30 entries gives
	/// "(3/30)".
	/// </summary>
	public void SetAchievemenNumber()
	{
	  int index=0;
	  
	   for (int i =0;i< UIPopupAchievement.strAchievementList.Length ;i ++)
	   {
	   		if(PlayerPrefs.GetInt("ISAchievementList"+(i+1)) ==1 )
	   		{
	           			index ++;
			
			}
	   
	   }
	   labNumber .text ="("+index+"/"+UIPopupAchievement .strAchievementList.Length +")" ;

	}

    public void Open()
    {
        gameObject.SetActive(true);
        
        
        UIEventListener.Get(cbxCateOptions.gameObject).onClick -= OnClickCateOptions;
        UIEventListener.Get(cbxCateOptions.gameObject).onClick += OnClickCateOptions;
        UIEventListener.Get(cbxCateRecords.gameObject).onClick -= OnClickCateRecords;
        UIEventListener.Get(cbxCateRecords.gameObject).onClick += OnClickCateRecords;
        UIEventListener.Get(butClose.gameObject).onClick -= OnClose;
        UIEventListener.Get(butClose.gameObject).onClick += OnClose;
    
        popup_mission.Open ();
		popup_Achievement.gameObject.SetActive(false);

		
		Icon_issue.gameObject .SetActive(UIManager.GetInstance ().AchievementComplete());
		
		SetAchievemenNumber();
	
	}
    
    public void OnClose(GameObject go)
    {
    	cbxCateOptions.isChecked = true;
	    cbxCateRecords.isChecked = false;
	    // Check-sprite alphas are set explicitly so the visuals match the reset checkbox state.
	    cbxCateOptions.checkSprite.alpha = 1.0f;
	    cbxCateRecords.checkSprite.alpha = 0.0f;
    	
        gameObject.SetActive(false);
        
        // Requires the key to exist, so a missing key does not open the guide even though GetInt
        // would return 0.
        if (PlayerPrefs.HasKey("xinshouyindao_view")&&PlayerPrefs.GetInt("xinshouyindao_view")==0) {
	 
        	UIPopupNewbieGuide.GetInstance().Open();
        
        
        }
        
    }
}
