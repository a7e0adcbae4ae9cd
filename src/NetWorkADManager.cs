/*
 * Fetches an ad description and image over HTTP with Unity's WWW coroutines and hands them to one
 * of two UIPopupAD panels, depending on whether the scene status is "gameplay". GetAD_Info parses
 * the JSON reply and opens the matching panel. DownADImage downloads the image once and shows a
 * loading panel, which Update hides once a download has run for five seconds or more. Start
 * registers the instance as ADManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class NetWorkADManager : MonoBehaviour {

	public static NetWorkADManager ADManager = null;
	public string AdURL = "http://203.0.113.10:8081/getadinfo";
    public string Show_on_off;
    public string DownUrl;
	public string Ad_ID;
	public string imageurl;
	public static float ADRequestTime;
	public Texture ADImage;
	public static bool ADIsReques;
	public GameObject netLoadingPanel;
	public static NetWorkADManager GetInstance()
	{
		return ADManager;
	}
	
	public JsonData ADjs;
    public UIPopupAD menu_AD;
    public UIPopupAD game_AD;

    // Use this for initialization
	void Start () 
	{
		// GetInstance returns null until this runs, and the AdURL set here replaces the inspector
		// value.
		ADManager = this;
		
		AdURL = "http://203.0.113.20:3085/getadinfo";
	}

	
	public void ShopReques()
	{
		// Ends the loading state by clearing the flag and timer and hiding the panel; it is called
		// on success, on error and by the timeout in Update.
		ADIsReques = false;
		ADRequestTime = 0f;
		netLoadingPanel.SetActive(false);	
	}

	// Update is called once per frame
	void Update () 
	{
		if (ADIsReques == true)
		{
			ADRequestTime += Time.deltaTime;
			if (ADRequestTime >= 5f)
			{
				ADIsReques = false;
				ADRequestTime = 0f;
				netLoadingPanel.SetActive(false);
			}
		}
	}

	public IEnumerator GetAD_Info()
	{
		
		WWW www = new WWW(AdURL);
		// Polls every 0.3 seconds until the request finishes or reports an error.
		while (!www.isDone && www.error == null) 
		{
				yield return new WaitForSeconds(0.3f);	
		}
			
		if (!www.isDone)
		{
			Debug.Log("wwwisdone......................");
		}
		else
		{
			if (www.error == null)
			{
				Debug.Log("AD www == " + www.text);
                JsonData jd_fromWeb = JsonMapper.ToObject(www.text);
				
				string result = jd_fromWeb["result"].ToString();
				
				// Only a result of "1" fills the ad fields and opens a panel; any other value sets
				// Show_on_off to "0".
				if (result == "1")
				{
					ADjs = jd_fromWeb["data"];

					Ad_ID = ADjs["id"].ToString();
					Show_on_off = ADjs["state"].ToString();
                    DownUrl = ADjs["aosdlurl"].ToString();
					imageurl = ADjs["imgurl"].ToString();

                    if(SceneManager.GetInstance().status == "gameplay")
                        game_AD.Open(false);
                    else
                        menu_AD.Open(true);
				}
				else
				{
					Show_on_off = "0";
				}
			}
		}
	}

	public IEnumerator DownADImage()
	{
		// A cached texture skips the download entirely, so the image is fetched at most once per
		// instance.
		if (ADImage == null)
		{
			ADIsReques = true;
			netLoadingPanel.SetActive(true);
			
			
			string url = string.Empty;
			url = "http://203.0.113.20:3085/" + imageurl;
			WWW www = new WWW(url);
			while (!www.isDone && www.error == null) 
			{
				yield return new WaitForSeconds(0.3f);	
			}
			
			if (!www.isDone)
			{
				Debug.Log("wwwisdone......................");
			}
			else if (www.error != null)
			{
				Debug.Log("www error == " + www.error);
				ShopReques();
				UIPopup_EventPanel.GetInstance().popupAD.lblNoNetwork.gameObject.SetActive(true);
				UIPopup_EventPanel.GetInstance().popupAD.lblNoNetwork.text = "网络异常,请重试...";
			}
			else
			{
				ADImage = www.texture;
                if (SceneManager.GetInstance().status == "gameplay")
                {
                    game_AD.ADImage.mainTexture = ADImage;
                }
                else
                {
                    menu_AD.ADImage.mainTexture = ADImage;                    
                }
				ShopReques();
			}
		}
	}
}
