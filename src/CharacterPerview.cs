/*
 * Previews a runner with an optional deco layer, vehicle, rune stone and up to two pets. Init must
 * run first: it stores the chosen codes and levels, and replaces a character or vehicle that the
 * PlayerInfo singleton reports as not enabled with CHAR1 or with no vehicle. RefreshDisplay then
 * loads sprites through ResourceManager and calls SetDisplayCharacterMotion, which plays one
 * motion on every active layer and records its fps. Update keeps the rider placed on the vehicle
 * and puts every layer back to the recorded fps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterPerview : MonoBehaviour
{
    public Player displayPlayer;
	public Vehicle displayVehicle;
	public PetLand displayPetLand;
	public PetSky displayPetSky;
    public UISprite pnlRuneStone;
    public UISprite pnlRuneStoneBack;

	private string _charType;
	/// <summary>
	/// An empty string means no vehicle, and every vehicle branch in this class compares against
	/// string.Empty.
	/// </summary>
	private string _vehicle = string.Empty;
	private int _decoLevel;
	private int _vehicleDecoLevel;
	private int _vehicleEvolutionLevel;
    private string _runeStone;
	
	/// <summary>
	/// These hold the last fps and motion passed to SetDisplayCharacterMotion, and Update reapplies
	/// that fps to all layers.
	/// </summary>
	private int fps = 20;
	private string motion = "run";
	
	private PetData _petData;
	private PetData _petData2;

	public int delayCount = 0;
	public bool isFpsSet = false;
	/// <summary>
	/// Only stores and checks values, and nothing is drawn until RefreshDisplay runs. A vehicle
	/// that is not enabled also has its deco and evolution levels zeroed, so no old levels reach
	/// displayVehicle.Init.
	/// </summary>
	public void Init(string charType_p,
		int decoLv, string vehicle_p, int vehicleDecoLv_p,
		int evolutionLevel_p, PetData petData_p,
		PetData petData2_p, string runeStone_p = null)
	{
		_charType = charType_p;
		_decoLevel = decoLv;
		_vehicle = vehicle_p;
		_vehicleDecoLevel = vehicleDecoLv_p;
		_vehicleEvolutionLevel = evolutionLevel_p;
		_petData = petData_p;
		_petData2 = petData2_p;
        _runeStone = runeStone_p;
		
		if(PlayerInfo.GetInstance().IsEnableChar(_charType) == false)
		{
			_charType = "CHAR1";
		}
		if(PlayerInfo.GetInstance().IsEnableVehicle(_vehicle) == false)
		{
			_vehicle = string.Empty;
			_vehicleDecoLevel = 0;
			_vehicleEvolutionLevel = 0;
		}
	}

	public void RefreshDisplay()
	{
		string code = _charType;
		
		// Without a vehicle the body loads its run sprite set, and with one it loads the boarding
		// set.
		if(_vehicle == string.Empty)
		{
			ResourceManager.GetInstance().GetRunnerSprite(code, displayPlayer.ani, "run", false);
		}
		else
		{
			ResourceManager.GetInstance().GetRunnerSprite(code, displayPlayer.ani, "boarding", false);
		}

		if(_decoLevel > 0)
		{
			displayPlayer.deco0.gameObject.SetActive(true);
			// Deco levels count from one, while the sprite index counts from zero, so level 3
			// loads deco index 2.
			ResourceManager.GetInstance().GetRunnerDecoSprite(code, _decoLevel - 1, displayPlayer.deco0.ani, false);
		}
		else
		{
			displayPlayer.deco0.gameObject.SetActive(false);
		}
		// If the load left no animation, the preview falls back to CHAR1 and hides the deco.
		// Clearing the stored deco level also makes the SetDisplayCharacterMotion call below skip
		// the deco.
		if(displayPlayer.ani.anim == null)
		{
			ResourceManager.GetInstance().GetRunnerSprite("CHAR1", displayPlayer.ani, false);
			_decoLevel = 0;
			displayPlayer.deco0.gameObject.SetActive(false);
		}

        // runestone
        if (string.IsNullOrEmpty(_runeStone))
        {
            pnlRuneStone.gameObject.SetActive(false);
            pnlRuneStoneBack.gameObject.SetActive(false);
        }
        else
        {
            pnlRuneStone.gameObject.SetActive(true);
            pnlRuneStone.spriteName = _runeStone;
            pnlRuneStone.MakePixelPerfect();
            pnlRuneStoneBack.gameObject.SetActive(true);
        }
		
		SetDisplayCharacterMotion("run", 20);
		delayCount = 0;
		
		// Both pet displays start hidden and are shown only for a pet that is present. When both
		// pets are of the same kind, the second pet's code is the one left on that display.
		displayPetLand.gameObject.SetActive(false);
		displayPetSky.gameObject.SetActive(false);
		if(_petData != null)
		{
			if(_petData.isSky == true)
			{
				displayPetSky.gameObject.SetActive(true);
				displayPetSky.ChangeAnimation(_petData.code);
				displayPetSky.ani.Play("run", 0f);
				if(displayPetSky.ani.CurrentClip != null)
				{
					displayPetSky.ani.CurrentClip.fps = 20;
				}
				if(_petData.isMotionAni == true)
				{
					// Sky pets also play a legacy Animation clip: pet_sky when the pet data asks
					// for motion, and stop otherwise.
					displayPetSky.animation.Play("pet_sky");
				}
				else
				{
					displayPetSky.animation.Play("stop");
				}
				
			}
			else // Land.
			{
				displayPetLand.gameObject.SetActive(true);
				displayPetLand.ChangeAnimation(_petData.code);
				displayPetLand.ani.Play("run", 0f);
				if(displayPetLand.ani.CurrentClip != null)
				{
					displayPetLand.ani.CurrentClip.fps = 20;
				}
			}
		}
		if(_petData2 != null)
		{
			if(_petData2.isSky == true)
			{
				displayPetSky.gameObject.SetActive(true);
				displayPetSky.ChangeAnimation(_petData2.code);
				displayPetSky.ani.Play("run", 0f);
				if(displayPetSky.ani.CurrentClip != null)
				{
					displayPetSky.ani.CurrentClip.fps = 20;
				}
				if(_petData2.isMotionAni == true)
				{
					displayPetSky.animation.Play("pet_sky");
				}
				else
				{
					displayPetSky.animation.Play("stop");
				}
			}
			else // Land.
			{
				displayPetLand.gameObject.SetActive(true);
				displayPetLand.ChangeAnimation(_petData2.code);
				displayPetLand.ani.Play("run", 0f);
				if(displayPetLand.ani.CurrentClip != null)
				{
					displayPetLand.ani.CurrentClip.fps = 20;
				}
			}
		}
	}

    public void SetDisplayCharacterMotion(string motion_p, int fps_p)
    {
        fps = fps_p;
		motion = motion_p;
		
		PlayerInfo info = PlayerInfo.GetInstance();
		
		if(_vehicle == string.Empty)
		{
	        // With no vehicle the requested motion plays directly. With a vehicle the rider and
	        // deco stay on boarding, and the motion goes to the vehicle layers.
	        displayPlayer.ani.Play(motion_p, 0f);
	        displayPlayer.ani.SetFPS(fps);
			if(_decoLevel > 0)
			{
				displayPlayer.deco0.gameObject.SetActive(true);
				displayPlayer.deco0.ani.Play(motion_p, 0f);
				try
				{
					// Any exception from a missing deco clip is swallowed, so the rest of the
					// preview still updates.
					displayPlayer.deco0.ani.CurrentClip.fps = fps_p;
				}
				catch{}
			}
			else
			{
				displayPlayer.deco0.gameObject.SetActive(false);
			}
			
			displayVehicle.gameObject.SetActive(false);
		}
		else
		{
			displayVehicle.gameObject.SetActive(true);
			displayPlayer.ani.Play("boarding");
			displayPlayer.deco0.ani.Play("boarding");
			if(_decoLevel > 0)
			{
				displayPlayer.deco0.gameObject.SetActive(true);
			}
			else
			{
				displayPlayer.deco0.gameObject.SetActive(false);
			}
			
			// Rider offsets are taken from the PlayerInfo vehicle field.
			displayPlayer.SetVehiclePositions(info.vehicle);
			
			displayVehicle.SetPreLoad();
			displayVehicle.Init(_vehicle, _vehicleDecoLevel, _vehicleEvolutionLevel);
			
			// If Init left the vehicle without an animation, the preview falls back to RIDE1 at
			// deco and evolution level 0 and runs Init again.
			if(displayVehicle.ani.anim == null)
			{
				_vehicle = "RIDE1";
				_vehicleDecoLevel = 0;
				_vehicleEvolutionLevel = 0;
				displayVehicle.Init(_vehicle, _vehicleDecoLevel, _vehicleEvolutionLevel);
			}
			
			
			// Wing and deco-wing layers are shown only when the vehicle reports having them, and
			// each plays the same motion at the same fps.
			if(displayVehicle.isWing == true)
			{
				displayVehicle.wing.gameObject.SetActive(true);
				displayVehicle.wing.ani.Play(motion_p, 0f);
				if(displayVehicle.wing.ani.CurrentClip != null)
				{
					displayVehicle.wing.ani.CurrentClip.fps = fps_p;
				}
			}
			else
			{
				displayVehicle.wing.gameObject.SetActive(false);
			}
			if(displayVehicle.isWingDeco == true)
			{
				displayVehicle.decowing.gameObject.SetActive(true);
				displayVehicle.decowing.ani.Play(motion_p, 0f);
				if(displayVehicle.decowing.ani.CurrentClip != null)
				{
					displayVehicle.decowing.ani.CurrentClip.fps = fps_p;
				}
			}
			else
			{
				displayVehicle.decowing.gameObject.SetActive(false);
			}
			
			
			displayVehicle.ani.Play(motion_p, 0f);
			try
			{
				displayVehicle.ani.CurrentClip.fps = fps_p;
			}
			catch
			{
				Debug.LogError("VEHICLE SPRITE NULL");
			}
			
			// Only the deco slots the vehicle left active are animated, and slots 0 to 2 are
			// checked one by one.
			if( displayVehicle.decos[0].gameObject.activeSelf == true )
			{
				displayVehicle.decos[0].ani.Play(motion_p, 0f);
				displayVehicle.decos[0].ani.CurrentClip.fps = fps_p;
			}
			if( displayVehicle.decos[1].gameObject.activeSelf == true )
			{
				displayVehicle.decos[1].ani.Play(motion_p, 0f);
				displayVehicle.decos[1].ani.CurrentClip.fps = fps_p;
			}
			if( displayVehicle.decos[2].gameObject.activeSelf == true )
			{
				displayVehicle.decos[2].ani.Play(motion_p, 0f);
				displayVehicle.decos[2].ani.CurrentClip.fps = fps_p;
			}
		}
    }
	
	
	private IEnumerator PlayForDelay()
	{
		isFpsSet = false;
		while(!isFpsSet)
		{
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	void Update()
	{
		// While riding, the rider is repositioned every frame, and the deco layer is set back to
		// boarding whenever another clip is playing.
		if(_vehicle != string.Empty)
		{
			displayPlayer.UpdateVehicleMarginPos();
			// 낙하 이미지가 PlayOne으로 바뀌면 실행 안되게.
			if(displayPlayer.deco0.ani.CurrentClip != null &&
				displayPlayer.deco0.ani.CurrentClip.name != "boarding")
			{
				displayPlayer.deco0.ani.Play("boarding");
			}
		}

		// Only the player and vehicle rates are compared. When either differs, all eight layers
		// are set back to the stored fps.
		if(displayPlayer.ani.GetFPS() != fps || displayVehicle.ani.GetFPS() != fps)
		{
			displayPlayer.ani.SetFPS(fps);
			displayPlayer.deco0.ani.SetFPS(fps);
			displayVehicle.ani.SetFPS(fps);
			displayVehicle.decos[0].ani.SetFPS(fps);
			displayVehicle.decos[1].ani.SetFPS(fps);
			displayVehicle.decos[2].ani.SetFPS(fps);
			displayVehicle.wing.ani.SetFPS(fps);
			displayVehicle.decowing.ani.SetFPS(fps);
		}
	}
}
