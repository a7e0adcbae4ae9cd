/*
 * Runs an eight-slot shop panel where checking a slot buys the item on the spot and unchecking it
 * gives the money back, with counts and selections kept in PlayerPrefs. Slots 0-3 go through
 * PlayerInfo.BuyItem with shop item ids 0, 2, 3 and 1. Slots 4-6 go through
 * BuyLockyPotionItemRhino with the potion keys LP001, LP012 and LP021, and slot 7 uses
 * "DoubleScore" at a fixed 2000. Slots 0-2 are paired with slots 4-6 by an offset of four, so
 * checking one side unchecks and refunds the other. RefreshItemNumberAndCheckBox loads the counts
 * into the labels and hooks up the drag handler, and myDragLogic either pages the panel or turns a
 * still tap into the matching OnActivate call. An empty count label marks an item not owned at the
 * last refresh, and the buy and refund paths key off that.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Works as a singleton. Awake stores the most recently awakened component, and GetInstance returns
/// null until some instance has run Awake.
/// </summary>
public class UINewShopItemSlot : MonoBehaviour {
	private static UINewShopItemSlot instance;

	public UIDraggablePanel itemDraggablePanel;
	public UIDragPanelContents itemDragPanelContents;
	public c_tk2dGameCamera cameraForMenu;
	
	/// <summary>
	/// The checkBox, background and lblItemNum lists are indexed by slot 0-7, so each needs at
	/// least eight entries in that order.
	/// </summary>
	public List<UICheckbox> checkBox;
	public List<UISprite> background;
	public List<UILabel> lblItemNum;
	
	public UIMoneyViewer moneyViewer;

	public UISprite dot1;
	public UISprite dot2;

	/// <summary>
	/// Holds the bought counts by slot, not by PlayerPrefs key. Start creates the array, so
	/// RefreshItemNumberAndCheckBox must not run before Start.
	/// </summary>
	private Xint[] boughtItems;

	/// <summary>
	/// Set while a tap is being resolved in myDragLogic. It is cleared at the end of that path and
	/// again on every refresh.
	/// </summary>
	private bool itemClickLocker = false;

	/// <summary>
	/// These flags are true while scrollAnim1 or scrollAnim2 is still moving. Each one blocks a
	/// drag in the opposite direction from starting the other coroutine.
	/// </summary>
	bool dragMove1 = false;
	bool dragMove2 = false;
	
	public static UINewShopItemSlot GetInstance()
	{
		return instance;	
	}
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{		
		boughtItems = new Xint[8];
	}

	/// <summary>
	/// Only flag 1 counts as checked; any other value, including the 0 that PlayerPrefs.GetInt
	/// returns for a missing key, unchecks the slot.
	/// </summary>
	void ChooseItem(int itemNum, int flag)
	{
		bool check = false;
		
		if( flag == 1 ) check = true;
		
		checkBox[itemNum].isChecked = check;
		
		// The first else belongs to the inner flag test and the second to the slot test. Slots 0-3
		// switch between Shop_background_1 and 2, and slots 4-7 between 3 and 4. For example, slot
		// 5 with flag 1 gets Shop_background_4.
		if( itemNum < 4 )			
			if( flag == 1 ) background[itemNum].spriteName = "Shop_background_2";
			else background[itemNum].spriteName = "Shop_background_1";
		else
			if( flag == 1 ) background[itemNum].spriteName = "Shop_background_4";
			else background[itemNum].spriteName = "Shop_background_3";
	}
	
	/// <summary>
	/// Counts unlocked character keys other than "CHAR1". The result is true if there is at least
	/// one, and false when the dictionary is empty or holds only "CHAR1".
	/// </summary>
	bool hasRelayChar()
	{
		int x = 0;
		PlayerInfo player = PlayerInfo.GetInstance();
		foreach (string charKey in player.unlockCharsDic.Keys)
		{
			if( charKey != "CHAR1" ) 
				x++;
		}
		
		if( x == 0 ) return false;
		
		return true;
	}
	
	/// <summary>
	/// In the status menu, this returns extra selected units and auto-checks owned items. Outside
	/// it, it buys each selected item that has a zero count, or clears the selection when money is
	/// short. Both modes rebuild the labels and refresh the money view.
	/// </summary>
	public void RefreshItemNumberAndCheckBox(bool isStatusMenu = true)
	{
		ShopDatas shopData = ShopDatas.GetInstance();
		PlayerInfo player = PlayerInfo.GetInstance();

		// The keys are read out of order. Slot 1 reads boughtItem2, slot 2 reads boughtItem3 and
		// slot 3 reads boughtItem1, matching the shop item ids that the slots buy.
		boughtItems[0] = PlayerPrefs.GetInt( "boughtItem0" );
		boughtItems[1] = PlayerPrefs.GetInt( "boughtItem2" );
		boughtItems[2] = PlayerPrefs.GetInt( "boughtItem3" );
		boughtItems[3] = PlayerPrefs.GetInt( "boughtItem1" );
		boughtItems[4] = PlayerPrefs.GetInt( "boughtItem4" );
		boughtItems[5] = PlayerPrefs.GetInt( "boughtItem5" );
		boughtItems[6] = PlayerPrefs.GetInt( "boughtItem6" );
		boughtItems[7] = PlayerPrefs.GetInt( "boughtItem7" );
		
		
		// This test runs before the labels are rebuilt, so an empty label means the slot had a
		// zero count at the previous refresh. A slot that is still selected and now counts more
		// than one gets one unit returned through the same calls used on uncheck. Its count is
		// then read again.
		if( isStatusMenu )
		{
			for( int i=0; i<8; i++)
			{
				if( lblItemNum[i].text == string.Empty && PlayerPrefs.GetInt( "item" + i.ToString() + "Selected" ) == 1 && boughtItems[i] > 1 )
				{
					switch(i)
					{
						case 0:
							player.BuyItem(0, -1, -shopData.shopItems[0].cost_money, 0);
							boughtItems[0] = PlayerPrefs.GetInt( "boughtItem" + 0 );
							break;
						case 1:
							player.BuyItem(2, -1, -shopData.shopItems[2].cost_money, 0);
							boughtItems[1] = PlayerPrefs.GetInt( "boughtItem" + 2 );
							break;
						case 2:
							player.BuyItem(3, -1, -shopData.shopItems[3].cost_money, 0);
							boughtItems[2] = PlayerPrefs.GetInt( "boughtItem" + 3 );
							break;
						case 3:
							player.BuyItem(1, -1, -shopData.shopItems[1].cost_money, 0);
							boughtItems[3] = PlayerPrefs.GetInt( "boughtItem" + 1 );
							break;
						case 4:
							// For potions, the price is added back to player.money directly before
							// BuyLockyPotionItemRhino(-1) is called with the reserved key.
							player.money = player.money + player.luckyPotionDatas["LP001"].money;
							player.reserveluckyPotion = "LP001";
							player.BuyLockyPotionItemRhino(-1);	
							boughtItems[4] = PlayerPrefs.GetInt( "boughtItem" + 4 );
							break;
						case 5:
							player.money = player.money + player.luckyPotionDatas["LP012"].money;
							player.reserveluckyPotion = "LP012";
							player.BuyLockyPotionItemRhino(-1);	
							boughtItems[5] = PlayerPrefs.GetInt( "boughtItem" + 5 );
							break;
						case 6:
							player.money = player.money + player.luckyPotionDatas["LP021"].money;
							player.reserveluckyPotion = "LP021";
							player.BuyLockyPotionItemRhino(-1);	
							boughtItems[6] = PlayerPrefs.GetInt( "boughtItem" + 6 );
							break;
						case 7:
							// Slot 7 has no entry in luckyPotionDatas, so the fixed 2000 price is
							// returned here.
							player.money = player.money + 2000;
							player.reserveluckyPotion = "DoubleScore";
							player.BuyLockyPotionItemRhino(-1);	
							boughtItems[7] = PlayerPrefs.GetInt( "boughtItem" + 7 );
							break;
						default:
							break;
					}
				}
			}
		}
		
		Debug.Log("item1=" + boughtItems[0] + ",item2=" + boughtItems[1] + ",item3=" + boughtItems[2] + ",item4=" + boughtItems[3] + ",item5=" + boughtItems[4] + ",item6=" + boughtItems[5] + ",item7=" + boughtItems[6] + ",item8=" + boughtItems[7]  );
		// Sets the label text from the count: 0 gives an empty label, 57 gives "57", and 100 or
		// more gives "99+".
		for( int i=0; i<8; i++)
		{
			if( boughtItems[i] == 0 )
				lblItemNum[i].text = string.Empty;
			else if(boughtItems[i] < 100 )
				lblItemNum[i].text = boughtItems[i].ToString();
			else lblItemNum[i].text = "99+";
		}
		
		
		// The labels were just rebuilt, so an empty label here means a count of 0 and the
		// boughtItems[i] < 2 test always holds.
		if( !isStatusMenu )
		{
			for( int i=0; i<8; i++)
			{
				// A selected slot with nothing owned is bought now if player.money is at least the
				// price; equal money is enough. Otherwise its saved selection is cleared. Counts
				// and labels are not re-read after these purchases, so the label stays empty and a
				// later uncheck refunds the unit.
				if( lblItemNum[i].text == string.Empty && PlayerPrefs.GetInt( "item" + i.ToString() + "Selected" ) == 1 && boughtItems[i] < 2 )
				{
					switch(i)
					{
						case 0:
							if( player.money < shopData.shopItems[0].cost_money )
								PlayerPrefs.SetInt( "item0Selected", 0);
							else
							{
								player.BuyItem(0, 1, shopData.shopItems[0].cost_money, 0);								
							}
							break;
						case 1:
							if( player.money < shopData.shopItems[2].cost_money )
								PlayerPrefs.SetInt( "item1Selected", 0);
							else
							{
								player.BuyItem(2, 1, shopData.shopItems[2].cost_money, 0);								
							}
							break;
						case 2:
							if( player.money < shopData.shopItems[3].cost_money )
								PlayerPrefs.SetInt( "item2Selected", 0);
							else
							{
								player.BuyItem(3, 1, shopData.shopItems[3].cost_money, 0);								
							}
							break;
						case 3:
							if( player.money < shopData.shopItems[1].cost_money )
								PlayerPrefs.SetInt( "item3Selected", 0);
							else
							{
								player.BuyItem(1, 1, shopData.shopItems[1].cost_money, 0);								
							}
							break;
						case 4:
							if( player.money < player.luckyPotionDatas["LP001"].money )
								PlayerPrefs.SetInt( "item4Selected", 0);
							else
							{
								player.reserveluckyPotion = "LP001";
								player.BuyLockyPotionItemRhino(1, true);								
							}
							break;
						case 5:
							if( player.money < player.luckyPotionDatas["LP012"].money )
								PlayerPrefs.SetInt( "item5Selected", 0);
							else
							{
								player.reserveluckyPotion = "LP012";
								player.BuyLockyPotionItemRhino(1, true);								
							}
							break;
						case 6:
							if( player.money < player.luckyPotionDatas["LP021"].money )
								PlayerPrefs.SetInt( "item6Selected", 0);
							else
							{
								player.reserveluckyPotion = "LP021";
								player.BuyLockyPotionItemRhino(1, true);								
							}
							break;
						case 7:
							if( player.money < 2000 )
								PlayerPrefs.SetInt( "item7Selected", 0);
							else
							{
								player.reserveluckyPotion = "DoubleScore";
								player.BuyLockyPotionItemRhino(1, true);								
							}
							break;
						default:
							break;
					}
				}
			}
			
			// Redraws all eight checkboxes and backgrounds from the saved flags, including any
			// flags cleared just above for lack of money.
			for( int i=0; i<8; i++)
			{
				ChooseItem(i, PlayerPrefs.GetInt( "item" + i.ToString() + "Selected" ));
			}
		}
		
		moneyViewer.RefreshValues();
		
		// Each of slots 0-3 that is owned and not selected is checked automatically, unless its
		// paired potion slot is already selected. OnActivate takes the owned path here, so no
		// money changes hands.
		if( isStatusMenu )
		{
			if( lblItemNum[0].text != string.Empty && PlayerPrefs.GetInt( "item0Selected" ) != 1 && PlayerPrefs.GetInt( "item4Selected" ) != 1 )
			{
				OnActivate1(true);
			}
			
			if( lblItemNum[1].text != string.Empty && PlayerPrefs.GetInt( "item1Selected" ) != 1 && PlayerPrefs.GetInt( "item5Selected" ) != 1 )
			{
				OnActivate2(true);
			}
			
			// Slot 2 also needs a character other than "CHAR1", the same rule OnActivate3
			// enforces.
			if( lblItemNum[2].text != string.Empty && PlayerPrefs.GetInt( "item2Selected" ) != 1 
				&& PlayerPrefs.GetInt( "item6Selected" ) != 1 && hasRelayChar() )
			{
				OnActivate3(true);
			}
			
			if( lblItemNum[3].text != string.Empty && PlayerPrefs.GetInt( "item3Selected" ) != 1 )
			{
				OnActivate4(true);
			}						
		}
		
		itemClickLocker = false;
		// Removing the handler before adding it keeps repeated refreshes from subscribing
		// myDragLogic more than once.
		itemDraggablePanel.onDragFinished -= myDragLogic;
		itemDraggablePanel.onDragFinished += myDragLogic;
	}
	
	/// <summary>
	/// Runs when a drag ends. Negative horizontal momentum pages to scroll value 1 and positive
	/// momentum pages to 0, each switching the two dot sprites. Zero momentum with exactly one
	/// touch is treated as a tap.
	/// </summary>
	void myDragLogic()
	{
		if( itemDraggablePanel.currentMomentum.x < 0f )
		{			
			if( !dragMove2 )
			{
				StartCoroutine(scrollAnim1());
				dot1.spriteName = "point3";
				dot2.spriteName = "point4";
			}
			
		}
		else if( itemDraggablePanel.currentMomentum.x > 0f )
		{
			if( !dragMove1 )
			{
				StartCoroutine(scrollAnim2());
				dot1.spriteName = "point1";
				dot2.spriteName = "point2";
			}
		}		
		else if( Input.touchCount == 1 && !itemClickLocker)
		{
			// The drag contents' BoxCollider is switched off for the raycast so the ray can reach
			// the checkbox colliders behind it. The collider is switched back on afterwards.
			itemClickLocker = true;
			
			((BoxCollider)itemDragPanelContents.GetComponent<BoxCollider>()).enabled = false;
			
			RaycastHit hit;
			Ray ray = cameraForMenu.mainCamera.ScreenPointToRay(Input.mousePosition);
			
			// Hit objects are matched by name: "Checkbox1" through "Checkbox8" map to
			// OnActivate1-8, each passed the inverse of the slot's current check state. A miss or
			// any other name changes nothing.
			if( Physics.Raycast(ray, out hit) )
			{
				if( hit.transform.name == "Checkbox1" )
				{
					OnActivate1( !checkBox[0].isChecked );
				}
				else if( hit.transform.name == "Checkbox2" )
				{
					OnActivate2( !checkBox[1].isChecked );
				}
				else if( hit.transform.name == "Checkbox3" )
				{
					OnActivate3( !checkBox[2].isChecked );
				}
				else if( hit.transform.name == "Checkbox4" )
				{
					OnActivate4( !checkBox[3].isChecked );
				}
				else if( hit.transform.name == "Checkbox5" )
				{
					OnActivate5( !checkBox[4].isChecked );
				}
				else if( hit.transform.name == "Checkbox6" )
				{
					OnActivate6( !checkBox[5].isChecked );
				}
				else if( hit.transform.name == "Checkbox7" )
				{
					OnActivate7( !checkBox[6].isChecked );
				}
				else if( hit.transform.name == "Checkbox8" )
				{
					OnActivate8( !checkBox[7].isChecked );
				}
			}
			
			((BoxCollider)itemDragPanelContents.GetComponent<BoxCollider>()).enabled = true;
			// Cleared in the same call that set it, so the next tap is accepted.
			itemClickLocker = false;				
		}
	}
	
	/// <summary>
	/// Eases the scroll value toward 1 and snaps it to exactly 1 once Mathf.Approximately reports
	/// it close enough. If the value is already at 1, the loop never runs and dragMove1 stays
	/// false.
	/// </summary>
	public IEnumerator scrollAnim1()
	{		
		while( !Mathf.Approximately( itemDraggablePanel.horizontalScrollBar.scrollValue, 1f ) )
		{	
			dragMove1 = true;			
			// Each pass closes a tenth of the remaining gap. Starting from 0, the value goes 0.1,
			// 0.19, 0.271, so the gap after n passes is 0.9 to the power n.
			itemDraggablePanel.horizontalScrollBar.scrollValue = Mathf.Lerp(itemDraggablePanel.horizontalScrollBar.scrollValue, 1f, 0.1f);
			yield return new WaitForSeconds(0.01f);
		}
		itemDraggablePanel.horizontalScrollBar.scrollValue = 1f;
		dragMove1 = false;
	}
	
	/// <summary>
	/// Eases the scroll value toward 0 in the same way as scrollAnim1, then snaps to exactly 0 and
	/// clears dragMove2.
	/// </summary>
	public IEnumerator scrollAnim2()
	{
		// Comparing value + 1 with 1 gives a tolerance of the same size as in scrollAnim1.
		// Comparing the value directly with 0 would need it to get within a far smaller tolerance.
		while( !Mathf.Approximately( itemDraggablePanel.horizontalScrollBar.scrollValue + 1f, 1f ) )
		{
			dragMove2 = true;
			itemDraggablePanel.horizontalScrollBar.scrollValue = Mathf.Lerp(itemDraggablePanel.horizontalScrollBar.scrollValue, 0f, 0.1f);
			yield return new WaitForSeconds(0.01f);
		}
		itemDraggablePanel.horizontalScrollBar.scrollValue = 0f;
		dragMove2 = false;
	}
	
	
	/// <summary>
	/// Handles slot 0, shop item 0, which is paired with the LP001 slot 4. Checking it first
	/// unchecks slot 4 and refunds LP001 if that potion was bought on selection. It then buys one
	/// unit if none was owned, or simply marks the slot selected if one was.
	/// </summary>
	public void OnActivate1(bool check)
	{
		PlayerInfo player = PlayerInfo.GetInstance();
		ShopDatas shopData = ShopDatas.GetInstance();
		int num = 0;
		if( check )
		{
			if( checkBox[num+4].isChecked )
			{
				ChooseItem(num+4, 0);
				PlayerPrefs.SetInt( "item"+  (num+4).ToString() + "Selected", 0);
								
				// A refund only happens when the label is empty, meaning the unit came from this
				// selection and not from stock shown at the last refresh.
				if( lblItemNum[num+4].text == string.Empty && PlayerPrefs.GetInt( "boughtItem4" ) > 0 )
				{
					player.money = player.money + player.luckyPotionDatas["LP001"].money;
					player.reserveluckyPotion = "LP001";
					player.BuyLockyPotionItemRhino(-1);
					
					moneyViewer.RefreshValues();
				}
			}
			
			if( lblItemNum[num].text == string.Empty )
			{
				// If money is short, the slot stays unchecked and a popup offers the money shop.
				// Money exactly equal to the price goes on to the purchase.
				if( player.money < shopData.shopItems[0].cost_money )
				{
					ChooseItem(num, 0);
					PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
					UISystemPopup.OpenPopup( TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoMoneyShop );
				}
				else
				{
					ChooseItem(num, 1);
					PlayerPrefs.SetInt( "item"+ num + "Selected", 1);
					player.BuyItem(0, 1, shopData.shopItems[0].cost_money, 0);	
					moneyViewer.RefreshValues();
				}
			}
			else
			{
				ChooseItem(num, 1);
				PlayerPrefs.SetInt("item"+ num + "Selected", 1);
			}
		}
		else
		{
			ChooseItem(num, 0);
			PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
			
			// Unchecking reverses the buy from selection by calling BuyItem with a count of -1 and
			// the negated price. Items already owned are only deselected.
			if( lblItemNum[num].text == string.Empty && PlayerPrefs.GetInt( "boughtItem0" ) > 0 )
			{
				player.BuyItem(0, -1, -shopData.shopItems[0].cost_money, 0);
				moneyViewer.RefreshValues();
			}
		}
	}
	
	/// <summary>
	/// Works like OnActivate1 for slot 1, shop item 2 and key boughtItem2, paired with the LP012
	/// slot 5.
	/// </summary>
	public void OnActivate2(bool check)
	{
		int num = 1;
		PlayerInfo player = PlayerInfo.GetInstance();
		ShopDatas shopData = ShopDatas.GetInstance();

		if( check )
		{
			if( checkBox[num+4].isChecked )
			{
				ChooseItem(num+4, 0);
				PlayerPrefs.SetInt( "item"+ (num+4).ToString() + "Selected", 0);
				
				if( lblItemNum[num+4].text == string.Empty && PlayerPrefs.GetInt( "boughtItem5" ) > 0 )
				{
					player.money = player.money + player.luckyPotionDatas["LP012"].money;
					player.reserveluckyPotion = "LP012";
					player.BuyLockyPotionItemRhino(-1);		
					
					moneyViewer.RefreshValues();
				}
			}
			
			if( lblItemNum[num].text == string.Empty )
			{
				if( player.money < shopData.shopItems[2].cost_money )
				{
					ChooseItem(num, 0);
					PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
					UISystemPopup.OpenPopup( TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoMoneyShop );
				}
				else
				{
					ChooseItem(num, 1);
					PlayerPrefs.SetInt( "item"+ num + "Selected", 1);
					player.BuyItem(2, 1, shopData.shopItems[2].cost_money, 0);	
					moneyViewer.RefreshValues();
				}
			}
			else
			{
				ChooseItem(num, 1);
				PlayerPrefs.SetInt( "item"+ num + "Selected", 1);
			}
		}
		else
		{
			ChooseItem(num, 0);
			PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
			
			if(  lblItemNum[num].text == string.Empty && PlayerPrefs.GetInt( "boughtItem2" ) > 0 )
			{
				player.BuyItem(2, -1, -shopData.shopItems[2].cost_money, 0);	
				moneyViewer.RefreshValues();
			}
		}
	}
	
	/// <summary>
	/// Works like OnActivate1 for slot 2, shop item 3 and key boughtItem3, paired with the LP021
	/// slot 6, with an added character check.
	/// </summary>
	public void OnActivate3(bool check)
	{
		PlayerInfo player = PlayerInfo.GetInstance();
		ShopDatas shopData = ShopDatas.GetInstance();

		int num = 2;
		if( check )
		{
			if( checkBox[num+4].isChecked )
			{
				ChooseItem(num+4, 0);
				PlayerPrefs.SetInt( "item"+ (num+4).ToString() + "Selected", 0);
				
				if( lblItemNum[num+4].text == string.Empty && PlayerPrefs.GetInt( "boughtItem6" ) > 0 )
				{
					player.money = player.money + player.luckyPotionDatas["LP021"].money;
					player.reserveluckyPotion = "LP021";
					player.BuyLockyPotionItemRhino(-1);
					
					moneyViewer.RefreshValues();
				}
			}
			
			// The paired potion slot is cleared before this check, so a player without another
			// character loses that selection too. The slot is then left unchecked and a notice
			// popup is shown.
			if( !hasRelayChar() )
			{
				ChooseItem(num, 0);
				PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
				UISystemPopup.OpenPopup( string.Empty, TextDatas.NOTICE_RELAY_RULE, "ok" );	
			}
			else if( lblItemNum[num].text == string.Empty )
			{
				if( player.money < shopData.shopItems[3].cost_money )
				{
					ChooseItem(num, 0);
					PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
					UISystemPopup.OpenPopup( TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoMoneyShop );
				}
				else
				{
					ChooseItem(num, 1);
					PlayerPrefs.SetInt( "item"+ num + "Selected", 1);
					player.BuyItem(3, 1, shopData.shopItems[3].cost_money, 0);	
					moneyViewer.RefreshValues();
				}
			}
			else
			{
				ChooseItem(num, 1);
				PlayerPrefs.SetInt( "item"+ num + "Selected", 1);
			}
		}
		else
		{
			ChooseItem(num, 0);
			PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
			
			if( lblItemNum[num].text == string.Empty && PlayerPrefs.GetInt( "boughtItem3" ) > 0 )
			{
				player.BuyItem(3, -1, -shopData.shopItems[3].cost_money, 0);			
				moneyViewer.RefreshValues();
			}
		}
	}
	
	/// <summary>
	/// Handles slot 3, shop item 1, using the same buy and refund pattern. It has no paired slot,
	/// so nothing else is unchecked.
	/// </summary>
	public void OnActivate4(bool check)
	{
		PlayerInfo player = PlayerInfo.GetInstance();
		ShopDatas shopData = ShopDatas.GetInstance();

		int num = 3;
		if( check )
		{
			if( lblItemNum[num].text == string.Empty )
			{
				if( player.money < shopData.shopItems[1].cost_money )
				{
					ChooseItem(num, 0);
					PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
					UISystemPopup.OpenPopup( TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoMoneyShop );
				}
				else
				{
					ChooseItem(num, 1);
					PlayerPrefs.SetInt( "item"+ num + "Selected", 1);
					player.BuyItem(1, 1, shopData.shopItems[1].cost_money, 0);	
					moneyViewer.RefreshValues();
				}
			}
			else
			{
				ChooseItem(num, 1);
				PlayerPrefs.SetInt( "item"+ num + "Selected", 1);
			}
		}
		else
		{
			ChooseItem(num, 0);
			PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
			
			if( lblItemNum[num].text == string.Empty && PlayerPrefs.GetInt( "boughtItem1" ) > 0 )
			{
				player.BuyItem(1, -1, -shopData.shopItems[1].cost_money, 0);	
				moneyViewer.RefreshValues();
			}
			
		}
		
	}
	
	/// <summary>
	/// Handles the LP001 potion slot 4, paired with slot 0. Checking it unchecks slot 0 and refunds
	/// that item if it was bought on selection. Buying sets reserveluckyPotion before calling
	/// BuyLockyPotionItemRhino(1, true).
	/// </summary>
	public void OnActivate5(bool check)
	{
		PlayerInfo player = PlayerInfo.GetInstance();
		ShopDatas shopData = ShopDatas.GetInstance();

		int num = 4;
		
		if( check )
		{
			if( checkBox[num-4].isChecked )
			{
				ChooseItem(num-4, 0);
				PlayerPrefs.SetInt( "item"+ (num-4).ToString() + "Selected", 0);
				
				if( lblItemNum[num-4].text == string.Empty && PlayerPrefs.GetInt( "boughtItem0" ) > 0 )
				{
					player.BuyItem(0, -1, -shopData.shopItems[0].cost_money, 0);
					moneyViewer.RefreshValues();
				}
			}
			
			if( lblItemNum[num].text == string.Empty )
			{
				if( player.money < player.luckyPotionDatas["LP001"].money )
				{
					ChooseItem(num, 0);
					PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
					UISystemPopup.OpenPopup( TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoMoneyShop );
				}
				else
				{
					ChooseItem(num, 1);
					PlayerPrefs.SetInt( "item"+ num + "Selected", 1);
					player.reserveluckyPotion = "LP001";
					player.BuyLockyPotionItemRhino(1, true);	
					moneyViewer.RefreshValues();
				}
			}
			else
			{
				ChooseItem(num, 1);
				PlayerPrefs.SetInt( "item"+ num + "Selected", 1);
			}
		}
		else
		{
			ChooseItem(num, 0);
			PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
			
			if( lblItemNum[num].text == string.Empty && PlayerPrefs.GetInt( "boughtItem4" ) > 0 )
			{
				player.money = player.money + player.luckyPotionDatas["LP001"].money;
				player.reserveluckyPotion = "LP001";
				player.BuyLockyPotionItemRhino(-1);	
				moneyViewer.RefreshValues();
			}
		}
		
	}
	
	/// <summary>
	/// Works like OnActivate5 for the LP012 slot 5 and key boughtItem5, paired with slot 1 and shop
	/// item 2.
	/// </summary>
	public void OnActivate6(bool check)
	{
		PlayerInfo player = PlayerInfo.GetInstance();
		ShopDatas shopData = ShopDatas.GetInstance();

		int num = 5;
		if( check )
		{
			if( checkBox[num-4].isChecked )
			{
				ChooseItem(num-4, 0);
				PlayerPrefs.SetInt( "item"+ (num-4).ToString() + "Selected", 0);
				
				if( lblItemNum[num-4].text == string.Empty && PlayerPrefs.GetInt( "boughtItem2" ) > 0 )
				{
					player.BuyItem(2, -1, -shopData.shopItems[2].cost_money, 0);	
					moneyViewer.RefreshValues();
				}
			}
				
			if( lblItemNum[num].text == string.Empty )
			{
				if( player.money < player.luckyPotionDatas["LP012"].money )
				{
					ChooseItem(num, 0);
					PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
					UISystemPopup.OpenPopup( TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoMoneyShop );
				}
				else
				{
					ChooseItem(num, 1);
					PlayerPrefs.SetInt( "item"+ num + "Selected", 1);
					player.reserveluckyPotion = "LP012";
					player.BuyLockyPotionItemRhino(1, true);	
					moneyViewer.RefreshValues();
				}
			}
			else
			{
				ChooseItem(num, 1);
				PlayerPrefs.SetInt( "item"+ num + "Selected", 1);
			}
		}
		else
		{
			ChooseItem(num, 0);
			PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
			
			if( lblItemNum[num].text == string.Empty && PlayerPrefs.GetInt( "boughtItem5" ) > 0 )
			{
				player.money = player.money + player.luckyPotionDatas["LP012"].money;
				player.reserveluckyPotion = "LP012";
				player.BuyLockyPotionItemRhino(-1);		
				moneyViewer.RefreshValues();
			}
		}
		
	}
	
	/// <summary>
	/// Works like OnActivate5 for the LP021 slot 6 and key boughtItem6, paired with slot 2 and shop
	/// item 3. It adds the same character check as OnActivate3.
	/// </summary>
	public void OnActivate7(bool check)
	{
		PlayerInfo player = PlayerInfo.GetInstance();
		ShopDatas shopData = ShopDatas.GetInstance();

		int num = 6;
		
		if( check )
		{
			if( checkBox[num-4].isChecked )
			{
				ChooseItem(num-4, 0);
				PlayerPrefs.SetInt( "item"+ (num-4).ToString() + "Selected", 0);
				
				if( lblItemNum[num-4].text == string.Empty && PlayerPrefs.GetInt( "boughtItem3" ) > 0 )
				{
					player.BuyItem(3, -1, -shopData.shopItems[3].cost_money, 0);
					moneyViewer.RefreshValues();
				}
			}
			
			if( !hasRelayChar() )
			{
				ChooseItem(num, 0);
				PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
				UISystemPopup.OpenPopup( string.Empty, TextDatas.NOTICE_RELAY_RULE, "ok" );	
			}
			else if( lblItemNum[num].text == string.Empty )
			{
				if( player.money < player.luckyPotionDatas["LP021"].money )
				{
					ChooseItem(num, 0);
					PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
					UISystemPopup.OpenPopup( TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoMoneyShop );
				}
				else
				{
					ChooseItem(num, 1);
					PlayerPrefs.SetInt( "item"+ num + "Selected", 1);
					player.reserveluckyPotion = "LP021";
					player.BuyLockyPotionItemRhino(1, true);	
					moneyViewer.RefreshValues();
				}
			}
			else
			{
				ChooseItem(num, 1);
				PlayerPrefs.SetInt( "item"+ num + "Selected", 1);
			}
		}
		else
		{
			ChooseItem(num, 0);
			PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
			
			if( lblItemNum[num].text == string.Empty && PlayerPrefs.GetInt( "boughtItem6" ) > 0 )
			{
				player.money = player.money + player.luckyPotionDatas["LP021"].money;
				player.reserveluckyPotion = "LP021";
				player.BuyLockyPotionItemRhino(-1);		
				moneyViewer.RefreshValues();
			}
		}
		
	}
	
	/// <summary>
	/// Handles slot 7 with no paired slot. Its price is the fixed 2000, used both for the money
	/// check and for the refund.
	/// </summary>
	public void OnActivate8(bool check)
	{
		PlayerInfo player = PlayerInfo.GetInstance();
		ShopDatas shopData = ShopDatas.GetInstance();

		int num = 7;
		if( check )
		{
			// 점수 2배 실행
			if( lblItemNum[num].text == string.Empty )
			{
				// Money of exactly 2000 passes this check and completes the purchase.
				if( player.money < 2000 )
				{
					ChooseItem(num, 0);
					PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
					UISystemPopup.OpenPopup( TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoMoneyShop );
				}
				else
				{
					ChooseItem(num, 1);
					PlayerPrefs.SetInt( "item"+ num + "Selected", 1);
					player.reserveluckyPotion = "DoubleScore";
					player.BuyLockyPotionItemRhino(1, true);	
					moneyViewer.RefreshValues();
				}
			}
			else
			{
				ChooseItem(num, 1);
				PlayerPrefs.SetInt( "item"+ num + "Selected", 1);
			}
		}
		else
		{
			ChooseItem(num, 0);
			PlayerPrefs.SetInt( "item"+ num + "Selected", 0);
			
			if( lblItemNum[num].text == string.Empty && PlayerPrefs.GetInt( "boughtItem7" ) > 0 )
			{
				player.money = player.money + 2000;
				player.reserveluckyPotion = "DoubleScore";
				player.BuyLockyPotionItemRhino(-1);	
				moneyViewer.RefreshValues();
			}
		}
		
	}
}
