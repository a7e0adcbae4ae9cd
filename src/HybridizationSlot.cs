/*
 * Renders one cell of the hybridization UI in one of three modes: a vehicle with grade and name, a
 * crossbreed item with a count, or a money icon. SetData fills in vehicle mode and calls Refresh.
 * Refresh initialises the Vehicle and colours it with all colour channels at 0 for a negative
 * level, or with its real colours at the deco level derived from the level. SetItem and SetMoney
 * hide the vehicle parts instead. Each Set call hides the select button. SetButtonClickable_Room
 * or SetButtonClickable_Book shows it again and decides what OnClickSelect does. A positive SetFPS
 * value makes Update force every animation clip on the vehicle to that frame rate.
 */
using UnityEngine;
using epi;

public class HybridizationSlot : MonoBehaviour
{
	public Vehicle vehicle;
	public UISprite pnlGrade;
	public UISprite pnlItem;
	public UISprite pnlMoney;
	public UISprite pnlSelect;
	public UILabel lblInfo;
	public UILabel lblItemNum;
	public UIButton btnSelect;
	
	private string _code;
	/// <summary>
	/// A negative level marks a vehicle shown as a silhouette, without a level prefix in its name.
	/// </summary>
	private int _level;
	private int _evolLevel;
	private int _decolevel;
	private int _fps;
	/// <summary>
	/// Always 0 here. It is never assigned in this class.
	/// </summary>
	private int _itemNum;
	/// <summary>
	/// "LIST", "BOOK" or null. Null, as set by SetData, makes clicks do nothing.
	/// </summary>
	private string _buttonType;
	
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(btnSelect.gameObject).onClick += OnClickSelect;
	}

	/// <summary>
	/// Plays the placeholder "run" animation from ResourceManager on the body, both wings and the
	/// first three decos. It needs decos to hold at least three entries.
	/// </summary>
	public void SetPreLoadRide()
	{
		vehicle.gameObject.SetActive(true);
		vehicle.ani.anim = ResourceManager.GetInstance().temporarySpriteAnimatioForBeforeLoad_ride;
		vehicle.ani.Play("run");
		vehicle.wing.ani.anim = ResourceManager.GetInstance().temporarySpriteAnimatioForBeforeLoad;
		vehicle.wing.ani.Play("run");
		vehicle.decowing.ani.anim = ResourceManager.GetInstance().temporarySpriteAnimatioForBeforeLoad;
		vehicle.decowing.ani.Play("run");
		vehicle.decos[0].ani.anim = ResourceManager.GetInstance().temporarySpriteAnimatioForBeforeLoad;
		vehicle.decos[0].ani.Play("run");
		vehicle.decos[1].ani.anim = ResourceManager.GetInstance().temporarySpriteAnimatioForBeforeLoad;
		vehicle.decos[1].ani.Play("run");
		vehicle.decos[2].ani.anim = ResourceManager.GetInstance().temporarySpriteAnimatioForBeforeLoad;
		vehicle.decos[2].ani.Play("run");
		
		pnlItem.gameObject.SetActive(false);
	}
	public void SetData(string code_p, int evolLevel_p, int level_p)
	{
		this._code = code_p;
		this._level = level_p;
		this._evolLevel = evolLevel_p;
		// The deco level comes from PlayerInfo and is used by Refresh for the non-silhouette
		// vehicle.
		this._decolevel = PlayerInfo.GetInstance().TransformDecoLevel(this._level);
		
		this.pnlGrade.spriteName = "bg_class_" + PlayerInfo.GetInstance().gradeDic[this._code];
		this.pnlItem.gameObject.SetActive(false);
		// These parts are null-checked, so the slot also works where they are unassigned.
		if(pnlMoney != null)
		{
			this.pnlMoney.gameObject.SetActive(false);
		}
		if(pnlSelect != null)
		{
			this.pnlSelect.gameObject.SetActive(false);
		}
		if(lblItemNum != null)
		{
			this.lblItemNum.text = string.Empty;
		}

		this.vehicle.gameObject.SetActive(true);
		this.pnlGrade.gameObject.SetActive(true);
		if(lblInfo != null)
		{
			if(this._level < 0)
			{
				this.lblInfo.text = TextDatas.GetInstance().CHAR_NAMES[this._code];
			}
			else
			{
				this.lblInfo.text = "Lv." + this._level + " " + TextDatas.GetInstance().CHAR_NAMES[this._code];
			}
		}
		
		// The select marker shows only when this code is the player's current vehicle.
		if(PlayerInfo.GetInstance().vehicle == code_p && pnlSelect != null)
		{
			this.pnlSelect.gameObject.SetActive(true);
		}

		this.btnSelect.gameObject.SetActive(false);

		this._buttonType = null;

		this.Refresh();
	}

	public void SetItem(string itemCode_p, int num_p)
	{
		this.btnSelect.gameObject.SetActive(false);
		
		this.vehicle.gameObject.SetActive(false);
		this.pnlGrade.gameObject.SetActive(false);

		if(pnlMoney != null)
		{
			this.pnlMoney.gameObject.SetActive(false);
		}
		if(pnlSelect != null)
		{
			this.pnlSelect.gameObject.SetActive(false);
		}
		this.pnlItem.gameObject.SetActive(true);
		this.pnlItem.spriteName = "crossitem_" + itemCode_p;
		this.pnlItem.MakePixelPerfect();
		if(lblItemNum != null)
		{
			this.lblItemNum.text = num_p.ToString();
		}
		if(lblInfo != null)
		{
			this.lblInfo.text = TextDatas.GetInstance().ITEM_NAMES[itemCode_p];
		}
	}

	public void SetMoney(int num_p)
	{
		this.btnSelect.gameObject.SetActive(false);

		this.vehicle.gameObject.SetActive(false);
		this.pnlGrade.gameObject.SetActive(false);
		this.pnlItem.gameObject.SetActive(false);
		this.pnlMoney.gameObject.SetActive(true);
		
		this.lblItemNum.text = string.Empty;
		if(lblInfo != null)
		{
			this.lblInfo.text = string.Empty;
		}
	}

	/// <summary>
	/// Both branches apply the same colour to the body, up to three decos and both wings, and each
	/// part is redrawn through RenderColor. Decos beyond the array or null entries are skipped.
	/// </summary>
	private void Refresh()
	{
		if(this._level < 0)
		{
			if(this.vehicle != null)
			{
				// Silhouettes are always built with the fixed arguments 3 and 1, not the stored
				// deco and evolution levels.
				this.vehicle.Init(this._code,3,1);
				this.vehicle.colorR = 0;
				this.vehicle.colorG = 0;
				this.vehicle.colorB = 0;
				this.vehicle.RenderColor();
				for(int i = 0; i < 3; i++)
				{
					if(this.vehicle.decos != null && this.vehicle.decos.Length > i && this.vehicle.decos[i] != null)
					{
						this.vehicle.decos[i].colorR = 0;
						this.vehicle.decos[i].colorG = 0;
						this.vehicle.decos[i].colorB = 0;
						this.vehicle.decos[i].RenderColor();
					}
				}
				if(this.vehicle.wing != null)
				{
					this.vehicle.wing.colorR = 0;
					this.vehicle.wing.colorG = 0;
					this.vehicle.wing.colorB = 0;
					this.vehicle.wing.RenderColor();
				}
				if(this.vehicle.decowing != null)
				{
					this.vehicle.decowing.colorR = 0;
					this.vehicle.decowing.colorG = 0;
					this.vehicle.decowing.colorB = 0;
					this.vehicle.decowing.RenderColor();
				}
			}
		}
		else
		{
			if(this.vehicle != null)
			{
				this.vehicle.Init(this._code,this._decolevel,this._evolLevel);
				
				this.vehicle.colorR = 1f;
				this.vehicle.colorG = 1f;
				this.vehicle.colorB = 1f;
				this.vehicle.RenderColor();
				for(int i = 0; i < 3; i++)
				{
					if(this.vehicle.decos != null && this.vehicle.decos.Length > i && this.vehicle.decos[i] != null)
					{
						this.vehicle.decos[i].colorR = 1f;
						this.vehicle.decos[i].colorG = 1f;
						this.vehicle.decos[i].colorB = 1f;
						this.vehicle.decos[i].RenderColor();
					}
				}
				if(this.vehicle.wing != null)
				{
					this.vehicle.wing.colorR = 1f;
					this.vehicle.wing.colorG = 1f;
					this.vehicle.wing.colorB = 1f;
					this.vehicle.wing.RenderColor();
				}
				if(this.vehicle.decowing != null)
				{
					this.vehicle.decowing.colorR = 1f;
					this.vehicle.decowing.colorG = 1f;
					this.vehicle.decowing.colorB = 1f;
					this.vehicle.decowing.RenderColor();
				}
			}
		}
	}

	public void SetFPS(int fps_p)
	{
		this._fps = fps_p;
	}

	public void SetButtonClickable_Room()
	{
		this._buttonType = "LIST";
		this.btnSelect.gameObject.SetActive(true);
	}

	public void SetButtonClickable_Book()
	{
		this._buttonType = "BOOK";
		this.btnSelect.gameObject.SetActive(true);
	}

	/// <summary>
	/// An fps of 0 or less leaves clip rates alone. Otherwise a clip is written only when its rate
	/// differs. This path needs decos[0] to decos[2], wing and decowing to be present.
	/// </summary>
	void Update()
	{
		if(this._fps > 0)
		{
			if(this.vehicle.ani.CurrentClip != null && this.vehicle.ani.CurrentClip.fps != this._fps)
			{
				this.vehicle.ani.CurrentClip.fps = (int)this._fps;
			}
			
			if(this.vehicle.decos[0].ani.CurrentClip != null && this.vehicle.decos[0].ani.CurrentClip.fps != this._fps)
			{
				this.vehicle.decos[0].ani.CurrentClip.fps = (int)this._fps;
			}
			
			if(this.vehicle.decos[1].ani.CurrentClip != null && this.vehicle.decos[1].ani.CurrentClip.fps != this._fps)
			{
				this.vehicle.decos[1].ani.CurrentClip.fps = (int)this._fps;
			}

			if(this.vehicle.decos[2].ani.CurrentClip != null && this.vehicle.decos[2].ani.CurrentClip.fps != this._fps)
			{
				this.vehicle.decos[2].ani.CurrentClip.fps = (int)this._fps;
			}

			if(this.vehicle.wing.ani.CurrentClip != null && this.vehicle.wing.ani.CurrentClip.fps != this._fps)
			{
				this.vehicle.wing.ani.CurrentClip.fps = (int)this._fps;
			}

			if(this.vehicle.decowing.ani.CurrentClip != null && this.vehicle.decowing.ani.CurrentClip.fps != this._fps)
			{
				this.vehicle.decowing.ani.CurrentClip.fps = (int)this._fps;
			}
		}
	}

	/// <summary>
	/// Room lists choose the hybrid target. Book mode opens details only while the vehicle is
	/// visible, so clicks on item or money cells are ignored.
	/// </summary>
	void OnClickSelect(GameObject go)
	{
		if(this._buttonType == "LIST")
		{
			UIManager.GetInstance().popupHybridization.SetHybridTarget(this._code);
		}
		else
		{
			if(this._buttonType == "BOOK")
			{
				if(this.vehicle.gameObject.activeInHierarchy)
				{
					UIManager.GetInstance().popupHybridization.popupDetailInfo.Open(this._code);
				}
			}
		}
	}
}
