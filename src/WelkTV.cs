/*
 * TV destructible that starts a looping sound in Awake. When broken, it removes its screens and
 * the sound, and drops a red crystal that bounces along the spawn point's negative right axis.
 */
using UnityEngine;

public class WelkTV : DestructibleObject
{
	public WelkTVScreen[]	screens;
	public GameObject		redCrystal;
	public GameObject		crystalSpawnPoint;
	public AudioClip		AudioLoop;
	
	AudioSource				Audio;
	
	void Awake()
	{
		if (AudioLoop != null) {
			Audio = KZ_AudioManager.PlaySoundWithoutRandomPitch(AudioLoop, CachedTransform.position, true, 1f, 1f);
		}
	}

	public override void Break(Vector3 impactPos)
	{
		foreach(WelkTVScreen tvScreen in screens)
		{
			Destroy(tvScreen.gameObject);
		}
		
		if(Audio != null) {
			Destroy(Audio);
		}
		
		Vector3 forceVec = -crystalSpawnPoint.transform.right;
		GameObject spawnedDrop = (GameObject)Instantiate(redCrystal, crystalSpawnPoint.transform.position, Quaternion.identity);
		DropableMover	dropMover	=	spawnedDrop.AddComponent<DropableMover>();
		dropMover.collisionMask		=	(1 << LayerMask.NameToLayer("Ground")) | (1 << LayerMask.NameToLayer("Scenery"));
		// The crystal's speed is 5 times 0.2 to 1.2, giving 1 to 6 units/s before it falls onto
		// Ground or Scenery.
		dropMover.Bounce(forceVec * 5.0f * (Random.value + 0.2f));
	}
}
