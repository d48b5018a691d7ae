/*
 * Pulls the particles of the listed emitters toward this object every frame. Awake finds each
 * emitter's particle container, and Update walks the particles in those containers. Rigid
 * particles get a physics force, and the others are moved directly.
 */
using UnityEngine;
using System;

public class KZ_ParticleAttractor : MonoBehaviour {
	
	public GameObject[] EffectedSystems = new GameObject[0];
	public float AttractorStrength = 0;
	
	[HideInInspector]
	public bool	IsActive = true;
	
	/// <summary>
	/// Slots line up with EffectedSystems. A slot stays null when its entry is null or has no
	/// KZ_ParticleEmitter, and Update skips null slots.
	/// </summary>
	private GameObject[] Containers; 
	
	void Awake(){
		if (EffectedSystems.Length > 0){
			Containers = new GameObject[EffectedSystems.Length];
			for ( int i = 0; i < EffectedSystems.Length; i++ ){
				if (EffectedSystems[i] == null) continue;
				KZ_ParticleEmitter temp = EffectedSystems[i].GetComponent(typeof(KZ_ParticleEmitter)) as KZ_ParticleEmitter;
				if (temp){
					temp.CreateInstancesSingleton();
					Containers[i] = temp.Instances;
				}
			}
		}
	}
	
	void Update ()
	{	
		if (IsActive && Containers != null){
			foreach (GameObject PSystem in Containers){
				if (PSystem == null) continue;
				KZ_ParticleEmitterController[] ParticleBags = PSystem.GetComponentsInChildren<KZ_ParticleEmitterController>();
				
				foreach (KZ_ParticleEmitterController KPBag in ParticleBags){
					if (KPBag.IsRigid){
						// The force is AttractorStrength × 1000 × frame time, aimed at the
						// attractor and applied at its position. For example, strength 2 at 60 fps
						// gives about 33 units.
						KPBag.rigidbody.AddForceAtPosition((transform.position - KPBag.transform.position).normalized * AttractorStrength * 1000 * Time.deltaTime, transform.position); 
					} else {
						// Non-rigid particles move AttractorStrength units per second straight
						// toward the attractor, whatever the distance.
						KPBag.transform.position += (transform.position - KPBag.transform.position).normalized * AttractorStrength * Time.deltaTime;
					}
				}
			}
		}
	}
	
	void OnDrawGizmos() {
    	Gizmos.DrawIcon (transform.position, "Lazy Designer Tools/Attractor.png" );
  	}
}
