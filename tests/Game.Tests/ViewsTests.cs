using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

public class ViewsTests
{
	static T Child<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	static List<GameObject> ShownRows(listGrid grid)
	{
		return grid.panels.FindAll(p => p.activeSelf);
	}

	// The mailbox list: one row per message, each row writing its own message. The grid has one row
	// in the scene and clones the others.
	[Fact]
	public void MessageListShowsOneRowPerMessage()
	{
		Engine.Reset();
		GameObject popupGo = new GameObject("popupMessage");
		UIPopupMessage popup = popupGo.AddComponent<UIPopupMessage>();
		popup.btnReceiveAll = Child<UIButton>(popupGo, "btnReceiveAll");
		popup.panel = Child<UIDraggablePanel>(popupGo, "panel");
		GameObject gridGo = new GameObject("messageListGrid");
		gridGo.transform.parent = popupGo.transform;
		GameObject rowGo = new GameObject("row");
		rowGo.transform.parent = gridGo.transform;
		MessagePanel row = rowGo.AddComponent<MessagePanel>();
		row.face = Child<PhotoDownLoader>(rowGo, "face");
		row.lblContent = Child<UILabel>(rowGo, "lblContent");
		row.btnReceiveShoes = Child<UIButton>(rowGo, "btnReceiveShoes");
		popup.messageListGrid = gridGo.AddComponent<listGrid>();

		List<MessageData> mails = new List<MessageData>();
		foreach (string from in new[] { "Ann", "Bob", "Cid" })
			mails.Add(new MessageData { name = from, message = "{from} sent shoes", face_url = "" });
		popup.RefreshMassage(mails);

		Assert.Equal(3, popup.messageListGrid.panels.Count);
		List<GameObject> shown = ShownRows(popup.messageListGrid);
		Assert.Equal(3, shown.Count);
		Assert.Equal("Ann sent shoes", shown[0].GetComponent<MessagePanel>().lblContent.text);
		Assert.Equal("Bob sent shoes", shown[1].GetComponent<MessagePanel>().lblContent.text);
		Assert.Equal("Cid sent shoes", shown[2].GetComponent<MessagePanel>().lblContent.text);
		Assert.True(popup.btnReceiveAll.isEnabled);
	}

	// The 360 friend ranking from the Android reply: rows in rank order, the player's own row marked;
	// a later, shorter reply hides the rows it does not need.
	[Fact]
	public void FriendRankingListsThePlayersByRankAndHidesTheRest()
	{
		Engine.Reset();
		GameObject popupGo = new GameObject("popupWorldRank");
		UIPopupWorldRank_360 popup = popupGo.AddComponent<UIPopupWorldRank_360>();
		popup.netLoadingPanel = new GameObject("netLoadingPanel");
		popup.connect360Pnl = new GameObject("connect360Pnl");
		popup.frListPnl = new GameObject("frListPnl");
		GameObject gridGo = new GameObject("myListGrid");
		gridGo.transform.parent = popupGo.transform;
		GameObject rowGo = new GameObject("row");
		rowGo.transform.parent = gridGo.transform;
		MyFriendRankPanel row = rowGo.AddComponent<MyFriendRankPanel>();
		row.background = Child<UISprite>(rowGo, "background");
		row.face = Child<PhotoDownLoader>(rowGo, "face");
		row.lblNick = Child<UILabel>(rowGo, "lblNick");
		row.lblScore = Child<UILabel>(rowGo, "lblScore");
		row.lblRank = Child<UILabel>(rowGo, "lblRank");
		popup.myListGrid = gridGo.AddComponent<FriendListGrid>();

		string json = "{\"data\":{\"self\":{\"rank\":2},\"all\":["
			+ "{\"qid\":\"q1\",\"nick\":\"Ann\",\"score\":\"900\",\"phone\":\"\",\"rank\":1,\"avatar\":\"\"},"
			+ "{\"qid\":\"q2\",\"nick\":\"Me\",\"score\":\"500\",\"phone\":\"\",\"rank\":2,\"avatar\":\"\"},"
			+ "{\"qid\":\"q3\",\"nick\":\"Cid\",\"score\":\"100\",\"phone\":\"\",\"rank\":3,\"avatar\":\"\"}]}}";
		popup.Is360Login(true, json);
		for (int i = 0; i < 40; i++) Engine.Frame();

		List<GameObject> shown = ShownRows(popup.myListGrid);
		Assert.Equal(3, shown.Count);
		string[] nicks = { "Ann", "Me", "Cid" };
		for (int i = 0; i < 3; i++)
		{
			MyFriendRankPanel r = shown[i].GetComponent<MyFriendRankPanel>();
			Assert.Equal(nicks[i], r.lblNick.text);
			Assert.Equal((i + 1).ToString(), r.lblRank.text);
			Assert.Equal(i == 1 ? "bg_ranking_list01" : "bg_ranking_list02", r.background.spriteName);
		}
		Assert.False(popup.netLoadingPanel.activeSelf);

		popup.Is360Login(true, "{\"data\":{\"self\":{\"rank\":1},\"all\":["
			+ "{\"qid\":\"q2\",\"nick\":\"Me\",\"score\":\"500\",\"phone\":\"\",\"rank\":1,\"avatar\":\"\"}]}}");
		for (int i = 0; i < 40; i++) Engine.Frame();

		shown = ShownRows(popup.myListGrid);
		Assert.Single(shown);
		Assert.Equal("Me", shown[0].GetComponent<MyFriendRankPanel>().lblNick.text);
	}

	// After a run the result screen asks how many friends the player passed this week; the rank-up
	// popup shows the friend passed last (the one now right below).
	[Fact]
	public void RankUpStepCountsTheFriendsPassed()
	{
		epi.GAME_DATA.appFriendDic.Clear();
		epi.GAME_DATA.appFriendDic["ann"] = new epi.GameUser { userID = "ann", nickname = "Ann", weekScore = 300 };
		epi.GAME_DATA.appFriendDic["bob"] = new epi.GameUser { userID = "bob", nickname = "Bob", weekScore = 200 };
		epi.GAME_DATA.localUser = new epi.GameUser { userID = "me", nickname = "Me", weekScore = 100 };
		try
		{
			RankingManager.GetInstance().GetRankUpStep();
			Assert.Equal(3, RankingManager.GetInstance().GetMyRankerData().rank);

			epi.GAME_DATA.localUser.weekScore = 350;
			Assert.Equal(2, RankingManager.GetInstance().GetRankUpStep());
			Assert.Equal(1, RankingManager.GetInstance().GetMyRankerData().rank);
			Assert.Equal("Ann", RankingManager.GetInstance().GetMyLoserRankerData().name);
			Assert.Equal(0, RankingManager.GetInstance().GetRankUpStep());
		}
		finally
		{
			epi.GAME_DATA.appFriendDic.Clear();
			epi.GAME_DATA.localUser = new epi.GameUser();
		}
	}

	// Escape on the first screen asks whether to quit: no closes the question, yes quits.
	[Fact]
	public void EscapeOnTheFirstScreenAsksAndYesQuits()
	{
		Engine.Reset();
		LoadScene loadScene = new GameObject("LoadScene").AddComponent<LoadScene>();
		GameObject popupGo = new GameObject("popupGameExit");
		UIPopupGameExit popup = popupGo.AddComponent<UIPopupGameExit>();
		popup.lblContent = Child<UILabel>(popupGo, "lblContent");
		popup.btnYes = Child<UIButton>(popupGo, "btnYes");
		popup.btnNo = Child<UIButton>(popupGo, "btnNo");
		popupGo.SetActive(false);
		loadScene.popupGameExit = popup;
		Engine.Frame();

		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.True(popupGo.activeSelf);
		Assert.Equal(TextDatas.APPLICATION_CLOSE, popup.lblContent.text);

		Assert.True(UICamera.Click(popup.btnNo.gameObject));
		Assert.False(popupGo.activeSelf);
		Assert.False(Engine.QuitRequested);

		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.True(UICamera.Click(popup.btnYes.gameObject));
		Assert.True(Engine.QuitRequested);
	}

	// A notice picture is fetched once: the notice takes the picture's size when it arrives, and
	// another loader of the same address shows it from the pool without asking again.
	[Fact]
	public void PictureIsFetchedOnceAndSizesTheNotice()
	{
		Engine.Reset();
		PhotoDownLoader.downloadInit();
		// The head of a 400x200 PNG: enough for the engine's texture to know its size.
		byte[] png = new byte[33];
		byte[] head = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 1, 144, 0, 0, 0, 200 };
		head.CopyTo(png, 0);
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		int requests = 0;
		using (HttpListener server = new HttpListener())
		{
			server.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.Start();
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						HttpListenerContext ctx = server.GetContext();
						Interlocked.Increment(ref requests);
						ctx.Response.OutputStream.Write(png, 0, png.Length);
						ctx.Response.Close();
					}
				}
				catch (HttpListenerException) { }
				catch (System.ObjectDisposedException) { }
			}) { IsBackground = true }.Start();

			new GameObject("CameraManager").AddComponent<CameraManager>().cameraScale = 1f;
			GameObject noticeGo = new GameObject("notice");
			PhotoDownLoader picture = Child<PhotoDownLoader>(noticeGo, "picture");
			picture.gameObject.AddComponent<UITexture>();
			noticeGo.SetActive(false);
			NoticeDownloader notice = noticeGo.AddComponent<NoticeDownloader>();
			notice.photoDownloader = picture;
			noticeGo.SetActive(true);

			string url = "http://127.0.0.1:" + port + "/notice.png";
			notice.StartDownLoad(url);
			for (int i = 0; i < 200 && picture.GetWidth() == 0f; i++)
			{
				Thread.Sleep(10);
				Engine.Frame();
			}
			Engine.Frame();
			Assert.Equal(new Vector3(400f, 200f, 1f), picture.transform.localScale);

			PhotoDownLoader other = new GameObject("other").AddComponent<PhotoDownLoader>();
			UITexture otherTexture = other.gameObject.AddComponent<UITexture>();
			other.init(url);
			Assert.Equal(400, otherTexture.mainTexture.width);
			Assert.Equal(1, requests);
		}
	}
}
