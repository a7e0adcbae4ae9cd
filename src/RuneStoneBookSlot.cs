/*
 * Fills one rune stone book page for a rune kind. It sets the page title, then shows each of the
 * kind's three stones with its ability text, dimming the stones missing from the book data. Last,
 * it builds the list of characters that get a bonus for the kind and shows the bonus as a
 * percentage.
 */
using UnityEngine;
public class RuneStoneBookSlot : MonoBehaviour
{
	public UISprite[] pnlIcons;
	public UISprite[] pnlSelect;
	public UILabel[] lblInfos;
	public UISprite pnlTitle;
	public UILabel lblRuneStoneBonusCharacter;

	public void SetData(string runeStoneKind_p)
	{
		base.gameObject.SetActive(true);
		// Kinds other than RSTA to RSTF leave the title sprite unchanged.
		switch (runeStoneKind_p)
		{
		case "RSTA":
			this.pnlTitle.spriteName = "btn_rstbook_title01";
			break;
		case "RSTB":
			this.pnlTitle.spriteName = "btn_rstbook_title02";
			break;
		case "RSTC":
			this.pnlTitle.spriteName = "btn_rstbook_title03";
			break;
		case "RSTD":
			this.pnlTitle.spriteName = "btn_rstbook_title04";
			break;
		case "RSTE":
			this.pnlTitle.spriteName = "btn_rstbook_title05";
			break;
		case "RSTF":
			this.pnlTitle.spriteName = "btn_rstbook_title06";
			break;
		}
		// The slots are filled in reverse. For kind "RSTA", RSTA1 goes to index 2 and RSTA3 to
		// index 0.
		for (int i = 0; i < 3; i++)
		{
			this.lblInfos[2 - i].text = PlayerInfo.GetInstance().GetRuneStoneAbillityTextByRuneStoneCode(runeStoneKind_p + (i + 1), 39);
			this.pnlIcons[2 - i].spriteName = runeStoneKind_p + (i + 1);
			// Stones present in the rune stone book show at full colour with their select marker.
			// The others are drawn black at 30% alpha.
			if (epi.GAME_DATA.runeStoneBook.ContainsKey(runeStoneKind_p + (i + 1)))
			{
				this.pnlSelect[2 - i].gameObject.SetActive(true);
				this.pnlIcons[2 - i].color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				this.pnlSelect[2 - i].gameObject.SetActive(false);
				this.pnlIcons[2 - i].color = new Color(0f, 0f, 0f, 0.3f);
			}
		}
		string bonusCharacters = string.Empty;
		string charCode = "CHAR1";
		int charIndex = 1;
		float bonusRate = 0f;
		// Scans CHAR1, CHAR2 and onward until the first code missing from the ability table. The
		// check uses only the kind's level-1 code, and bonusRate keeps the value of the last
		// matching character.
		while (PlayerInfo.GetInstance().charAbillityDic.ContainsKey(charCode))
		{
			if (PlayerInfo.GetInstance().charAbillityDic[charCode].runeStoneBonus.ContainsKey(runeStoneKind_p + "1"))
			{
				if (bonusCharacters.Length > 0)
				{
					bonusCharacters += ", ";
				}
				bonusCharacters += TextDatas.GetInstance().CHAR_NAMES[charCode];
				bonusRate = PlayerInfo.GetInstance().charAbillityDic[charCode].runeStoneBonus[runeStoneKind_p + "1"];
			}
			charIndex++;
			charCode = "CHAR" + charIndex;
		}
		// The rate is stored as a fraction, so 0.15 becomes 15 after scaling and rounding. If no
		// character matches, the list is empty and the rate shows 0.
		bonusRate *= 100f;
		this.lblRuneStoneBonusCharacter.text = string.Format(TextDatas.INFO_RUNESTONE_BONUS_CHARACTER, new object[]
		{
			bonusCharacters,
			Mathf.Round(bonusRate).ToString()
		});
	}
}
