/*
 * Holds the scene's sound effect and background music references, each assigned in the inspector,
 * behind a single instance registered in Awake. Callers fetch the instance and play a field
 * directly, as GoMenu does with bgm_lobby. StopBGM is static and stops whichever track
 * SoundObject.lastBGM currently holds.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	/// <summary>
	/// Replaced by each Awake, so GetInstance returns the most recently awakened SoundManager, or
	/// null before any has awakened.
	/// </summary>
	static SoundManager instance;
	
	public static SoundManager GetInstance()
	{
		return instance;
	}
	
	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Works without an instance. It stops only the track recorded in SoundObject.lastBGM and does
	/// nothing when none has been recorded.
	/// </summary>
	public static void StopBGM()
	{
		if ( SoundObject.lastBGM != null ) {
			SoundObject.lastBGM.Stop();
		}
	}

	public SoundObject alarm;

	public SoundObject press;
	public SoundObject pressFly;
	public SoundObject pressBig;

	public SoundObject coin1;
	public SoundObject coin2;
	public SoundObject coin3;
	public SoundObject coin4;
	public SoundObject coin5;
	public SoundObject coin_big_1;
	public SoundObject coin_fly;

	public SoundObject coin_item;

	public SoundObject jump;
	public SoundObject jump2;
	public SoundObject jump_big;
	public SoundObject jump2_big;

	public SoundObject jump_pet;
	public SoundObject jump2_pet;

	public SoundObject landing_big;
	public SoundObject landing_small;
	public SoundObject landing_pet;

	public SoundObject die0;
	public SoundObject die1;
	public SoundObject die2;
	public SoundObject gameover;
	public SoundObject explosion;
	public SoundObject shieldExplosion;
	public SoundObject fireball;

	public SoundObject booster;

	public SoundObject magnet;
	public SoundObject bomb;

	public SoundObject bridge;

	public SoundObject bigStar;

	public SoundObject feverStart;
	public SoundObject feverStart_psy;
	public SoundObject feverStart_super;

	public SoundObject coin_bonus;
	
	public SoundObject allkill;
	public SoundObject opening;
	public SoundObject missionSuccess;
	
	public SoundObject summon;
	public SoundObject summon2;

	public SoundObject openBox;

	public SoundObject passingFriend;
	public SoundObject newRecord;
	public SoundObject spring;
	public SoundObject tornado;
	public SoundObject rudolphReady;

	public SoundObject combine;
	public SoundObject combine_premium;

	public SoundObject combine_success_legend;
	public SoundObject combine_success_superrare;
	public SoundObject combine_success_rare;
	public SoundObject combine_fail;

	public SoundObject ui_button_default;
	public SoundObject ui_button_select;
	public SoundObject speedup;

	/// <summary>
	/// Background tracks; the menu plays bgm_lobby each time GoMenu runs.
	/// </summary>
	public SoundObject bgm_play;
	public SoundObject bgm_lobby;

	public SoundObject open_card;

	public SoundObject lotteryGet_superItem;

	/// <summary>
	/// Plays the default button sound, so ui_button_default must be assigned.
	/// </summary>
	public void PlayButtonSound()
	{
		ui_button_default.PlaySound();
	}
}
