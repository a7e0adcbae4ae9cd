using UnityEngine;

/// <summary>
/// Reward popup of the event panel. UIPopup_EventPanel opens it and fills the labels and shows one
/// of the gold, money or item marks; the close button hides it again.
/// </summary>
public class UIPopupReward : MonoBehaviour
{
	public UIButton btnClose;

	public UILabel NumberID;
	public UILabel RankingText;
	public UILabel RewardNumber;
	public UILabel RewardText;
	public UILabel RewardText1;

	public GameObject GoldOBJ;
	public GameObject MoneyOBJ;
	public GameObject PropOBJ;

	public void Open()
	{
		gameObject.SetActive(true);

		// Removed before adding, so reopening does not attach the handler twice.
		UIEventListener.Get(btnClose.gameObject).onClick -= OnClose;
		UIEventListener.Get(btnClose.gameObject).onClick += OnClose;
	}

	public void OnClose(GameObject go)
	{
		gameObject.SetActive(false);
	}
}
