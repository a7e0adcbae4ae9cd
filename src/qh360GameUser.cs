/// <summary>
/// One player of the 360 friend ranking, filled from the Android "friendlist" reply (UIPopupResult
/// and UIPopupWorldRank_360) and shown by MyFriendRankPanel. src is "self" for the player's own row.
/// </summary>
public class qh360GameUser
{
	public string qid;
	public string nickname;
	public int score;
	public string phone;
	public int rank;
	public string image_url;
	public string src;
	public bool isPlayedThisGame;
}
