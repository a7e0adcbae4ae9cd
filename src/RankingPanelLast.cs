/*
 * Shows how many rankers the ranking manager holds and opens the invite popup when the invite
 * button is clicked.
 */
using UnityEngine;
public class RankingPanelLast : MonoBehaviour
{
	public UILabel lblrank;
	public UIButton btnInvite;

	private void Start()
	{
		lblrank.text = RankingManager.GetInstance().rankers.Count.ToString();
		// Removing the handler before adding it keeps exactly one subscription.
		UIEventListener.Get(btnInvite.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickInvite);
		UIEventListener.Get(btnInvite.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickInvite);
	}

	private void OnClickInvite(GameObject go)
	{
		UIManager.GetInstance().popupInvite.Open();
	}
}
