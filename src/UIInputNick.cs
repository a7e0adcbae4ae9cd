/*
 * Nickname dialog for the world ranking. OK stores the name locally and posts it through wrp. It
 * then polls every 0.3 seconds until the post succeeds and the ranking reload finishes, and
 * closes, showing an error panel first if the load failed.
 */
using UnityEngine;
using System.Collections;

public class UIInputNick : MonoBehaviour {
	
	public WorldRankingPanel wrp = null;
	public GameObject wrPanel = null;
	public GameObject netLoadingPanel = null;
	public GameObject connectErr = null;
	public UILabel errText = null;
	public UIButton btnClose=null;
	public UIButton btnOK=null;
	public UIInput inputNickName=null;
	
	private const string NET_STATUS_BUSY = "服务器繁忙";
	private const string NET_STATUS_ERROR = "服务器数据错误";

	public void Open()
	{
		this.gameObject.SetActive(true);
		// Removing before adding keeps repeated Open calls from stacking duplicate handlers.
		UIEventListener.Get(btnClose.gameObject).onClick -= OnClickClose;
		UIEventListener.Get(btnClose.gameObject).onClick += OnClickClose;
		
		UIEventListener.Get(btnOK.gameObject).onClick -= OnClickOK;
		UIEventListener.Get(btnOK.gameObject).onClick += OnClickOK;
	}
	
	private void OnClickClose( GameObject go )
	{
		Close();
	}

	private void OnClickOK (GameObject go)
	{
		// 닉네임저장
		PlayerPrefs.SetString("UsingPlayerNick",inputNickName.text);

		// 월드랭킹에 닉네임 등록
		wrp.setNickData();


		StartCoroutine(WaitForNickDataPostOK());
	}
	
	private IEnumerator WaitForNickDataPostOK()
	{
		while ( ! wrp.nickDataPostOK )
			yield return new WaitForSeconds( 0.3f );
		
        wrp.getData();
		StartCoroutine(WaitForDataGetOK());
	}
	
	private IEnumerator WaitForDataGetOK()
	{
		// dataGetOK stays 0 while the load is pending; 2 means busy, 3 means bad data, and any
		// other value closes quietly.
		while ( wrp.dataGetOK == 0 )
			yield return new WaitForSeconds( 0.3f );
		
		if(wrp.dataGetOK == 2)
		{
			connectErr.SetActive(true);
			wrPanel.SetActive(false);
			errText.text = NET_STATUS_BUSY;
			netLoadingPanel.SetActive(false);
			Close();
		}
		else if(wrp.dataGetOK == 3)
		{
			connectErr.SetActive(true);
			wrPanel.SetActive(false);
			errText.text = NET_STATUS_ERROR;
			netLoadingPanel.SetActive(false);
			Close();
		}else{
			Close();
		}
	}

	private void Close()
	{
		// Deactivating the object also stops its running coroutines, so closing mid-wait ends the
		// polling.
		this.gameObject.SetActive(false);
	}
}
