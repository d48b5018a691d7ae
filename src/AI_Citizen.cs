/*
 * Makes a neutral, invulnerable citizen that starts with zombie colors and roams slowly. While in
 * zombie mode, each ExecuteAITick checks every object tagged "Enemy" within 10 units. If one has
 * zero current health, the citizen switches to its normal colors and a standing cheer. Near the
 * player (under 3 units, at most once per 8 seconds), it faces them and plays a chat clip. In
 * zombie mode it also halts for 3 seconds, and the ResumeWalk coroutine then restores the moving
 * posture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AI_Citizen : AIController 
{
	float TalkTimer;
	public Color ZombieRGB;	
	public Color NormalRGB;
	
	public Color ZombieRGBSkin;	
	public Color NormalRGBSkin;
	
	public AudioClip NormalChat;
	public AudioClip ZombieChat;

	public override void OnStart ()
	{
	}

	public override void OnAwake()
	{
		AC.isBipedRig = true;
		
		AC.movementMode = AnimController.eMovementMode.ZOMBIE;
		
		CachedRenderer.material.SetColor("_SkinColor", ZombieRGBSkin);
		CachedRenderer.material.SetColor("_Color", ZombieRGB);
		RoamingSpeed = 0.3f;
		
		gameObject.tag = "Neutral";
		// Backdating by 8 seconds lets the first chat play as soon as the player comes near.
		TalkTimer = Time.time - 8f;
		RoamingSpeed = 0.3f;
	}

	public override void OnUpdate ()
	{
		// Set on every update, so the citizen stays invulnerable.
		Invulnerable = true;
	}

	public override bool ExecuteAITick()
	{
		if(AC.movementMode == AnimController.eMovementMode.ZOMBIE)
		{
			GameObject[] Enemies = GameObject.FindGameObjectsWithTag("Enemy");
			foreach(GameObject Enemy in Enemies)
			{
				if(Vector3.Distance(CachedTransform.position, Enemy.transform.position) < 10f)
				{
					AIController EnemyController = Enemy.GetComponent<AIController>();
					
					if(EnemyController.GetHealth(AIController.StatFields.CURRENT) == 0)
					{
						CachedRenderer.material.SetColor("_SkinColor", NormalRGBSkin);
						CachedRenderer.material.SetColor("_Color", NormalRGB);
						
						AC.basePosture = AnimController.eBasePosture.IDLE;
						AC.movementMode = AnimController.eMovementMode.CHEER;
						ActionState = AIController.ActionStates.IDLE;
						RoamingSpeed = 0f;
						// Cancels a pending ResumeWalk so it cannot set the posture back to MOVING
						// after the switch to cheering.
						StopCoroutine("ResumeWalk");
					}
				}	
			}
			
			if(Time.time - TalkTimer > 8f && Vector3.Distance(CachedTransform.position, Game.player.CachedTransform.position) < 3f)
			{
				TalkTimer = Time.time;
				FacePoint(Game.player.CachedTransform.position);
				KZ_AudioManager.PlayVoiceOver(ZombieChat, CachedTransform.position, 1f, false);
				
				PreventActions(3f);
				AC.basePosture = AnimController.eBasePosture.IDLE;
				StartCoroutine("ResumeWalk");
			}
			return false;
		}else{
			// Outside zombie mode the cheer posture is set again on every tick.
			AC.basePosture = AnimController.eBasePosture.IDLE;
			AC.movementMode = AnimController.eMovementMode.CHEER;
		
			if(Time.time - TalkTimer > 8f && Vector3.Distance(CachedTransform.position, Game.player.CachedTransform.position) < 3f)
			{
				TalkTimer = Time.time;
				FacePoint(Game.player.CachedTransform.position);
				KZ_AudioManager.PlayVoiceOver(NormalChat, CachedTransform.position, 1f, false);
			}
			
			return true;
		}
	}
	
	/// <summary>
	/// Waits the same 3 seconds as PreventActions(3f) before walking again.
	/// </summary>
	IEnumerator ResumeWalk()
	{
		yield return new WaitForSeconds(3f);
		AC.basePosture = AnimController.eBasePosture.MOVING;
	}
	
	public override bool CustomDropLoot()
	{
		return true;
	}
	
	public override bool CustomModifyHealth(AIController.StatFields Field, int Amount)
	{
		return true;	
	}
	
	public override bool CustomApplyDamage(int Amount, GameObject Source)
	{
		return true;
	}
}
