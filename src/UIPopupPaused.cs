/*
 * Pause menu for a running game, where Open sets the buttons and their handlers and each handler
 * puts Time.timeScale back to 1. Resume resumes the music and closes. Go Menu ends the run, saves
 * distance and kill data, and reactivates shop items not yet used. Restart refreshes the shop
 * items and reloads the game.
 */
using UnityEngine;

public class UIPopupPaused : MonoBehaviour 
{
	public UISprite cover;
	public UIButton btnResume;
	public UIButton btnGoMenu;	
	public UIButton btnRestart;
	
	public void Open()
	{
        gameObject.SetActive(true);

        int tutorialCompleted = PlayerPrefs.GetInt("xinshouyindao_view");
        // A positive stored value hides both Go Menu and Restart, and otherwise they are shown;
        // their enabled state is then set by the tutorial step below.
        if (tutorialCompleted > 0)
        {
            btnGoMenu.gameObject.SetActive(false);
            btnRestart.gameObject.SetActive(false);

        }
        else
        {
            btnGoMenu.gameObject.SetActive(true);
            btnRestart.gameObject.SetActive(true);    
        }

        // Each handler is removed before it is added, so repeated opens do not attach it twice.
        UIEventListener.Get(btnResume.gameObject).onClick -= OnSelectResume;
		UIEventListener.Get(btnResume.gameObject).onClick += OnSelectResume;
		UIEventListener.Get(btnGoMenu.gameObject).onClick -= OnSelectGoMenu;
		UIEventListener.Get(btnGoMenu.gameObject).onClick += OnSelectGoMenu;
		UIEventListener.Get(btnRestart.gameObject).onClick -= OnSelectRestart;
		UIEventListener.Get(btnRestart.gameObject).onClick += OnSelectRestart;

        
        if (PlayerInfo.GetInstance().tutorialStep == 0)
        {
            btnGoMenu.isEnabled = false;
            btnRestart.isEnabled = false;
        }
        else
        {
            btnGoMenu.isEnabled = true;
            btnRestart.isEnabled = true;
        }

        PerformanceManager.GetInstance().CheckRoot();
    }
	public void Close()
	{
		gameObject.SetActive(false);
	}
	
	public void OnSelectResume(GameObject go)
	{
        PerformanceManager.GetInstance().CheckRoot();

		Time.timeScale = 1;		
		SoundManager.GetInstance().bgm_play.Resume();
		Close();		
	}
	private void OnSelectGoMenu(GameObject go)
	{	
		// Normal time is restored before the game is ended and the scenes change.
		Time.timeScale = 1;

        Main.GetInstance().isRunLock = true;
        Main.GetInstance().SetEndGame("ranking");
        MarathonData.MapDistanceAccumulate();
        ActivityMonsterKill.SaveMonsterKilledData();
        if (ActivityMonsterKill.isPopupRewardWindow())
        {
            SceneManager.GetInstance().OnShowMonsterKillTip();
        }
		Close();
        //인게임 이행에 따라 적용되지않은 상점아이템 소비수 체크
        UINewShopItemSlot shopItem = UINewShopItemSlot.GetInstance();

        // Each shop slot with a non-empty count label is reactivated unless either of its paired
        // selected flags is 1. The fourth slot checks only one flag.
        if (shopItem.lblItemNum[0].text != string.Empty
            && PlayerPrefs.GetInt("item0Selected") != 1
            && PlayerPrefs.GetInt("item4Selected") != 1)
        {
            shopItem.OnActivate1(true);

        }
        if (shopItem.lblItemNum[1].text != string.Empty
        && PlayerPrefs.GetInt("item1Selected") != 1
        && PlayerPrefs.GetInt("item5Selected") != 1)
        {
            shopItem.OnActivate2(true);
        }

        if (shopItem.lblItemNum[2].text != string.Empty
        && PlayerPrefs.GetInt("item2Selected") != 1
        && PlayerPrefs.GetInt("item6Selected") != 1)
        {
            int cnt=0;
            // Slot three also needs an unlocked character other than CHAR1. Keys {CHAR1} give cnt
            // 0 and skip it, while keys {CHAR1, CHAR2} give cnt 1 and activate it.
            foreach (string key in PlayerInfo.GetInstance().unlockCharsDic.Keys)
            {
                if (key != "CHAR1")
                    cnt++;
            }
            if (cnt != 0)
            {
                shopItem.OnActivate3(true);
            }
        }

        if (shopItem.lblItemNum[3].text != string.Empty
        && PlayerPrefs.GetInt("item3Selected") != 1)
        {
            shopItem.OnActivate4(true);
        }
	}
	private void OnSelectRestart(GameObject go)
	{
		Time.timeScale = 1;
        Main.GetInstance().isRunLock = true;
        UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(false);
        SceneManager.GetInstance().GoGameWithLoading();
		Close();
	}
}
