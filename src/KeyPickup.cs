/*
 * Main-character contact sets Game.sector2.KeyCollected and destroys this pickup's parent object.
 */
using UnityEngine;

public class KeyPickup : ExtendedBehaviour {
	
	private void OnTriggerEnter(Collider collider){
		if (collider.gameObject.GetComponent<KZMainCharacter>() != null){
			Game.sector2.KeyCollected = true;
			Destroy(transform.parent.gameObject);
		}
	}
}
