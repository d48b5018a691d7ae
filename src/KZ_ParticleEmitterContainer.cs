using UnityEngine;

/// <summary>
/// Parent object for an emitter's particles; outlives the emitter only until the next frame.
/// </summary>
public class KZ_ParticleEmitterContainer : ExtendedBehaviour {
	
	private GameObject Owner;
	private bool OwnerSet;
	
	void Update(){
		if(OwnerSet){ //	Destroy leftover particles if the emitter goes away
			if (!Owner){
				Destroy(gameObject);
			}
		}
	}
	
	public void SetOwner (GameObject g){
		if (g){
			OwnerSet = true;
			Owner = g;
		}
	}
}
