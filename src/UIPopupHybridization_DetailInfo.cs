/*
 * Shows a detail popup for one vehicle, identified by its code string. Open stores the code, shows
 * the popup, binds the close button and calls Refresh. Refresh fills the shared vehicleSlot from
 * that code. A vehicle that is not unlocked is drawn as a black silhouette, with a red material
 * hint placed above its info text.
 */
using UnityEngine;
using epi;

public class UIPopupHybridization_DetailInfo : MonoBehaviour
{
	public UIButton btnClose;
	public VehicleSlot vehicleSlot;
	public UISprite pnlTitleGradeBack;

	string _code;

	public void Open (string code_p)
	{
		_code = code_p;
		gameObject.SetActive (true);

		// Removing the handler before adding it keeps repeated Open calls from stacking duplicate
		// OnClose handlers on the same button.
		UIEventListener.Get (btnClose.gameObject).onClick -= OnClose;
		UIEventListener.Get (btnClose.gameObject).onClick += OnClose;

		Refresh ();
	}

	public void Refresh ()
	{
		PlayerInfo info = PlayerInfo.GetInstance ();
		
		vehicleSlot.SetData (_code, false);
		
		//titleGradeBack
		pnlTitleGradeBack.spriteName = "bg_pet_info" + PlayerInfo.GetInstance ().gradeDic [_code];
		
		if (!info.IsUnlockedVehicle (_code)) {
			vehicleSlot.RefreshIcon (_code, 1);
			// The slot is reused, so the black tint set here stays until the unlocked branch
			// resets it to white.
			vehicleSlot.pnlSprite.color = new Color (0f, 0f, 0f, 1f);
			// The price panel is hidden only when both the gold and the money price are zero or
			// below.
			if (ShopDatas.GetInstance ().GetVehiclePrice (_code).gold <= 0 && ShopDatas.GetInstance ().GetVehiclePrice (_code).money <= 0)
				vehicleSlot.pnlPrice.gameObject.SetActive (false);
			
			string temp = string.Empty;
			
			// Codes outside RIDE8 to RIDE19 leave temp empty, which still adds an empty red line.
			switch (_code) {
			case "RIDE8": temp = TextDatas.HYBRID_CHAR_MATERIAL_SKYLION;
				break;
			case "RIDE9": temp = TextDatas.HYBRID_CHAR_MATERIAL_AXEBEAK;
				break;
			case "RIDE10": temp = TextDatas.HYBRID_CHAR_MATERIAL_SMILODON;
				break;
			case "RIDE11": temp = TextDatas.HYBRID_CHAR_MATERIAL_ELK;
				break;
			case "RIDE12": temp = TextDatas.HYBRID_CHAR_MATERIAL_MANTICORE;
				break;
			case "RIDE13": temp = TextDatas.HYBRID_CHAR_MATERIAL_HIPPOGRIFF;
				break;
			case "RIDE14": temp = TextDatas.HYBRID_CHAR_MATERIAL_HELLDOG;
				break;
			case "RIDE15": temp = TextDatas.HYBRID_CHAR_MATERIAL_GOOMIHO;
				break;
			case "RIDE16": temp = TextDatas.HYBRID_CHAR_MATERIAL_BLACKDRAGON;
				break;
			case "RIDE17": temp = TextDatas.HYBRID_CHAR_MATERIAL_BLUEDRAGON;
				break;
			case "RIDE18": temp = TextDatas.HYBRID_CHAR_MATERIAL_BONEDRAGON;
				break;
			case "RIDE19": temp = TextDatas.HYBRID_CHAR_MATERIAL_GREENDRAGON;
				break;
			}
			
			// The [990000] and [-] tags are NGUI colour markup that turns only the hint red; the
			// hint goes before the existing text.
			vehicleSlot.lblInfo.text = "[990000]" + temp + "[-]\n" + vehicleSlot.lblInfo.text;

		} else {
			vehicleSlot.pnlSprite.color = new Color (1f, 1f, 1f, 1f);
		}

	}

	void OnClose (GameObject go)
	{
		gameObject.SetActive (false);
	}


}
