using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// The ranking event's data, fetched from the event web service beside the ad service
/// (NetWorkADManager). The reply is {"result":"1","data":{...}}; any other result leaves the data
/// as it was. The event panel reads it and is filled (Info) when it arrives; IsEvent and IsVersion
/// of UIPopup_EventPanel say whether the event or its notice changed since the player last looked.
/// </summary>
public class NewEvent
{
	private static NewEvent _instance;
	public static NewEvent GetInstance()
	{
		if (_instance == null)
		{
			_instance = new NewEvent();
		}
		return _instance;
	}

	public string EventURL = "http://203.0.113.20:3085/getevent";

	/// <summary>
	/// The event's number; a new event has a higher one.
	/// </summary>
	public int New_ano;
	/// <summary>
	/// The notice version, one character per part ("111" shows as V1.1.1), and its date.
	/// </summary>
	public string ver = string.Empty;
	public string verTime = string.Empty;
	/// <summary>
	/// The dates of the event, as shown on the panel and on the ranking list.
	/// </summary>
	public string Acdate = string.Empty;
	public string EventTime = string.Empty;
	/// <summary>
	/// This player's draw number.
	/// </summary>
	public string oid = string.Empty;
	/// <summary>
	/// This player's reward: 0 none, 1-5 a prize (1 the first prize of TopEventjd, the others the
	/// second), 29 50 gold, 99 20000 money, 100 items.
	/// </summary>
	public int isreward;
	/// <summary>
	/// This player's place in the ranking.
	/// </summary>
	public int Copyreward;
	/// <summary>
	/// The prizes by place (JSON array of texts).
	/// </summary>
	public JsonData TopEventjd;
	/// <summary>
	/// The winners list (JSON array of {rank, nick, score}); null when there is none.
	/// </summary>
	public JsonData PnlListjd;

	public IEnumerator GetDataInfo(int type_p)
	{
		string url = EventURL + "?type=" + type_p + "&duid=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier);
		WWW www = new WWW(url);
		yield return www;

		if (www.error != null)
		{
			Debug.Log("NewEvent www error == " + www.error);
			yield break;
		}

		JsonData jd = JsonMapper.ToObject(www.text);
		if (jd["result"].ToString() != "1")
		{
			yield break;
		}
		JsonData data = jd["data"];

		New_ano = (int)data["ano"];
		ver = data["ver"].ToString();
		verTime = data["vertime"].ToString();
		Acdate = data["acdate"].ToString();
		EventTime = data["eventtime"].ToString();
		oid = data["oid"].ToString();
		isreward = (int)data["isreward"];
		Copyreward = (int)data["rank"];
		TopEventjd = data["toplist"];
		PnlListjd = data["pnllist"];

		// A money or item prize taken from this event (the panel keeps its number in lin_Event) is
		// not offered again.
		if (isreward > 5 && PlayerPrefs.GetInt("event_Complete") == 1 && PlayerPrefs.GetInt("lin_Event") == New_ano)
		{
			isreward = 0;
		}

		UIPopup_EventPanel.IsEvent = New_ano != PlayerPrefs.GetInt("Event");
		UIPopup_EventPanel.IsVersion = ver != PlayerPrefs.GetString("Version");
		if (UIPopup_EventPanel.GetInstance() != null)
		{
			UIPopup_EventPanel.GetInstance().Info();
		}
	}
}
