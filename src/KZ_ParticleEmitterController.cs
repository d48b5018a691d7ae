/*
 * Runs one emitted particle. Until its lifespan runs out, it moves, scales and recolours itself
 * each frame from settings the emitter copied in; then it dies and may spawn a death prefab.
 * EmitPrefab fills the public fields and calls Setup once, and after that Update repeats the same
 * Move, Scale and AdjustColor steps. Rigid particles leave their movement to the Rigidbody and can
 * die on collision.
 */
using UnityEngine;

public class KZ_ParticleEmitterController : ExtendedBehaviour {

	//	Attached KZ_ParticleEmitter for this particle
	public KZ_ParticleEmitter Owner;
	
	private float			PublicLifespan;
	/// <summary>
	/// Reciprocal of the lifespan, so age × InternalLifespan runs from 0 to 1 over the particle's
	/// life.
	/// </summary>
	private float			InternalLifespan;

	public bool		IsRigid;
	public bool		DieOnCollision;
	public bool		CameraFacing;
	public bool		CollideWithOtherParticles;
	public bool		AnimateAlphaOnly;
	public bool		UseVertexColors;
	
	public GameObject	EmitOnDeath;
	public bool	DebugMode;
	
	private float	SpawnTime;
	
	public MeshFilter	CachedMeshFilter;
	public Mesh			CachedMesh;
	public Mesh[]		CachedMeshes;
	
	public Transform	CachedOwnerTransform;
	
	public bool	IsActive = true;
	
	public Vector3	BaseScale = new Vector3(0, 0, 0);
	public Vector3	WorldVelocity = new Vector3(0, 0, 0);
	public Vector3	LocalVelocity = new Vector3(0, 0, 0);
	
	public Vector3	WorldForce = new Vector3(0, 0, 0);
	public Vector3	LocalForce = new Vector3(0, 0, 0);
	
	public Vector3	AngularVelocity = new Vector3(0, 0, 0);
	
	public bool	SimulateInWorldSpace = true;
	
	public Vector3[]	ScaleAnimation = new Vector3[0];
	public Color[]		ColorAnimation = new Color[0];
	
	public float Lifespan{
		get{
			return PublicLifespan;
		}
		set{
			PublicLifespan = value;
			// A lifespan of zero makes this positive infinity under float division, and Update
			// then kills the particle on its first frame because no age is below zero.
			InternalLifespan = 1 / value;
		}
	}
		
	void Awake (){
		CachedTransform = transform;
		SpawnTime = Time.time;
	}
	
	void Update () 
	{
		if (IsActive){
			// EmitPrefab does not assign SimulateInWorldSpace, so it stays true and the Owner
			// check does not stop these particles. Once the emitter is gone, its container
			// destroys itself and removes them.
			if (Owner || SimulateInWorldSpace){
				if (Time.time - SpawnTime < PublicLifespan){
					Move();
					Scale();
					AdjustColor();
				} else {
					Die();
				}
			}
		}
	}
	
	public void Setup(){
		SetupVars();
		Move();
		Scale();
		AdjustColor();
	}
	
	void SetupVars(){
		// Reading MeshFilter.mesh gives the particle its own mesh instance, so later vertex-colour
		// writes change only this particle. A filter on the particle itself takes priority.
		// Otherwise child meshes are gathered in order, and any slots for filters without a mesh
		// stay null at the end of the array.
		if (UseVertexColors){
			MeshFilter Temp = GetComponent(typeof(MeshFilter)) as MeshFilter;
			if (Temp){
				CachedMesh = Temp.mesh;
			} else {
				int MeshFilterIndex = 0;
				MeshFilter[] MeshFilters = GetComponentsInChildren<MeshFilter>();
				if (MeshFilters.Length > 0){
					CachedMeshes = new Mesh[MeshFilters.Length];
					foreach (MeshFilter Filter in MeshFilters){
						Mesh ChildMesh = Filter.mesh;
						if (ChildMesh){
							CachedMeshes[MeshFilterIndex] = ChildMesh;
							MeshFilterIndex++;
						}
					}
				}
			}
		}
	}
	
	void Die (){
	
		if (EmitOnDeath){
			// The death prefab appears at the particle's position and rotation just before the
			// particle is destroyed.
			GameObject o = Instantiate(EmitOnDeath, CachedTransform.position, CachedTransform.rotation) as GameObject;
			// The emitter's name is added while the emitter still exists.
			if (Owner)
				o.name = o.name + "_" + Owner.gameObject.name;
		}
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Integrates once per frame over Time.deltaTime. Forces are added to the velocities first.
	/// Then the position moves by the local velocity along the owner's right, up and forward axes,
	/// or the particle's own axes when no owner transform is set, plus the world velocity. The
	/// Euler angles advance by AngularVelocity degrees per second.
	/// </summary>
	void Move()
	{
		if (!IsRigid){
			float dT = Time.deltaTime;
			
			Vector3 tempVelocity = LocalVelocity;
			if (CachedOwnerTransform != null){
				tempVelocity += CachedOwnerTransform.right * LocalForce.x * dT;
				tempVelocity += CachedOwnerTransform.up * LocalForce.y * dT;
				tempVelocity += CachedOwnerTransform.forward * LocalForce.z * dT;
			} else {
				tempVelocity += CachedTransform.right * LocalForce.x * dT;
				tempVelocity += CachedTransform.up * LocalForce.y * dT;
				tempVelocity += CachedTransform.forward * LocalForce.z * dT;
			}
			LocalVelocity = tempVelocity;
			
			tempVelocity = WorldVelocity;
			tempVelocity.x += WorldForce.x * dT;
			tempVelocity.y += WorldForce.y * dT;
			tempVelocity.z += WorldForce.z * dT;
			WorldVelocity = tempVelocity;
			
			tempVelocity = CachedTransform.position;
			if (CachedOwnerTransform != null){
				tempVelocity += CachedOwnerTransform.right * LocalVelocity.x * dT;
				tempVelocity += CachedOwnerTransform.up * LocalVelocity.y * dT;
				tempVelocity += CachedOwnerTransform.forward * LocalVelocity.z * dT;
			} else {
				tempVelocity += CachedTransform.right * LocalVelocity.x * dT;
				tempVelocity += CachedTransform.up * LocalVelocity.y * dT;
				tempVelocity += CachedTransform.forward * LocalVelocity.z * dT;
			}
			
			tempVelocity.x += WorldVelocity.x * dT;
			tempVelocity.y += WorldVelocity.y * dT;
			tempVelocity.z += WorldVelocity.z * dT;
			CachedTransform.position = tempVelocity;
			
			tempVelocity = CachedTransform.eulerAngles;
			tempVelocity.x += AngularVelocity.x * dT;
			tempVelocity.y += AngularVelocity.y * dT;
			tempVelocity.z += AngularVelocity.z * dT;
			CachedTransform.eulerAngles = tempVelocity;
		}
		if (CameraFacing){
			// Points the particle's forward axis along the camera's backward direction, using the
			// camera's up, so every particle faces the camera plane the same way.
			CachedTransform.LookAt(CachedTransform.position + Camera.mainCamera.transform.rotation * Vector3.back, Camera.mainCamera.transform.rotation * Vector3.up);
		}
		
	}
	
	void Scale(){
		if (ScaleAnimation.Length > 0){
			// Maps age onto frame indices 0 to Length-1, and the blended frame is multiplied onto
			// BaseScale. With 3 frames, a lifespan of 2 and an age of 1.5, this gives 1.5, halfway
			// between frames 1 and 2.
			float AnimationConstant = (Time.time - SpawnTime) * InternalLifespan * (ScaleAnimation.Length - 1);
			float Lerp = AnimationConstant % 1;
	
			int currentframe = (int)Mathf.Floor(AnimationConstant);
			int nextframe = (int)Mathf.Ceil(AnimationConstant);
			
			Vector3 TempVector = BaseScale;
			if (nextframe < ScaleAnimation.Length) {
				Vector3 LerpedVector = Vector3.Lerp(ScaleAnimation[currentframe], ScaleAnimation[nextframe], Lerp);
				TempVector.x *= LerpedVector.x;
				TempVector.y *= LerpedVector.y;
				TempVector.z *= LerpedVector.z;
				CachedTransform.localScale = TempVector;
			} else {
				Vector3 LerpedVector = ScaleAnimation[currentframe];
				TempVector.x *= LerpedVector.x;
				TempVector.y *= LerpedVector.y;
				TempVector.z *= LerpedVector.z;
				CachedTransform.localScale = TempVector;
			}
		}
	}
	
	void AdjustColor(){
		if (ColorAnimation.Length > 0){
			// Spread over Length rather than Length-1, so colour is written only while the upper
			// frame exists. With 2 frames and a lifespan of 4, age 3 gives 1.5 and nextframe 2, so
			// nothing is written and the last colour stays.
			float AnimationConstant = (Time.time - SpawnTime) * InternalLifespan * ColorAnimation.Length;
			float Lerp = AnimationConstant % 1;
	
			int currentframe = (int)Mathf.Floor(AnimationConstant);
			int nextframe = (int)Mathf.Ceil(AnimationConstant);
			
			if (nextframe < ColorAnimation.Length) {
				if (UseVertexColors){
					if (CachedMesh){
						Vector3[] Verts = CachedMesh.vertices;
						Color[] VertexColors = CachedMesh.colors;
						Color[] NewVertexColors = new Color[Verts.Length];
						// Bounded by the colours too only when the alpha alone is animated, since that
						// keeps each vertex's own colour and a mesh may carry no vertex colours.
						for (int i = 0; i < Verts.Length && (i < VertexColors.Length || !AnimateAlphaOnly); i++){
							if (AnimateAlphaOnly){
								Color TempCurrentColor = VertexColors[i];
								TempCurrentColor.a = Mathf.Lerp(ColorAnimation[currentframe].a, ColorAnimation[nextframe].a, Lerp);
								NewVertexColors[i] = TempCurrentColor;
							} else {
								NewVertexColors[i] = Color.Lerp(ColorAnimation[currentframe], ColorAnimation[nextframe], Lerp);
							}
						}
						CachedMesh.colors = NewVertexColors;
					}else{
						foreach (Mesh CMesh in CachedMeshes){	
							Vector3[] Verts = CMesh.vertices;
							Color[] NewVertexColors = new Color[Verts.Length];
							for (int i = 0; i < Verts.Length && (i < CMesh.colors.Length || !AnimateAlphaOnly); i++){
								if (AnimateAlphaOnly){
									Color TempCurrentColor = CMesh.colors[i];
									TempCurrentColor.a = Mathf.Lerp(ColorAnimation[currentframe].a, ColorAnimation[nextframe].a, Lerp);
									NewVertexColors[i] = TempCurrentColor;
								} else {
									NewVertexColors[i] = Color.Lerp(ColorAnimation[currentframe], ColorAnimation[nextframe], Lerp);
								}
							}
							CMesh.colors = NewVertexColors;
						}
					}
				}else{
					// Without vertex colours the blended colour goes onto every material of the
					// renderer, and AnimateAlphaOnly is not checked here.
					foreach (Material Mat in renderer.materials){
						Mat.color = Color.Lerp(ColorAnimation[currentframe], ColorAnimation[nextframe], Lerp);
					}
				}
			}
		}
	}
	
	void OnCollisionEnter(Collision c){
		if (IsRigid && DieOnCollision){
			// Other particles carry the KZParticle tag from EmitPrefab, so hitting one kills this
			// particle only when CollideWithOtherParticles is set.
			if (c.gameObject.tag != "KZParticle" || CollideWithOtherParticles){
				Die();
			}
		}
	}
	
	void OnDrawGizmos() {
    	if (DebugMode){
			Gizmos.DrawIcon (CachedTransform.position, "Particle.png" );
		}
  	}
}
