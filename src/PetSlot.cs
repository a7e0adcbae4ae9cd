/*
 * Drives one pet tile in a pet list or combine popup: a stage background, an animated body sprite,
 * a colored name, a count badge, a selected marker and an issue marker. SetEmpty, SetMySlotData
 * and SetSlotData fill the tile and store the pet in _nowPetData. RefreshIssue, RefreshSelect,
 * ModifyPetCount and the click handler later read that stored pet. A click goes to OnClickSelect,
 * which reads the popup's current mode and either records this pet as the combine target or
 * material, switches mode, or opens the detail view. The pet's type letter chooses the stage
 * sprite, the name color and the name list.
 */
using UnityEngine;

public class PetSlot : MonoBehaviour {
	/// <summary>
	/// Compared against buttonType only when a click arrives in MODE_COMBINE, to decide which pick
	/// list to open.
	/// </summary>
	public const string BUTTON_TYPE_COMBINE_TARGET = "BUTTON_TYPE_COMBINE_TARGET";
	public const string BUTTON_TYPE_COMBINE_MATERIAL = "BUTTON_TYPE_COMBINE_MATERIAL";

	public UISprite				pnlStage;
	public tk2dAnimatedSprite	 pnlBody;
	public UILabel				lblName;
	public UIButton				btnSelectPet;
	public UISprite				pnlSelect;
	public UILabel				lblPetNum;
	public UISprite				pnlIssue;

	/// <summary>
	/// Read only in OnClickSelect under MODE_COMBINE; a value matching neither constant makes such
	/// a click do nothing.
	/// </summary>
	public string buttonType;

	/// <summary>
	/// Null until one of the Set methods runs; SetNone leaves it unchanged, so the previous pet
	/// stays stored after a tile is blanked.
	/// </summary>
	PetData _nowPetData = null;
	/// <summary>
	/// True only after SetMySlotData; copied onto the pet data just before the detail view opens.
	/// </summary>
	bool	bMyPet = false;

	/// <summary>
	/// Shows the issue marker only when leftProductSec is exactly zero; a missing pet or missing
	/// server data hides it.
	/// </summary>
	public void RefreshIssue() {
		if( _nowPetData != null
			&& _nowPetData.serverPetData != null
			&& _nowPetData.serverPetData.leftProductSec == 0) {
			if(pnlIssue != null) {
				pnlIssue.gameObject.SetActive(true);
			}
		} else {
			if(pnlIssue != null) {
				pnlIssue.gameObject.SetActive(false);
			}
		}
	}

	public void EnableButton(bool isEnable_p) {
		if(btnSelectPet != null) {
			btnSelectPet.gameObject.SetActive(isEnable_p);
		}
	}

	/// <summary>
	/// Blanks the tile by hiding every part; unlike the other methods it has no null checks, so
	/// every panel reference must be assigned.
	/// </summary>
	public void SetNone() {
		pnlBody.gameObject.SetActive(false);
		lblPetNum.text = string.Empty;
		btnSelectPet.gameObject.SetActive(false);
		pnlStage.spriteName = "bg_babypet_nSlot01";
		pnlStage.gameObject.SetActive(false);
		pnlIssue.gameObject.SetActive(false);
		pnlSelect.gameObject.SetActive(false);
		lblName.text = string.Empty;
	}

	/// <summary>
	/// Shows a pet as a greyed placeholder: the body is tinted to about 70% brightness at half
	/// alpha and its run clip is frozen, with the rarity coloring still applied.
	/// </summary>
	public void SetEmpty(PetData petData_p) {
		bMyPet = false;
		_nowPetData = petData_p;
		pnlBody.gameObject.SetActive(false);

		if(pnlSelect != null) {
			pnlSelect.gameObject.SetActive(false);
		}

		if(pnlStage != null) {
			pnlStage.spriteName			= "bg_babypet_Slot";

			// The explicit scale is replaced when MakePixelPerfect runs after the sprite name is
			// chosen below.
			pnlStage.transform.localScale	= new Vector3(110f, 111f, 1f);
		}

		if(btnSelectPet != null) {
			// Removing before adding keeps exactly one handler attached, even when the same tile
			// is refilled many times.
			UIEventListener.Get(btnSelectPet.gameObject).onClick -= OnClickSelect;
			UIEventListener.Get(btnSelectPet.gameObject).onClick += OnClickSelect;
			btnSelectPet.isEnabled = true;
		}

		if(lblPetNum != null) {
			lblPetNum.text = string.Empty;
		}

		if(lblName != null) {
			lblName.gameObject.SetActive(true);
		}

		// The letters P, L, S, R and X each choose a sprite and a name list; any other type, null
		// included, falls to the normal case. The pet's index is cast to int and used directly as
		// the position in that name list. Empty tiles use the Slot01 sprite variants, and filled
		// tiles use Slot02.
		switch(_nowPetData.type) {
			case "P":
				if(pnlStage != null) {
					pnlStage.spriteName = "bg_babypet_slSlot01";
				}
				if(lblName!=null) {
					// Name text is wrapped in an NGUI color tag, [RRGGBB] ... [-], so each rarity
					// gets its own color.
					lblName.text =  "[B21010]"+TextDatas.GetInstance().PET_NAMES_SUPERLEGEND[(int)_nowPetData.index]+"[-]";
				}
				break;
			case "L":
				if(pnlStage != null) {
					pnlStage.spriteName = "bg_babypet_lgSlot01";
				}
				if(lblName!=null) {
					lblName.text =  "[9A0101]"+TextDatas.GetInstance().PET_NAMES_LEGEND[(int)_nowPetData.index]+"[-]";
				}
				break;
			case "S":
				if(pnlStage != null) {
					pnlStage.spriteName = "bg_babypet_srSlot01";
				}
				if(lblName!=null) {
					lblName.text =  "[042D6D]"+TextDatas.GetInstance().PET_NAMES_SUPERRARE[(int)_nowPetData.index]+"[-]";
				}
				break;
			case "R":
				if(pnlStage != null) {
					pnlStage.spriteName = "bg_babypet_rSlot01";
				}
				if(lblName!=null) {
					lblName.text =  "[FE3A3B]"+TextDatas.GetInstance().PET_NAMES_RARE[(int)_nowPetData.index]+"[-]";
				}
				break;
			case "X":
				if(pnlStage != null) {
					pnlStage.spriteName = "bg_babypet_xSlot01";
				}
				if(lblName!=null) {
					lblName.text =  "[44EBFF]"+TextDatas.GetInstance().PET_NAMES_LIMITED[(int)_nowPetData.index]+"[-]";
				}
				break;
			default:
				if(pnlStage != null) {
					pnlStage.spriteName = "bg_babypet_nSlot01";
				}
				if(lblName!=null) {
					lblName.text =  "[E0A571]"+TextDatas.GetInstance().PET_NAMES_NORMAL[(int)_nowPetData.index]+"[-]";
				}
				break;
		}
		if(pnlStage != null) {
			pnlStage.MakePixelPerfect();
		}

		if(pnlIssue != null) {
			pnlIssue.gameObject.SetActive(false);

		}
		// The sprite is assigned before the body is activated and its clip is played, so Play runs
		// on the pet's own clips.
		ResourceManager.GetInstance().GetPetSprite(_nowPetData, pnlBody);
		pnlBody.gameObject.SetActive(true);

		Color color = new Color( (1f * 0.7058824f), (1f * 0.7058824f), (1f * 0.7058824f), 0.5f );
		pnlBody.color = color;
		pnlBody.Play("run");
		// Zero fps after Play holds the clip on its current frame, which keeps the placeholder
		// still.
		pnlBody.CurrentClip.fps = 0;

		// Pets flagged isMotionAni get the floating "pet_sky" motion on the body; the others get
		// "stop".
		if(_nowPetData.isMotionAni) {
			pnlBody.animation.Play("pet_sky");
		} else {
			pnlBody.animation.Play("stop");
		}
	}
	
	/// <summary>
	/// Fills the tile with one of the player's own pets at full color, animated at 15 fps, and
	/// looks the pet up by code in PlayerInfo. Unlike SetSlotData it also activates the button and
	/// the stage and marks the slot as the player's own.
	/// </summary>
	public void SetMySlotData( string petCode_p ) {
		bMyPet = true;

		pnlBody.gameObject.SetActive(true);
		btnSelectPet.gameObject.SetActive(true);
		if(lblName != null) {
			lblName.gameObject.SetActive(true);
		}

		if(btnSelectPet != null) {
			UIEventListener.Get(btnSelectPet.gameObject).onClick -= OnClickSelect;
			UIEventListener.Get(btnSelectPet.gameObject).onClick += OnClickSelect;
			btnSelectPet.isEnabled = true;
		}
		pnlStage.gameObject.SetActive(true);

		_nowPetData = PlayerInfo.GetInstance().GetPetData(petCode_p);
		
		// The count badge appears only for two or more copies. For example, a count of 3 shows
		// "3", while a count of 1 leaves the badge blank.
		if( _nowPetData == null
			|| _nowPetData.serverPetData == null
			|| _nowPetData.serverPetData.count <= 1) {

			if(lblPetNum != null) {
				lblPetNum.text = string.Empty;
			}
		} else {
			if(lblPetNum != null) {
				lblPetNum.text = _nowPetData.serverPetData.count.ToString();
			}
		}

		switch(_nowPetData.type) {
			case "P":
				pnlStage.spriteName = "bg_babypet_slSlot02";
				ResourceManager.GetInstance().GetPetSprite(_nowPetData, pnlBody);
				if(lblName != null) {
					lblName.text =  "[BE0D0B]"+TextDatas.GetInstance().PET_NAMES_SUPERLEGEND[(int)_nowPetData.index]+"[-]";
				}
				break;
			case "L":
				if(pnlStage != null) {
					pnlStage.spriteName = "bg_babypet_lgSlot02";
				}
				ResourceManager.GetInstance().GetPetSprite(_nowPetData, pnlBody);
				if(lblName != null) {
					lblName.text =  "[9A0101]"+TextDatas.GetInstance().PET_NAMES_LEGEND[(int)_nowPetData.index]+"[-]";
				}
				break;
			case "S":
				if(pnlStage != null) {
					pnlStage.spriteName = "bg_babypet_srSlot02";
				}
				ResourceManager.GetInstance().GetPetSprite(_nowPetData, pnlBody);
				if(lblName != null) {
					lblName.text =  "[042D6D]"+TextDatas.GetInstance().PET_NAMES_SUPERRARE[(int)_nowPetData.index]+"[-]";
				}
				break;
			case "R":
				if(pnlStage != null) {
					pnlStage.spriteName = "bg_babypet_rSlot02";
				}
				ResourceManager.GetInstance().GetPetSprite(_nowPetData, pnlBody);
				if(lblName != null) {
					lblName.text =  "[FE3A3B]"+TextDatas.GetInstance().PET_NAMES_RARE[(int)_nowPetData.index]+"[-]";
				}
				break;
			case "X":
				if(pnlStage != null) {
					pnlStage.spriteName = "bg_babypet_xSlot02";
				}
				ResourceManager.GetInstance().GetPetSprite(_nowPetData, pnlBody);
				if(lblName != null) {
					lblName.text =  "[44EBFF]"+TextDatas.GetInstance().PET_NAMES_LIMITED[(int)_nowPetData.index]+"[-]";
				}
				break;
			default:
				if(pnlStage != null) {
					pnlStage.spriteName = "bg_babypet_nSlot02";
				}
				ResourceManager.GetInstance().GetPetSprite(_nowPetData, pnlBody);
				if(lblName != null) {
					lblName.text =  "[E0A571]"+TextDatas.GetInstance().PET_NAMES_NORMAL[(int)_nowPetData.index]+"[-]";
				}
				break;
		}
		if(pnlStage != null) {
			pnlStage.MakePixelPerfect();
		}

		Color color = new Color( (1f * 1f), (1f * 1f), (1f * 1f), 1f );
		pnlBody.color = color;
		pnlBody.Play("run");
		pnlBody.CurrentClip.fps = 15f;

		if(pnlIssue != null) {
			pnlIssue.gameObject.SetActive(false);

		}

		if(_nowPetData.isMotionAni) {
			pnlBody.animation.Play("pet_sky");
		} else {
			pnlBody.animation.Play("stop");
		}

		RefreshSelect();
		// Runs after RefreshSelect and hides the selected marker in every case, so own-pet tiles
		// never show it.
		pnlSelect.gameObject.SetActive(false);
	}

	/// <summary>
	/// Same filling as SetMySlotData, but bMyPet is false and the button and stage activity are
	/// left as they were. The selected marker keeps whatever RefreshSelect decides.
	/// </summary>
	public void SetSlotData( string petCode_p ) {
		bMyPet = false;

		pnlBody.gameObject.SetActive(true);
		if(lblName != null) {
			lblName.gameObject.SetActive(true);
		}

		if(btnSelectPet != null) {
			UIEventListener.Get(btnSelectPet.gameObject).onClick -= OnClickSelect;
			UIEventListener.Get(btnSelectPet.gameObject).onClick += OnClickSelect;
			btnSelectPet.isEnabled = true;
		}

		_nowPetData = PlayerInfo.GetInstance().GetPetData(petCode_p);
		
		if( _nowPetData == null
			|| _nowPetData.serverPetData == null
			|| _nowPetData.serverPetData.count <= 1) {

			if(lblPetNum != null) {
				lblPetNum.text = string.Empty;
			}
		} else {
			if(lblPetNum != null) {
				lblPetNum.text = _nowPetData.serverPetData.count.ToString();
			}
		}

		switch(_nowPetData.type) {
			case "P":
				pnlStage.spriteName = "bg_babypet_slSlot02";
				ResourceManager.GetInstance().GetPetSprite(_nowPetData, pnlBody);
				if(lblName != null) {
					lblName.text =  "[BE0D0B]"+TextDatas.GetInstance().PET_NAMES_SUPERLEGEND[(int)_nowPetData.index]+"[-]";
				}
				break;
			case "L":
				if(pnlStage != null) {
					pnlStage.spriteName = "bg_babypet_lgSlot02";
				}
				ResourceManager.GetInstance().GetPetSprite(_nowPetData, pnlBody);
				if(lblName != null) {
					lblName.text =  "[9A0101]"+TextDatas.GetInstance().PET_NAMES_LEGEND[(int)_nowPetData.index]+"[-]";
				}
				break;
			case "S":
				if(pnlStage != null) {
					pnlStage.spriteName = "bg_babypet_srSlot02";
				}
				ResourceManager.GetInstance().GetPetSprite(_nowPetData, pnlBody);
				if(lblName != null) {
					lblName.text =  "[042D6D]"+TextDatas.GetInstance().PET_NAMES_SUPERRARE[(int)_nowPetData.index]+"[-]";
				}
				break;
			case "R":
				if(pnlStage != null) {
					pnlStage.spriteName = "bg_babypet_rSlot02";
				}
				ResourceManager.GetInstance().GetPetSprite(_nowPetData, pnlBody);
				if(lblName != null) {
					lblName.text =  "[FE3A3B]"+TextDatas.GetInstance().PET_NAMES_RARE[(int)_nowPetData.index]+"[-]";
				}
				break;
			case "X":
				if(pnlStage != null) {
					pnlStage.spriteName = "bg_babypet_xSlot02";
				}
				ResourceManager.GetInstance().GetPetSprite(_nowPetData, pnlBody);
				if(lblName != null) {
					lblName.text =  "[44EBFF]"+TextDatas.GetInstance().PET_NAMES_LIMITED[(int)_nowPetData.index]+"[-]";
				}
				break;
			default:
				if(pnlStage != null) {
					pnlStage.spriteName = "bg_babypet_nSlot02";
				}
				ResourceManager.GetInstance().GetPetSprite(_nowPetData, pnlBody);
				if(lblName != null) {
					lblName.text =  "[E0A571]"+TextDatas.GetInstance().PET_NAMES_NORMAL[(int)_nowPetData.index]+"[-]";
				}
				break;
		}
		if(pnlStage != null) {
			pnlStage.MakePixelPerfect();
		}

		Color color = new Color( (1f * 1f), (1f * 1f), (1f * 1f), 1f );
		pnlBody.color = color;
		pnlBody.Play("run");
		pnlBody.CurrentClip.fps = 15f;

		if(pnlIssue != null) {
			pnlIssue.gameObject.SetActive(false);

		}

		if(_nowPetData.isMotionAni) {
			pnlBody.animation.Play("pet_sky");
		} else {
			pnlBody.animation.Play("stop");
		}

		RefreshSelect();
	}

	void Update () {

	}

	/// <summary>
	/// While the material list is open, the tile of the pet already chosen as combine target shows
	/// one fewer copy. For example, a count of 3 shows "2", and a count of 2 or less blanks the
	/// badge. _nowPetData must already be set, since it is read without a null check.
	/// </summary>
	public void ModifyPetCount() {
		if(UIManager.GetInstance().popupChangePet.mode == "MODE_COMBINE_LIST2"
			&& _nowPetData.code == UIManager.GetInstance().popupChangePet.combinePetCodeTarget) {
			//最初のあがってきた、これはPetDataのなかのserverdata
			if(_nowPetData.serverPetData.count > 2) {
				if(lblPetNum != null){
						lblPetNum.text = (_nowPetData.serverPetData.count - 1).ToString();
				}
			}else{								
				if(lblPetNum != null)
						lblPetNum.text="";
			}

		}
	}

	/// <summary>
	/// The marker shows when this pet's code equals either of the player's two equipped pet codes,
	/// pet or pet2; a tile with no pet hides it.
	/// </summary>
	public void RefreshSelect() {
		if(_nowPetData!=null){
			if( _nowPetData.code == PlayerInfo.GetInstance().pet
				|| _nowPetData.code == PlayerInfo.GetInstance().pet2) {

				if(pnlSelect != null) {
					pnlSelect.gameObject.SetActive(true);
				}
			} else {
				if(pnlSelect != null) {
					pnlSelect.gameObject.SetActive(false);
				}
			}
		}
		else{
			if(pnlSelect != null) {
				pnlSelect.gameObject.SetActive(false);
			}
		}
		
	}

		/// <summary>
		/// Does nothing when no pet is stored. In MODE_COMBINE_LIST1 a click records the target and
		/// clears any earlier material, because a new target starts a fresh pairing.
		/// MODE_COMBINE_LIST2 records the material. Both of those cases then return the popup to
		/// MODE_COMBINE.
		/// </summary>
		private void OnClickSelect( GameObject go ) {
		if(_nowPetData != null){
			string mode = UIManager.GetInstance().popupChangePet.mode;
			switch(mode) {
			case "MODE_COMBINE_LIST1":
				UIManager.GetInstance().popupChangePet.combinePetCodeTarget = _nowPetData.code;
				UIManager.GetInstance().popupChangePet.combinePetCodeMaterial = null;
				UIManager.GetInstance().popupChangePet.ChangeMode("MODE_COMBINE");
				break;
			case "MODE_COMBINE_LIST2":
				UIManager.GetInstance().popupChangePet.combinePetCodeMaterial = _nowPetData.code;
				UIManager.GetInstance().popupChangePet.ChangeMode("MODE_COMBINE");
				break;
			// In the combine view the tile acts as a slot button and reopens the pick list that
			// matches its buttonType.
			case "MODE_COMBINE":
				if(buttonType == BUTTON_TYPE_COMBINE_TARGET){
					UIManager.GetInstance().popupChangePet.ChangeMode("MODE_COMBINE_LIST1");
					
				}else if(buttonType == BUTTON_TYPE_COMBINE_MATERIAL){
					UIManager.GetInstance().popupChangePet.ChangeMode("MODE_COMBINE_LIST2");
				}
				
				break;
			default:
				// bMyPet is written onto the shared pet data so the detail view, opened with a
				// one-code array, can tell whether the pet came from an own-pet tile.
				_nowPetData.bMyPet = bMyPet;
				UIManager.GetInstance().popupChangePet.OpenDetail(new string[]{_nowPetData.code}, false);
				break;
			}
		}

	}
}
