/*
 * Loads a car-specific effect prefab from the player's car asset bundle and parents it under the
 * player's root bone. When the player has a robot, it also loads a robot variant and parents it
 * under the robot root bone. It then walks every ParticleSystem under the player and binds known
 * names to the public fields, so other code can play them by field. Systems it doesn't recognise
 * are stopped, and one may be picked as nitro by a car-and-tier name. Setting expects
 * Player.instance, its car data and the asset bundle manager to be ready.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public ParticleSystem speed;
    public ParticleSystem slipStream;
    public ParticleSystem nitro;
    public ParticleSystem sparkFront;
    public ParticleSystem sparkLeft;
    public ParticleSystem sparkRight;
    public ParticleSystem magnet;
    public ParticleSystem taillightLeft;
    public ParticleSystem taillightRight;
    public ParticleSystem dustSoil;
    public ParticleSystem shadowEF;
    public ParticleSystem bigEF;
    public ParticleSystem explisionEffect;
    public ParticleSystem oilSpotsEffect;
    public ParticleSystem bubbleEffect;
    public GameObject defaultEffectObject;
    public GameObject robotEffectObject;
    public ParticleSystem hyperboosterLeft;
    public ParticleSystem hyperboosterRight;
    public ParticleSystem bladeWheel;
    public ParticleSystem beamDamage;
    public ParticleSystem bombDamage;
    public ParticleSystem gun;
    public ParticleSystem ItemOptionEffect;
    public ParticleSystem turboC;
    public ParticleSystem turboB;
    public ParticleSystem turboA;
    public ParticleSystem turboS;

    public void Setting()
    {
        Player player   = Player.instance;
        string sCarType = player.carName.ToString();
        // The tier string comes from the class enum's ToString, so for class R it is "R".
        string sCarTier = player.userCarClassType.ToString();

        CarDynamicData carData  = CarInfoManager.instance.GetCarDataByName(sCarType);

        // For car "Pony" at tier "R", this gives "Pony_R_Effect" when isEffectByClass is set, and
        // "Pony_Effect" otherwise.
        string sEffectName = "";
        if (!carData.staticData.isEffectByClass)
        {
            sEffectName = string.Format("{0}_Effect", sCarType);
        }
        else
        {
            sEffectName = string.Format("{0}_{1}_Effect", sCarType, sCarTier);
        }

        AssetBundle sourceAtlas = AssetBundleManager.instance.GetResourceBundle(sCarType);
        // If no bundle is found, no prefab is loaded and both effect object fields keep whatever
        // they held before.
        if ((Object)sourceAtlas)
        {
            defaultEffectObject = Instantiate(sourceAtlas.Load(sEffectName, typeof(GameObject))) as GameObject;
            defaultEffectObject.name = sEffectName;
            defaultEffectObject.transform.parent = player.baseData.rootBone.transform;

            // Only Pony at class R gets this fixed local offset and rotation; every other car
            // keeps the pose it has after parenting.
            if ( sCarType == "Pony" && player.userCarClassType == CRSystem.eCarClassType.R ) {               
				defaultEffectObject.transform.localPosition = new Vector3(-0.1f, 0.0f,  0.1f);
				defaultEffectObject.transform.localRotation = Quaternion.Euler( 90.0f, 90.0f, 0.0f );
			}
			
            if (player.baseData.robot != null)
            {
                // The robot prefab name has no tier part, so every tier of a car shares
                // "Pony_Robot_Effect".
                sEffectName = string.Format("{0}_Robot_Effect", sCarType);
                robotEffectObject = Instantiate(sourceAtlas.Load(sEffectName, typeof(GameObject))) as GameObject;
                robotEffectObject.name = sEffectName;
                robotEffectObject.transform.parent = player.baseData.robotRootBone.transform;
            }
        }

        // This is compared against unmatched system names in the fallback branch; for Pony at tier
        // R it is "Pony_R".
        string sAnotherNitroName = string.Format("{0}_{1}", sCarType, sCarTier);
		
        // GetComponentsInChildren skips inactive objects by default. If two systems share a name,
        // the one found last overwrites the field.
        ParticleSystem[] objecArray = Player.instance.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem e in objecArray)
        {
	        if(e.name == "car_speed_up0")
			{						
				speed = e;
			}
	        else if (e.name == "speed_ring")
	        {
		        slipStream = e;
	        }
            else if (e.name == "SuperPower02")
            {
	            // For Phantom above Low quality, SuperPower02 is skipped entirely. It is neither
	            // bound nor stopped, so nitro can only come from the another-nitro fallback or an
	            // earlier value.
	            if (Player.instance.carName == "Phantom" && CRSystem.instance.GetQuality() != PlayOption.eQuality.Low)
	            {
		            continue;
	            }

                nitro = e;
            }
            else if (e.name == "spark_front")
            {
                sparkFront = e;
            }
            else if (e.name == "spark_left")
            {
                sparkLeft = e;
            }
            else if (e.name == "spark_right")
            {
                sparkRight = e;
            }
            else if (e.name == "magnet")
            {
                magnet = e;
            }
            else if (e.name == "taillight_left")
            {
                taillightLeft = e;
            }
            else if (e.name == "taillight_right")
            {
                taillightRight = e;
            }
            else if (e.name == "dust_soil")
            {
                dustSoil = e;
            }
            else if (e.name == "shadow_EF")
            {
                shadowEF = e;
            }
            else if (e.name == "SuperPower_big")
            {
                bigEF = e;
            }            
            else if (e.name == "burn")
            {
                explisionEffect = e;
            }
            else if (e.name == "Oil")
            {
                oilSpotsEffect = e;
            }
            else if (e.name == "Poly_B_EFF") 
            {
                bubbleEffect = e;
		    }
		    else if ( e.name == "another_Light_left" || e.name == "another_Light_right" || e.name == "another_Light_center")
		    {
			    // This doubles the start size on every call to Setting, and these lights are never
			    // stopped. The numbered right-taillight branch below likewise only keeps those
			    // systems out of the stopping fallback.
			    e.startSize = e.startSize * 2.0f;
		    }
			
            else if (e.name == "taillight_right01" ||
                e.name == "taillight_right02" ||
                e.name == "taillight_right03" ||
                e.name == "taillight_right04") {
            }
            else if (e.name == "Hyperboost_L_01")
            {
                hyperboosterLeft = e;
            }
            else if (e.name == "Hyperboost_R_01")
            {
                hyperboosterRight = e;
            }
            else if (e.name == "Equipment_Bladewheel_Effect" || e.name == "Equipment_Bladewheel_Effect_LOW") 
            {
                bladeWheel = e;
                // The collider is cast to BoxCollider and its box is resized to 4.7 by 0.4 by
                // 1.42, for either the normal or the LOW variant.
                BoxCollider col = e.collider as BoxCollider;
                col.size = new Vector3(4.7f, 0.4f, 1.42f);
            }
            else if (e.name == "AccelSpeed_C") 
            {
                turboC = e;
            }
            else if (e.name == "AccelSpeed_B") 
            {
                turboB = e;
            }
            else if (e.name == "AccelSpeed_A") 
            {
                turboA = e;
            }
            else if (e.name == "AccelSpeed_S") 
            {
                turboS = e;
            }
            else if (e.name == "Bomb_Damage") 
            {
                bombDamage = e;
            }
            else if (e.name == "Beam_Damage") 
            {
                beamDamage = e;
            }
            else if (e.name == "Gun") 
            {
                gun = e;
            }
            else if (e.name == "Effect_Part_Skill_Use" || e.name == "Effect_Part_Skill_Use_LOW") 
            {
                ItemOptionEffect = e;
            }
            else
            {
                // On cars flagged IsAnotherNitro, a system named like "Pony_R" becomes nitro. It
                // is still stopped below like every other unmatched system.
                if (carData.staticData.IsAnotherNitro && e.name == sAnotherNitroName)
                {   
                    nitro = e;
                }
                // Clearing playOnAwake keeps the system from starting when its object is
                // re-enabled. Stop halts any playback already running, so it stays silent until
                // other code plays it.
                e.playOnAwake = false;
                e.Stop();
            }
        }
    }
}
