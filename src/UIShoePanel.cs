/*
 * Shows one icon per shoe the player has and hides the rest; for example, three shoes show icons 0
 * to 2.
 */
using UnityEngine;

public class UIShoePanel : MonoBehaviour 
{
	public UILabel lblLeftShoes;
	public GameObject[] shoeIcon = new GameObject[5];
	
	public void RefreshShoes()
	{
		int numShoe = PlayerInfo.GetInstance().totalShoes;
		
		for(int i= 0; i< shoeIcon.Length; i++)
		{
			if( i < numShoe )
			{
				shoeIcon[i].SetActive(true);
			}else{
				shoeIcon[i].SetActive(false);
			}
		}
	}
}
