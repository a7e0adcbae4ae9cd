/*
 * Flashes a bonus multiplier banner for showDuration seconds. show picks the sprite by the kind's
 * position and starts the countdown, and Update hides the object once the countdown runs out.
 */
using UnityEngine;

public class UICharAbilityDisplayer : MonoBehaviour
{
	public enum BONUS_KIND
	{
		ITEM_BONUS,
		START_DASH_BONUS,
		SKY_DASH_BONUS,
		FEVERTIME_BONUS,
		GIANT_BONUS
	}
	public UISprite spr= null;
	public UILabel bonusLabel=null;
	
	/// <summary>
	/// The five names follow BONUS_KIND in order, so the enum value indexes them directly, and a
	/// new kind needs a sprite name added here as well.
	/// </summary>
	private string[] bonusSprName = { "text_multiple_01","text_multiple_02","text_multiple_03","text_multiple_04","text_multiple_05" };
	private float showTimeCount = 0.0f;
	public float showDuration = 0.5f;
	
	private static UICharAbilityDisplayer _instance = null;
	
	public static UICharAbilityDisplayer instance
	{
		get
		{
			return _instance;
		}
	}
	
	void Awake()
	{
		// The last object to wake becomes the shared instance.
		_instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		hide();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( showTimeCount>0.0f )
		{
			showTimeCount-=Time.deltaTime;
		}
		
		if( showTimeCount<=0.0 )
		{
			hide();
		}
	}
	
	public void show(BONUS_KIND kind,int multiScore)
	{
		gameObject.SetActive(true);
		spr.spriteName=bonusSprName[(int)kind];
		showTimeCount = showDuration;
		bonusLabel.text="*"+multiScore;
	}
	
	public void hide()
	{
		gameObject.SetActive(false);
	}
}
