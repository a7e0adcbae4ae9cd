/*
 * Shows a reward as one icon picked by its code, with an optional quantity label. SetIcon hides
 * every panel and slot first, then fills the quantity label from the value, then switches on the
 * code to show one element. The value can mean a count, a pet id, a character id or a rune type
 * with a count. Codes that start with "http" are treated as an image URL to download. Update keeps
 * a visible pet slot's body stopped.
 */
using System;
using UnityEngine;
public class RewardIcon : MonoBehaviour
{
	public UISprite pnlItemAllSet;
	public UISprite pnlItem0;
	public UISprite pnlItem1;
	public UISprite pnlItem2;
	public UISprite pnlItem3;
	public UISprite pnlIcp0;
	public UISprite pnlIcp1;
	public UISprite pnlPet;
	public UISprite pnlPetPremium;
	public UISprite pnlShoes;
	public UISprite pnlMoney;
	public UISprite pnlGold;
	public AdvertisementImageDownLoader image;
	public PetSlot petSlot;
	public UILabel lblQuentity;
	public CharacterSlot charSlot;
	public VehicleSlot vehicleSlot;
	public RuneStoneSlot runestoneSlot;
	private string iconCode;

	public void SetIcon(string code_p, string value_p)
	{
		this.iconCode = code_p;
		// Everything is hidden first so that switching codes on a reused icon leaves only the new
		// element visible.
		this.pnlItemAllSet.gameObject.SetActive(false);
		this.pnlItem0.gameObject.SetActive(false);
		this.pnlItem1.gameObject.SetActive(false);
		this.pnlItem2.gameObject.SetActive(false);
		this.pnlItem3.gameObject.SetActive(false);
		this.pnlIcp0.gameObject.SetActive(false);
		this.pnlIcp1.gameObject.SetActive(false);
		this.pnlPet.gameObject.SetActive(false);
		this.pnlPetPremium.gameObject.SetActive(false);
		this.pnlShoes.gameObject.SetActive(false);
		this.pnlMoney.gameObject.SetActive(false);
		this.pnlGold.gameObject.SetActive(false);
		this.image.gameObject.SetActive(false);
		this.petSlot.gameObject.SetActive(false);
		// The character, vehicle and rune slots and the quantity label may be unassigned on some
		// prefabs, so they are null-checked. The sprites, the image and the pet slot are not
		// checked.
		if (this.charSlot != null)
		{
			this.charSlot.gameObject.SetActive(false);
		}
		if (this.vehicleSlot != null)
		{
			this.vehicleSlot.gameObject.SetActive(false);
		}
		if (this.runestoneSlot != null)
		{
			this.runestoneSlot.gameObject.SetActive(false);
		}
		if (this.lblQuentity != null)
		{
			int quantity = 0;
			// If parsing fails, quantity stays 0. A value of "3" shows "x3", while "1", "0" or
			// text that isn't a number clears the label.
			int.TryParse(value_p, out quantity);
			if (quantity > 1)
			{
				this.lblQuentity.text = "x" + quantity.ToString();
			}
			else
			{
				this.lblQuentity.text = string.Empty;
			}
		}
		// Some panels are reached by two code spellings. For example, "ITEM0" and "ITM1" both show
		// pnlItem0.
		switch (this.iconCode)
		{
		case "ITEMFULLSET":
			this.pnlItemAllSet.gameObject.SetActive(true);
			break;
		case "MONEY":
			this.pnlMoney.gameObject.SetActive(true);
			break;
		case "LIFE":
			this.pnlShoes.gameObject.SetActive(true);
			break;
		case "GOLD":
			this.pnlGold.gameObject.SetActive(true);
			break;
		case "ITEM0":
		case "ITM1":
			this.pnlItem0.gameObject.SetActive(true);
			break;
		case "ITEM1":
		case "ITM2":
			this.pnlItem1.gameObject.SetActive(true);
			break;
		case "ITEM2":
		case "ITM3":
			this.pnlItem2.gameObject.SetActive(true);
			break;
		case "ITEM3":
		case "ITM4":
			this.pnlItem3.gameObject.SetActive(true);
			break;
		case "ICP1":
			this.pnlIcp0.gameObject.SetActive(true);
			break;
		case "ICP2":
			this.pnlIcp1.gameObject.SetActive(true);
			break;
		case "PET":
			// A value longer than four characters that starts with "PET_" shows that specific pet
			// in a non-clickable slot and clears both count labels. Any other value, including
			// "PET_" alone, shows the generic pet panel.
			if (value_p.Length > 4 && value_p.Substring(0, 4) == "PET_")
			{
				this.petSlot.gameObject.SetActive(true);
				this.petSlot.SetSlotData(value_p);
				this.petSlot.EnableButton(false);
				if (this.petSlot.lblPetNum != null)
				{
					this.petSlot.lblPetNum.text = string.Empty;
				}
				if (this.lblQuentity != null)
				{
					this.lblQuentity.text = string.Empty;
				}
			}
			else
			{
				this.pnlPet.gameObject.SetActive(true);
			}
			break;
		case "PRMPET":
			this.pnlPetPremium.gameObject.SetActive(true);
			break;
		case "CHARACTER":
			if (this.charSlot != null)
			{
				this.charSlot.gameObject.SetActive(true);
				this.charSlot.RefreshIconSmall(value_p, 0);
			}
			break;
		case "RUNE":
			if (this.runestoneSlot != null)
			{
				this.runestoneSlot.gameObject.SetActive(true);
				// The value has the form "type*count". For "RSTA1*3", the icon type is RSTA1 and
				// the label shows "x3". With no '*', the whole value is the type and the label
				// keeps the result of the earlier whole-value parse.
				string[] parts = value_p.Split(new char[]
				{
					'*'
				});
				if (parts.Length == 1)
				{
					this.runestoneSlot.SetDataOnlyIconByType(value_p);
				}
				else
				{
					this.runestoneSlot.SetDataOnlyIconByType(parts[0]);
					int runeCount = Util.GetInt(parts[1]);
					if (runeCount > 1)
					{
						if (this.lblQuentity != null)
						{
							this.lblQuentity.text = "x" + runeCount.ToString();
						}
					}
					else if (this.lblQuentity != null)
					{
						this.lblQuentity.text = string.Empty;
					}
				}
			}
			break;
		default:
			// A code that matches no case and doesn't start with "http" leaves every element
			// hidden.
			if (this.iconCode.Length >= 4 && this.iconCode.Substring(0, 4) == "http")
			{
				this.image.gameObject.SetActive(true);
				this.image.init(this.iconCode);
				this.image.down(this.iconCode);
				// The downloaded image is sized to 94 by 94.
				this.image.SetSize(94f, 94f);
			}
			break;
		}
	}

	/// <summary>
	/// Every frame that the pet slot is shown, Stop is called on its body.
	/// </summary>
	private void Update()
	{
		if (this.petSlot.gameObject.activeInHierarchy)
		{
			this.petSlot.pnlBody.Stop();
		}
	}
}
