/*
 * Shows the completion reward popup for the selected map and credits that map's money each time it
 * opens.
 */
using UnityEngine;

//挑战达人
public class UIPopup_challenge : MonoBehaviour 
{
	public UILabel lbTop;//常规关卡，挑战达人完成获得奖励提示
	public UILabel AddMoney;//挑战完成获得奖励的金额
	public UIButton OKButton;//打开挑战面板，点击过关按钮后，获得对应关卡的金币，显示对话框

	public string[] prompt;
	public string[] Money;
	
	void Start () {
		
		UIEventListener.Get(OKButton.gameObject).onClick -= OnOKButton;
		UIEventListener.Get(OKButton.gameObject).onClick += OnOKButton;
	}
	
	public void Open()
	{
		gameObject.SetActive(true);
		// mapSelect is read as 1-based: map 1 uses index 0 of both prompt and Money.
		int m_Select = PlayerPrefs.GetInt("mapSelect");
		//关卡提示
		lbTop.text = prompt[m_Select - 1];
		//关卡奖励
		AddMoney.text = "+" + Money[m_Select - 1];
		int num = 0;
		// int.TryParse accepts the leading plus sign, so "+500" credits 500; text that fails to
		// parse credits 0.
		int.TryParse(this.AddMoney.text, out num);
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		playerInfo.money += num;
		PlayerInfo.GetInstance().SaveLocalDatas();
		// The map's map_jl_ key is set to 1 only after the money is saved.
		PlayerPrefs.SetInt("map_jl_" + m_Select, 1);
	}
	
	void Update () 
	{
		
	}
	
	public void OnOKButton(GameObject go)
	{
		this.gameObject.SetActive(false);
	}
}
