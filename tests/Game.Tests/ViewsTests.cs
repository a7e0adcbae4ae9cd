using Xunit;

public class ViewsTests
{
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
}
