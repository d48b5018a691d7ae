/*
 * Spawns particle prefabs on a random timer and sets up each one's motion, scale, colour and
 * lifetime. Awake creates a container object, and every spawned particle is parented under it.
 * Update draws the next delay and calls Emit, which picks a count and positions and passes each
 * position to EmitPrefab. EmitPrefab copies the emitter's settings, with per-axis randomness, into
 * a KZ_ParticleEmitterController that then runs the particle. A OneShot emitter emits once and
 * destroys itself after MaxLifespan seconds.
 */
using UnityEngine;
using System.Collections;
using System;

public class KZ_ParticleEmitter : ExtendedBehaviour {
	
	public	GameObject[] Prefabs;
	
	//	Emission Rate and Amount
	public float MinInitialScale = 1;
	public float MaxInitialScale = 1;
	public float MinLifespan = 1;
	public float MaxLifespan = 1;
	public float MinEmissionRate = 1;
	public float MaxEmissionRate = 1;
	public int	MinEmissionAmount = 1;
	public int	MaxEmissionAmount = 1;
	private bool DebugMode = false;
	public bool IsRigid = false;
	private bool CollideWithOtherParticles = false;
	public bool DieOnCollision = false;
	public bool RandomizeInitialRotation = false;
	public bool OneShot = false;
	
	//	Basic Emission Forces
	public Vector3 InitialWorldVelocity = new Vector3(0, 0, 0);
	public Vector3 InitialLocalVelocity = new Vector3(0, 0, 0);
	public Vector3 InitialRandomVelocity = new Vector3(0, 0, 0);
	public Vector3 WorldForce = new Vector3(0, 0, 0);
	public Vector3 LocalForce = new Vector3(0, 0, 0);
	public Vector3 RandomForce = new Vector3(0, 0, 0);
	public float Mass	= 1;
	
	//	Angular Motion
	public Vector3 AngularVelocity = new Vector3(0, 0, 0);
	public Vector3 RandomAngularVelocity = new Vector3(0, 0, 0);
	
	//	Misc
	public bool CameraFacing = true;
	public bool SimulateInWorldSpace = true;
	
	public GameObject EmitterMesh;
	
	//	Emission Area
	public Vector3 MinEmissionRadius = new Vector3(0, 0, 0);
	public Vector3 MaxEmissionRadius = new Vector3(0, 0, 0);
	
	public Vector3[] ScaleAnimation;
	public Color[] ColorAnimation;
	public bool	UseVertexColors = true;
	public bool	AnimateAlphaOnly	= false;
	public Color[] RandomInitialColorSet;
	
	public GameObject[] EmitOnDeathPrefabs;
	
	[HideInInspector]
	public GameObject Instances;
	[HideInInspector]
	public bool IsActive = true;
		
	private float	LastEmission;
	private float 	NextEmission;
	private bool	OneShotFired;
	
	void Awake(){
		CachedTransform = gameObject.transform;
		CreateInstancesSingleton();
	}
	
	void Update ()
	{	
		// LastEmission and NextEmission start at 0, so the first burst comes on the first frame
		// where Time.time is above 0. After that NextEmission acts as a delay in seconds: rates
		// 0.5 and 1 give one burst every half second to one second.
		if (Prefabs.Length > 0 && Time.time - LastEmission > NextEmission){
			LastEmission = Time.time;
			SetNextEmissionDelay();
			Emit();
		}
	}
	
	/// <summary>
	/// The Instances check keeps one container per emitter, even though both this Awake and
	/// KZ_ParticleAttractor.Awake call this method. When SimulateInWorldSpace is false, the
	/// container becomes a child of the emitter, so particles already emitted follow the emitter as
	/// it moves.
	/// </summary>
	public void CreateInstancesSingleton (){
		if(!Instances){
			Instances = new GameObject(gameObject.name + "Instances_ID");
			Instances.transform.position = CachedTransform.position;
			KZ_ParticleEmitterContainer PContainer = Instances.AddComponent("KZ_ParticleEmitterContainer") as KZ_ParticleEmitterContainer;
			PContainer.SetOwner(gameObject);
			if (!SimulateInWorldSpace) { 	//	Run particles in World Space or Local Space
				PContainer.CachedTransform.parent = CachedTransform; 
			}
		}
	}
	
	void OnDrawGizmos() {
    	Gizmos.DrawIcon (CachedTransform.position, "Lazy Designer Tools/Emitter.png" );
  	}
	
	void SetNextEmissionDelay(){
		NextEmission = UnityEngine.Random.Range(MinEmissionRate, MaxEmissionRate);
	}
	
	void Emit (){
		if (!OneShotFired){
			// The integer Range excludes its upper bound, hence the +1. Amounts 1 and 3 give 1, 2
			// or 3 particles.
			int ParticlesToEmit = UnityEngine.Random.Range(MinEmissionAmount, MaxEmissionAmount + 1);
			if (Prefabs != null){
				for (int i = 0; i < ParticlesToEmit; i++){
				
					Vector3 EmissionLocation;
					
					// With an emitter mesh, each of the ParticlesToEmit passes spawns one particle
					// at every mesh vertex. Each vertex is used in mesh-local coordinates, added
					// to the emitter position. A 24-vertex mesh with an amount of 2 spawns 48
					// particles.
					if (EmitterMesh != null){
						MeshFilter MeshFilt = EmitterMesh.GetComponent(typeof(MeshFilter)) as MeshFilter;
						if (MeshFilt != null){
							foreach (Vector3 Vertex in MeshFilt.mesh.vertices){
								EmitPrefab(Vertex);
							}
						}
					} else {
						EmissionLocation = new Vector3();
						
						// Each coordinate gets a size between the min and max radius and a random
						// sign, so it lies between min and max in absolute value on either side of
						// the emitter.
						EmissionLocation.x = UnityEngine.Random.Range(MinEmissionRadius.x, MaxEmissionRadius.x) * GetRandomPosNeg();
						EmissionLocation.y = UnityEngine.Random.Range(MinEmissionRadius.y, MaxEmissionRadius.y) * GetRandomPosNeg();
						EmissionLocation.z = UnityEngine.Random.Range(MinEmissionRadius.z, MaxEmissionRadius.z) * GetRandomPosNeg();
					
						EmitPrefab(EmissionLocation);
					}
				}
			}
		}
		// OneShotFired is set after the first Emit, so later calls spawn nothing. OneShotComplete
		// waits MaxLifespan, the longest lifespan a particle can draw, and then destroys the
		// emitter. The container then sees its owner gone and destroys itself along with the
		// particles under it.
		if (OneShot && !OneShotFired){
			OneShotFired = true;
			StartCoroutine(OneShotComplete());
		}
	}
	
	IEnumerator OneShotComplete(){
		yield return new WaitForSeconds(MaxLifespan);
		Destroy(gameObject);
	}
	
	void EmitPrefab(Vector3 pos){
	
		if (Prefabs != null){
			GameObject o = Instantiate(Prefabs[UnityEngine.Random.Range(0, Prefabs.Length)], CachedTransform.position + pos, new Quaternion()) as GameObject;
			// KZ_ParticleEmitterController.OnCollisionEnter checks this tag to tell particles
			// apart from other colliders.
			o.tag = "KZParticle";
			KZ_ParticleEmitterController PBag = o.GetComponent(typeof(KZ_ParticleEmitterController)) as KZ_ParticleEmitterController;
			if (PBag == null){
				PBag = o.AddComponent(typeof(KZ_ParticleEmitterController)) as KZ_ParticleEmitterController;
			}
			
			PBag.CachedTransform.parent = Instances.transform;
			
			PBag.DebugMode = DebugMode;
			PBag.Owner = this;
			
			// The random factor multiplies the prefab's own scale. BaseScale keeps the result so
			// that Scale() can multiply it by the animation frames.
			Vector3 InitialScale = PBag.CachedTransform.localScale * UnityEngine.Random.Range(MinInitialScale, MaxInitialScale);
			PBag.BaseScale = InitialScale;
			PBag.CachedTransform.localScale = InitialScale;
			
			PBag.Lifespan = UnityEngine.Random.Range(MinLifespan, MaxLifespan);
			PBag.ScaleAnimation = ScaleAnimation;
			PBag.CameraFacing = CameraFacing;
			PBag.DieOnCollision = DieOnCollision;
			
			PBag.CachedOwnerTransform = this.CachedTransform;
			
			// InitialLocalVelocity expressed along the emitter's right, up and forward axes. It
			// orients particles whose rotation is not randomized and, for rigid particles, adds to
			// the starting velocity.
			Vector3 InitialLocalVector = new Vector3(0, 0, 0);
			InitialLocalVector += CachedTransform.right * InitialLocalVelocity.x;
			InitialLocalVector += CachedTransform.up * InitialLocalVelocity.y;
			InitialLocalVector += CachedTransform.forward *InitialLocalVelocity.z;
			
			PBag.LocalVelocity = InitialLocalVelocity;
			
			if (RandomizeInitialRotation){
				PBag.CachedTransform.eulerAngles = new Vector3(UnityEngine.Random.Range(0,359), UnityEngine.Random.Range(0, 358), UnityEngine.Random.Range(0,360));
			} else {
				if (InitialLocalVector != Vector3.zero){
					PBag.CachedTransform.rotation = Quaternion.FromToRotation(Vector3.forward, InitialLocalVector);
				}
			}
			
			// InitialWorldVelocity plus a per-axis offset of up to InitialRandomVelocity in either
			// direction. A base y of 5 with a random y of 2 gives y between 3 and 7. Forces and
			// angular velocity below follow the same pattern.
			Vector3 RandomVelocity = InitialWorldVelocity;
			RandomVelocity.x += UnityEngine.Random.Range(0, InitialRandomVelocity.x) * GetRandomPosNeg();
			RandomVelocity.y += UnityEngine.Random.Range(0, InitialRandomVelocity.y) * GetRandomPosNeg();
			RandomVelocity.z += UnityEngine.Random.Range(0, InitialRandomVelocity.z) * GetRandomPosNeg();
			PBag.WorldVelocity = RandomVelocity;
			
			PBag.LocalForce = LocalForce;
			
			Vector3 TempForce = WorldForce;
			TempForce.x += UnityEngine.Random.Range(0, RandomForce.x) * GetRandomPosNeg();
			TempForce.y += UnityEngine.Random.Range(0, RandomForce.y) * GetRandomPosNeg();
			TempForce.z += UnityEngine.Random.Range(0, RandomForce.z) * GetRandomPosNeg();
			PBag.WorldForce = TempForce;
			
			Vector3 AngularVelocityWithRandom = AngularVelocity;
			AngularVelocityWithRandom.x += UnityEngine.Random.Range(0, RandomAngularVelocity.x) * GetRandomPosNeg();
			AngularVelocityWithRandom.y += UnityEngine.Random.Range(0, RandomAngularVelocity.y) * GetRandomPosNeg();
			AngularVelocityWithRandom.z += UnityEngine.Random.Range(0, RandomAngularVelocity.z) * GetRandomPosNeg();
			PBag.AngularVelocity = AngularVelocityWithRandom;
			
			PBag.ColorAnimation = ColorAnimation;
			PBag.UseVertexColors = UseVertexColors;
			PBag.AnimateAlphaOnly = AnimateAlphaOnly;
			// A death prefab is drawn per particle, so particles from one emitter may spawn
			// different prefabs when they die.
			if (EmitOnDeathPrefabs.Length > 0){
				PBag.EmitOnDeath = EmitOnDeathPrefabs[UnityEngine.Random.Range(0, EmitOnDeathPrefabs.Length)];
			}
			
			// Rigid particles are moved by Unity physics rather than by Move, so their starting
			// velocity, force and spin go onto the Rigidbody. A collider or body already on the
			// prefab is reused.
			if (IsRigid){ //	Add RigidBody and BoxCollider to particle
				PBag.IsRigid = true;
				PBag.CollideWithOtherParticles = CollideWithOtherParticles;
				BoxCollider Collider = o.GetComponent(typeof(BoxCollider)) as BoxCollider;
				if (Collider == null){
					o.AddComponent(typeof(BoxCollider));
				}
				Rigidbody Body = o.GetComponent(typeof(Rigidbody)) as Rigidbody;
				if (Body == null){
					Body = o.AddComponent(typeof(Rigidbody)) as Rigidbody;
				}
				Body.angularVelocity = AngularVelocityWithRandom;
				Body.mass = Mass;
				Body.velocity = InitialLocalVector + RandomVelocity;
				Body.AddForce(TempForce + LocalForce);
			}
			
			// Caches the particle's meshes, which the tinting below relies on. It also applies the
			// first Move, Scale and AdjustColor right away from the copied settings.
			PBag.Setup();
			
			// One tint is drawn per particle. It goes onto every vertex of the cached mesh or
			// meshes, or onto every material when vertex colours are off.
			if (RandomInitialColorSet.Length > 0){
				int RandomTint = UnityEngine.Random.Range(0, RandomInitialColorSet.Length); // No need to calculate this over and over....
				
				if (UseVertexColors){
					if (PBag.CachedMesh){
						Vector3[] Verts = PBag.CachedMesh.vertices;
						Color[] NewVertexColors = new Color[Verts.Length];
						for (int i = 0; i < Verts.Length; i++){
							NewVertexColors[i] = RandomInitialColorSet[RandomTint];
						}
						PBag.CachedMesh.colors = NewVertexColors;
					}else if (PBag.CachedMeshes.Length > 0){
						foreach (Mesh CMesh in PBag.CachedMeshes){	
							Vector3[] Verts = CMesh.vertices;
							Color[] NewVertexColors = new Color[Verts.Length];
							for (int i = 0; i < Verts.Length; i++){
								NewVertexColors[i] = RandomInitialColorSet[RandomTint];
							}
							CMesh.colors = NewVertexColors;
						}
					}
				}else{
					foreach (Material Mat in o.renderer.materials){
						Mat.color = RandomInitialColorSet[RandomTint];
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The integer Range(0, 2) yields 0 or 1, so this returns 1 or -1 with equal odds.
	/// </summary>
	float GetRandomPosNeg()	
	{
		return 1 - UnityEngine.Random.Range(0, 2) * 2;
	}
}
