/*
 * Builds a ridden vehicle from a body sprite, three decoration layers, and optional wing and
 * wing-decoration layers, all requested from ResourceManager. Init picks the sprite name from the
 * vehicle type and evolution level. It then decides from the type, deco level and evolution which
 * wing layers exist, and shows as many decoration layers as the deco level. IsLoadComplete then
 * reports when each requested sprite has finished loading.
 */
using UnityEngine;

public class Vehicle : FieldObject 
{
	public FieldObject[] decos = new FieldObject[3];
	
	public FieldObject wing;
	public FieldObject decowing;
	
	public bool isWing = false;
	public bool isWingDeco = false;

	/// <summary>
	/// Clears the same load flags that Init clears, without requesting any sprites.
	/// </summary>
	public void SetPreLoad()
	{
		ani.isDownloadComplete = false;

        decos[0].ani.isDownloadComplete = false;
        decos[1].ani.isDownloadComplete = false;
        decos[2].ani.isDownloadComplete = false;

        wing.ani.isDownloadComplete = false;

        decowing.ani.isDownloadComplete = false;
	}

	public bool IsLoadComplete()
	{
		// Init requests all three deco sprites whatever the deco level, so all three are waited
		// on. The wing layers count only when isWing or isWingDeco is set, because their flags are
		// cleared even when nothing is requested for them.
		if(ani.IsDownloadComplete() && decos[0].ani.IsDownloadComplete() 
			&& decos[1].ani.IsDownloadComplete() && decos[2].ani.IsDownloadComplete()
			&& (!isWing || wing.ani.IsDownloadComplete()) && (!isWingDeco || decowing.ani.IsDownloadComplete())) return true;
		else return false;
	}
	
	/// <summary>
	/// Reads the vehicle type, deco level and evolution level from PlayerInfo.
	/// </summary>
	public void Init()
	{
		PlayerInfo profile = PlayerInfo.GetInstance();

        Init(profile.vehicle, PlayerInfo.GetInstance().GetDecoVehicleLevel(), profile.GetEvolutionVehicleLevel());
	}
	
	public void Init(string type_p, int decoLevel_p, int evolutionLevel_p)
	{
		// Clears every load flag before new sprites are requested, so IsLoadComplete reports false
		// until every requested animation finishes again.
		ani.isDownloadComplete = false;

        decos[0].ani.isDownloadComplete = false;
        decos[1].ani.isDownloadComplete = false;
        decos[2].ani.isDownloadComplete = false;

        wing.ani.isDownloadComplete = false;

        decowing.ani.isDownloadComplete = false;

		// Resets the tint to opaque white before the new sprites arrive.
		colorR = 1.0f;
		colorG = 1.0f;
		colorB = 1.0f;
		colorA = 1.0f;

		RenderColor();

		for(int i = 0; i < decos.Length; i++)
		{
			decos[i].gameObject.SetActive(true);
			
			decos[i].colorR = 1.0f;
			decos[i].colorG = 1.0f;
			decos[i].colorB = 1.0f;
			decos[i].colorA = 1.0f;

			decos[i].RenderColor();
		}

		PlayerInfo profile = PlayerInfo.GetInstance();

		string actionType = type_p;
		// For example, type "RIDE1" with evolution 2 gives "RIDE1_2"; evolution 0 keeps "RIDE1".
		if(evolutionLevel_p > 0)
			actionType = actionType + "_" + evolutionLevel_p.ToString();

		ResourceManager.GetInstance().GetRunnerDecoSprite(actionType, 0, decos[0].ani, true);
		ResourceManager.GetInstance().GetRunnerDecoSprite(actionType, 1, decos[1].ani, true);
		ResourceManager.GetInstance().GetRunnerDecoSprite(actionType, 2, decos[2].ani, true);

		ResourceManager.GetInstance().GetRunnerSprite(actionType, ani, true);
		
		int decoLevel = decoLevel_p;

		switch(type_p)
		{
		// RIDE1 gets a wing at any evolution above 0, or at evolution 0 with deco level above 2.
		// RIDE4 gets one only at deco level above 2 with evolution exactly 1. Types not listed get
		// none.
		case "RIDE1":
			if(decoLevel > 2 && evolutionLevel_p == 0) isWing = true;
            else if (evolutionLevel_p > 0) isWing = true;
			else isWing = false;
			break;
		case "RIDE3":
			isWing = true;
			break;
		case "RIDE2":
			isWing = false;
			break;
		case "RIDE4":
			if(decoLevel > 2 && evolutionLevel_p == 1) isWing = true;
			else isWing = false;
			break;
		case "RIDE5":
			isWing = false;
			break;
        case "RIDE6":
            isWing = true;
            break;
        case "RIDE7":
            isWing = true;
            break;
        case "RIDE8":
            isWing = true;
            break;
        case "RIDE9":
        case "RIDE12":
        case "RIDE13":
		case "RIDE16":
		case "RIDE17":
		case "RIDE18":
		case "RIDE19":
		case "RIDE20":
		case "RIDE22":
            isWing = true;
            break;
        default:
			isWing = false;
			break;
		}
		
		if(isWing)
		{
			wing.gameObject.SetActive(true);

            ResourceManager.GetInstance().GetRunnerWingSprite(actionType, wing.ani);

			isWingDeco = false;
			
            // Only RIDE1 (deco level 3, evolution 1) and RIDE3 (deco level 2 or more, evolution 1)
            // get a wing decoration; every other winged type keeps isWingDeco false.
            switch (type_p)
            {
			case "RIDE1":
				if(decoLevel == 3 && evolutionLevel_p == 1) isWingDeco = true;
				else isWingDeco = false;
				break;
			case "RIDE3":
				if(decoLevel >= 2 && evolutionLevel_p == 1) isWingDeco = true;
				else isWingDeco = false;
				break;
            }
			
			wing.colorR = 1.0f;
			wing.colorG = 1.0f;
			wing.colorB = 1.0f;
			wing.colorA = 1.0f;

			wing.RenderColor();

			if(isWingDeco)
			{
				decowing.gameObject.SetActive(true);

                ResourceManager.GetInstance().GetRunnerWingDecoSprite(actionType, decowing.ani);
				
				decowing.colorR = 1.0f;
				decowing.colorG = 1.0f;
				decowing.colorB = 1.0f;
				decowing.colorA = 1.0f;

				decowing.RenderColor();
			}
			else
			{
				decowing.gameObject.SetActive(false);
			}
		}
		else
		{
			isWingDeco = false;
			
			wing.gameObject.SetActive(false);
			decowing.gameObject.SetActive(false);
		}
		
		// Deco levels 1 to 3 show that many layers in order. 0, negatives and values above 3 hide
		// all three, though their sprites were still requested above.
		switch(decoLevel)
		{
		case 1:
			decos[0].gameObject.SetActive(true);
			decos[1].gameObject.SetActive(false);
			decos[2].gameObject.SetActive(false);
			break;
		case 2:
			decos[0].gameObject.SetActive(true);
			decos[1].gameObject.SetActive(true);
			decos[2].gameObject.SetActive(false);
			break;
		case 3:
			decos[0].gameObject.SetActive(true);
			decos[1].gameObject.SetActive(true);
			decos[2].gameObject.SetActive(true);
			break;
		default:
			decos[0].gameObject.SetActive(false);
			decos[1].gameObject.SetActive(false);
			decos[2].gameObject.SetActive(false);
			break;
		}
	}
}
