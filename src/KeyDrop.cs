/*
 * When this component is disabled, it spawns a copy of the key prefab at this object's position.
 * It can also attach a shown location arrow to the key. It then adds a DropableMover that bounces
 * the key onto ground or scenery, where KeyPickup later reports its collection.
 */
using UnityEngine;
using System;

public class KeyDrop : ExtendedBehaviour {
	private GameObject key;
	private GameObject arrow;
	
	private void OnDisable(){
		if (key != null){
			Vector3 direction = UnityEngine.Random.onUnitSphere;
			while (direction.y < 0) direction.y = -direction.y;
			
			GameObject keyPickup = Instantiate(key, transform.position, Quaternion.identity) as GameObject;
			
			if (arrow != null){
				GameObject arrowHint = Instantiate(arrow, keyPickup.transform.position, Quaternion.identity) as GameObject;
                arrowHint.transform.parent = keyPickup.transform;
                LocationArrow hint = arrowHint.GetComponent<LocationArrow>();
				hint.yOffset = 2.0f;
				hint.Show();
			}
			
		
			DropableMover dropMover = keyPickup.AddComponent<DropableMover>();
			dropMover.collisionMask = (1<<LayerMask.NameToLayer("Ground"))|(1<<LayerMask.NameToLayer("Scenery"));
			
			// Launch speed is 4 times a value between 0.2 and 1.2; a random value of 0.5 gives 4 ×
			// 0.7 = 2.8.
			dropMover.Bounce(direction * 4.0f * (UnityEngine.Random.value + 0.2f));
		}else{
			Debug.Log ("Key object not defined!!!!");
		}
	}
	
	public GameObject Key{
		get{return key;}
		set{key = value;}
	}
	
	public GameObject Arrow{
		get{return arrow;}
		set{arrow = value;}
	}
}
