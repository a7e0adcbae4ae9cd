/*
 * Advertisement popup fed by NetWorkADManager. Open shows it only while the manager's switch reads
 * "1". Unless forced, it shows each ad id once by remembering the last shown id in PlayerPrefs
 * "AD_id". The image comes from the manager's cached texture or, if none is cached yet, from a
 * download coroutine it starts. NoNetWorkOpen instead shows a network message and starts fetching
 * ad info.
 */
using UnityEngine;

public class UIPopupAD : MonoBehaviour {

	public UITexture ADImage;
	public UIButton btnClose;
	public UIButton btnDown;
	public UILabel lblNoNetwork; 
	
	void Start () {
		UIEventListener.Get(btnClose.gameObject).onClick -= OnClose;
		UIEventListener.Get(btnClose.gameObject).onClick += OnClose;
		
		UIEventListener.Get(btnDown.gameObject).onClick -= OnDown;
		UIEventListener.Get(btnDown.gameObject).onClick += OnDown;
	}
	
	public void NoNetWorkOpen() 
	{
	
		gameObject.SetActive(true);
		
		lblNoNetwork.gameObject.SetActive(true);
		
		lblNoNetwork.text = "网络状况不佳,请在房顶试一试...";

		StartCoroutine (NetWorkADManager.GetInstance().GetAD_Info());
					
	}
	
	public void Open (bool isopen) 
	{
	
		lblNoNetwork.gameObject.SetActive(false);

			
		// Plain string comparison, so any value other than "1" leaves the popup untouched.
		if (NetWorkADManager.GetInstance().Show_on_off=="1")
		{

			if (!isopen)
			{
				
				Debug.Log(".........................."+PlayerPrefs.GetInt("AD_id").ToString());
				
				// The stored int is compared as text, so a stored 7 matches Ad_ID "7" and the
				// popup is skipped.
				if (PlayerPrefs.GetInt("AD_id").ToString()==NetWorkADManager.GetInstance().Ad_ID)
				{
		
					return;
		
				}
				
				// int.Parse throws if Ad_ID is not integer text, and that happens before the popup
				// is activated.
				PlayerPrefs.SetInt("AD_id", int.Parse (NetWorkADManager.GetInstance().Ad_ID ));
		

			}
		

			gameObject.SetActive(true);
		
			UIEventListener.Get(btnClose.gameObject).onClick -= OnClose;
			UIEventListener.Get(btnClose.gameObject).onClick += OnClose;
		
			UIEventListener.Get(btnDown.gameObject).onClick -= OnDown;
			UIEventListener.Get(btnDown.gameObject).onClick += OnDown;
			
			// In this branch only the download coroutine is started; ADImage.mainTexture is not
			// assigned here.
			if (NetWorkADManager.GetInstance().ADImage==null){
			
				StartCoroutine (NetWorkADManager.GetInstance().DownADImage());
			}else{
				
				ADImage.mainTexture = NetWorkADManager.GetInstance().ADImage;
			
			}



	
		}

	}
	
	public void OnClose (GameObject go) 
	{
		
		
		gameObject.SetActive(false);

	}
	
	public void OnDown (GameObject go)
	{
			
		// An empty DownUrl makes the button do nothing.
		if(NetWorkADManager.GetInstance().DownUrl!=string.Empty )
		{
		   	   
			Application.OpenURL(NetWorkADManager.GetInstance().DownUrl); 
	   
		} 

	}

	
	
	void Update () {
	
	}
}
