/*
 * Pooled pickup item. Respawn readies it and schedules its return to PickupManager after 10
 * seconds. While unused, each frame it is pulled toward the player when 1 to 8 units away, once
 * 1.5 s have passed since respawn. Within 1 unit, ApplyPickup adds health, points or ammo. A
 * successful pickup spawns the effect, plays the sound, and then returns the item to the pool
 * either when its animation ends or at once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Handles interactions with PickupItems (on/off animations, applies pickups to player)
/// </summary>
public class Pickup : ExtendedBehaviour {
	public enum PickupType { Health, RedCrystal, HeatRayAmmo, SplashGlovesAmmo, ToasterAmmo };
	
	public int amount = 1;
	public PickupType pickupType;
	public AudioClip sound;
	public float soundVolume = 2.0f;
	public GameObject pickupEffect;

	private bool used = false;
	private float SuckDelay;

	void Start() {
	}

	void Awake () {
	}
	
	public void Respawn() {
		// It is started by name so that StopCoroutine("DestroyObject") in Update can cancel this
		// timeout.
		StartCoroutine("DestroyObject", 10f);
		CachedTransform = GetComponent<Transform>();
		// SuckDelay records the respawn time; Update waits 1.5 s from it before pulling the item
		// toward the player.
		SuckDelay = Time.time;
		used = false;
		if (CachedRigidBody != null)
		{
			CachedRigidBody.useGravity = true;
		}
	}

	/// <summary>
	/// Applies the PickupType to player.
	/// </summary>
	/// <returns>Returns true if the user was able to pickup the item.</returns>
	bool ApplyPickup(KZMainCharacter mc) {
		bool retValue = false;
		
		// Values are capped at their maximum; for example, health 8 of 10 plus 5 gives 10. Ammo
		// for a weapon the player lacks returns false and leaves the item in the world.
		switch (pickupType) {
			case PickupType.Health:
				if((mc.Health + amount) > mc.MaxHealth)
				{
					mc.Health = mc.MaxHealth;
				}
				else
				{
					mc.Health += amount;
				}
				retValue = true;
				break;
			case PickupType.RedCrystal:
				mc.Points += amount;
				retValue = true;
				break;
			case PickupType.HeatRayAmmo:
				if(mc.HeatrayGun != null)
				{
					if((mc.HeatrayGun.CurrentAmo + amount) > mc.HeatrayGun.MaxAmo)
					{
						mc.HeatrayGun.CurrentAmo = mc.HeatrayGun.MaxAmo;
					}
					else
					{
						mc.HeatrayGun.CurrentAmo += amount;
					}
					retValue = true;
				}
				break;
			case PickupType.SplashGlovesAmmo:
				if(mc.SplashGloves != null)
				{
					if((mc.SplashGloves.CurrentAmo + amount) > mc.SplashGloves.MaxAmo)
					{
						mc.SplashGloves.CurrentAmo = mc.SplashGloves.MaxAmo;
					}
					else
					{
						mc.SplashGloves.CurrentAmo += amount;
					}
					retValue = true;
				}
				break;
			case PickupType.ToasterAmmo:
				if(mc.GakBlaster != null)
				{
					if((mc.GakBlaster.CurrentAmo + amount) > mc.GakBlaster.MaxAmo)
					{
						mc.GakBlaster.CurrentAmo = mc.GakBlaster.MaxAmo;
					}
					else
					{
						mc.GakBlaster.CurrentAmo += amount;
					}
					retValue = true;
				}
				break;
		}
		return retValue;
	}
	
	void Update() {
		if (!used && Game.player != null) {
			// Further than 1 unit away, the item can only move; it is collected at 1 unit or
			// closer.
			float distance = Vector3.Distance(CachedTransform.position, Game.player.CachedTransform.position);
			if (distance > 1.0f) {
				if (distance < 8.0f && Time.time - SuckDelay > 1.5f) {
					if (CachedRigidBody != null) 
					{
						CachedRigidBody.useGravity = false;
					}
					Vector3 Direction = CachedTransform.position - Game.player.CachedTransform.position;
					// The speed is 15 minus distance, so the pull speeds up on approach: 7 units/s
					// at 8 units and 13 units/s at 2 units.
					CachedTransform.position -= Direction.normalized * Time.deltaTime * (15.0f - distance);
				}
				return;
			}

			// A refused pickup stays unused and is retried every frame the player is in reach.
			if(!ApplyPickup(Game.player))				
				return;
		
			if(pickupEffect != null)
			{
				Instantiate(pickupEffect, CachedTransform.position, Quaternion.identity);
			}
			
			used = true;
			if (sound)
				KZ_AudioManager.PlaySound(sound, CachedTransform.position);

			if (animation && animation.clip)
			{
				animation.Play();
				StopCoroutine("DestroyObject");
				// The item returns to the pool only after the collect animation finishes,
				// replacing the 10-second timeout.
				StartCoroutine(DestroyObject(CachedAnimation.clip.length));
			}
			else
			{
				PickupManager.ReturnItem(gameObject);
			}
		}
	}
	
	/// <summary>
	/// Reset makes the collider a trigger, first adding a BoxCollider if there is none.
	/// </summary>
	public void Reset() {
		if (collider == null)
		{
			gameObject.AddComponent("BoxCollider");
		}
		collider.isTrigger = true;
	}
	
	protected IEnumerator DestroyObject(float length)
	{
		yield return new WaitForSeconds(length);
		PickupManager.ReturnItem(gameObject);
	}

}
