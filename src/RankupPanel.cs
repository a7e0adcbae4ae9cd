/*
 * Fills one ranker row with the face photo from its URL, the name, the rank and the
 * comma-formatted score.
 */
using UnityEngine;
public class RankupPanel : MonoBehaviour
{
	public PhotoDownLoader face;
	public UILabel lblRank;
	public UILabel lblScore;
	public UILabel lblName;
	public RankerData rankerData;

	public void SetRankerData(RankerData ranker_p)
	{
		this.face.init(ranker_p.faceurl);
		string displayName = ranker_p.name;
		// A name longer than seven characters is cut to its first seven plus "...", so
		// "ABCDEFGHIJ" shows as "ABCDEFG...".
		if (displayName.Length > 7)
		{
			displayName = displayName.Substring(0, 7) + "...";
		}
		this.lblName.text = displayName;
		this.lblRank.text = ranker_p.rank.ToString();
		this.lblScore.text = UIManager.GetCommaScore(ranker_p.score);
	}
}
