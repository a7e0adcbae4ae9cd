using System.Collections.Generic;

/// <summary>
/// This week's friend ranking (epi.GAME_DATA.getFriendRanking(): the playing friends and the
/// player, best weekly score first) as RankerData, and the player's place in it. The ranking is
/// taken again whenever the lobby list is redrawn and when the result screen asks how many places
/// the run just finished climbed; the rank-up popup then shows the player and the friend just
/// passed.
/// </summary>
public class RankingManager
{
	private static RankingManager instance;

	public List<RankerData> rankers = new List<RankerData>();

	public static RankingManager GetInstance()
	{
		if (instance == null)
		{
			instance = new RankingManager();
			instance.TakeRanking();
		}
		return instance;
	}

	/// <summary>
	/// Takes the ranking again and redraws the lobby's ranking page.
	/// </summary>
	public void SetDrawRanking(bool isResetPos_p)
	{
		TakeRanking();
		UIManager.GetInstance().RefreshRanking(isResetPos_p);
	}

	void TakeRanking()
	{
		rankers.Clear();
		List<epi.GameUser> users = epi.GAME_DATA.getFriendRanking();
		for (int i = 0; i < users.Count; i++)
		{
			RankerData ranker = new RankerData();
			ranker.userId = users[i].userID;
			ranker.name = users[i].nickname;
			ranker.faceurl = users[i].image_url;
			ranker.rank = i + 1;
			ranker.score = users[i].weekScore;
			rankers.Add(ranker);
		}
	}

	/// <summary>
	/// Places the player has climbed since the ranking was last taken (0 if none); the ranking is
	/// taken again.
	/// </summary>
	public int GetRankUpStep()
	{
		RankerData before = GetMyRankerData();
		TakeRanking();
		RankerData after = GetMyRankerData();
		if (before == null || after == null || after.rank >= before.rank)
		{
			return 0;
		}
		return before.rank - after.rank;
	}

	public RankerData GetMyRankerData()
	{
		return rankers.Find(r => r.userId == epi.GAME_DATA.localUser.userID);
	}

	/// <summary>
	/// The friend right below the player, the one passed last; null if nobody is below.
	/// </summary>
	public RankerData GetMyLoserRankerData()
	{
		RankerData me = GetMyRankerData();
		if (me == null || me.rank >= rankers.Count)
		{
			return null;
		}
		return rankers[me.rank];
	}

	/// <summary>
	/// The players just above and below the player in this week's world ranking. GAME_DATA holds
	/// only last week's world-ranking group, so there is no one to show yet (the result screen
	/// then leaves the rival labels empty).
	/// </summary>
	public RankerData GetMyWorldUp()
	{
		return null;
	}

	public RankerData GetMyWorldDown()
	{
		return null;
	}
}
