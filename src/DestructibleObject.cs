/*
 * Gives an object hit points and breaks it when they run out. ApplyDamage subtracts damage and
 * calls the virtual Damaged hook while points remain; at zero or below it calls the virtual Break
 * hook, untags the object and marks it broken. Subclasses can call DemolishObject from Break. It
 * turns each child into a loose rigidbody piece, scatters it, removes the parent's Rigidbody and
 * BoxCollider, and starts a fade. The applyGravity and fade flags connect those steps to
 * FixedUpdate, which pulls the pieces down with a growing force, and to Update, which fades the
 * pieces over one second and then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class DestructibleObject : ExtendedBehaviour
{
	public AudioClip hitSound;
	public AudioClip breakSound;
	public int hitPoints = 5;
	
	protected bool isBroken;
	protected bool applyGravity;
	protected int	progressiveForce;

	private bool	fade = false;
	private bool	faded= false;
	private float	fadesStartTime;
	
	void Start()
	{
		// Children go on the DestructiblePieces layer so the ignore rules below apply to them.
		foreach(Transform child in transform) {
			child.gameObject.layer = LayerMask.NameToLayer("DestructiblePieces");
		}
		
		int destructibleObject	=	LayerMask.NameToLayer("DestructibleObject");
		int noProjectileCollision = LayerMask.NameToLayer ("NoProjectileCollision");
		int destructiblePieces = LayerMask.NameToLayer ("DestructiblePieces");
		// Pieces then pass through each other, the unbroken object layer and the
		// NoProjectileCollision layer; only other layers stop them.
		Physics.IgnoreLayerCollision (destructiblePieces, noProjectileCollision);
		Physics.IgnoreLayerCollision (noProjectileCollision, destructiblePieces);
		Physics.IgnoreLayerCollision (destructiblePieces, destructiblePieces);
		Physics.IgnoreLayerCollision (destructiblePieces, destructibleObject);
	}
	
	void FixedUpdate()
	{
		if(applyGravity == true)
		{
			foreach(Transform child in transform)
			{
				Rigidbody	childRb	=	child.GetComponent<Rigidbody>();	
				if(childRb != null)
				{
					// The force grows each physics step: 50, then 120, then 190, scaled by
					// deltaTime, so pieces fall faster the longer they have been loose.
					childRb.AddForce(Vector3.down * (progressiveForce + 50)* Time.deltaTime);
				}
			}
			progressiveForce += 70;
		}
	}
	
	
	void Update()
	{
		// The fade flag is set by InitiateFade. Once FadePieces reports full transparency, the
		// object is destroyed on the next frame.
		if(fade == true)
		{
			if(faded == true)
			{
				Destroy(gameObject);
			}
			
			else
			{
				FadePieces();
			}
		}
	}
	
	public void	ApplyDamage(int damage, Vector3 impactPos)
	{
		// This guard makes Break run only once; any damage that arrives later, including delayed
		// damage, is ignored.
		if(isBroken || hitPoints <= 0)
			return;
		
		hitPoints -= damage;
		
		// For example, 5 points hit for 3 leaves 2 and calls Damaged; a second hit for 3 gives -1
		// and breaks the object.
		if(hitPoints <= 0)
		{
			Break(impactPos);
			gameObject.tag = "Untagged";
			isBroken	=	true;
			// FireHydrant plays breakSound itself in its Break, so the generic sound is skipped
			// for it.
			if (breakSound && gameObject.GetComponent<FireHydrant>() == null)
				KZ_AudioManager.PlaySound(breakSound, CachedTransform.position);
		}
		else
		{
			if (hitSound)
				KZ_AudioManager.PlaySound(hitSound, CachedTransform.position);
			Damaged(impactPos, damage, hitPoints);
		}
	}
	
	public void ApplyDamageDelayed(int damage, Vector3 impactPos, float delay)
	{
		StartCoroutine(DelayedApplyDamage(damage, impactPos, delay));
	}
	
	/// <summary>
	/// The ApplyDamage guard still applies after the wait, so an object that broke in the meantime
	/// takes no effect.
	/// </summary>
	public IEnumerator DelayedApplyDamage(int damage, Vector3 impactPos, float delay)
	{
		yield return new WaitForSeconds(delay);
		ApplyDamage(damage, impactPos);
	}
	
	public virtual void Break(Vector3 impactPos)
	{
	}
	
	public virtual void Damaged(Vector3 impactPos, int damageDone, int currentHitPoints)
	{
	}	
	
	protected void DemolishObject(Vector3 impactPos)
	{
		int downForceType;
		
		//Randomly determine if the object will go up or down
		if(Random.Range(1,3) == 1)
		{
			downForceType	=	0;
		}
		else
		{
			downForceType	=	4;
		}
		
		foreach(Transform child in transform)
		{
			Rigidbody childRb = child.gameObject.GetComponent<Rigidbody>();
			
			if(childRb == null)
			{
				childRb = child.gameObject.AddComponent<Rigidbody>();
			}

			MeshCollider childMeshCollider = child.gameObject.GetComponent<MeshCollider>();
			
			if(childMeshCollider == null)
			{
				childMeshCollider = child.gameObject.AddComponent<MeshCollider>();
			}
			// A mesh collider must be convex to collide on a non-kinematic rigidbody.
			childMeshCollider.convex = true;
			
			//Gravity is replaced by the progressive force applied in FixedUpdate
			childRb.useGravity = false;
			applyGravity = true;

			Vector3	forceDirection	=	impactPos - child.position;
			forceDirection.Normalize ();		
			
			// The integer range gives an upward push of 200 to 599.
			childRb.AddForce(Vector3.up * Random.Range(200,600) );

			Vector3	extraForceDir	=	Vector3.up;
			if(downForceType == 0)
			{
				extraForceDir	=	Vector3.left;
			}
			
			else if(downForceType == 1)
			{
				extraForceDir	=	Vector3.right;
			}
			
			else if(downForceType == 2)
			{
				extraForceDir	=	Vector3.forward;
			}
			
			else if(downForceType == 3)
			{
				extraForceDir	=	Vector3.back;
			}

			else if(downForceType == 4)
			{
				extraForceDir	=	Vector3.left + Vector3.forward;
			}
			
			else if(downForceType == 5)
			{
				extraForceDir	=	Vector3.forward + Vector3.right;
			}
			
			else if(downForceType == 6)
			{
				extraForceDir	=	Vector3.right + Vector3.back;
			}
			
			else if(downForceType == 7)
			{
				extraForceDir	=	Vector3.back + Vector3.left;
			}
			
			// The sideways push and spin follow extraForceDir. Types above 7 never occur, so the
			// initial up value is always replaced.
			childRb.AddForce(extraForceDir * Random.Range(150,350));
			childRb.AddTorque(extraForceDir * Random.Range(20, 70));
			
			// Each child takes the next of the eight directions. Starting at 4, children get
			// left+forward, forward+right, right+back, back+left, then wrap to left.
			downForceType++;
			if(downForceType == 8)
				downForceType = 0;
		}

		
		// Removing the parent's body and box leaves only the pieces to simulate and collide.
		Rigidbody rb = gameObject.GetComponent<Rigidbody>();
		Destroy(rb);
		
		BoxCollider		boxCollider		=	gameObject.GetComponent<BoxCollider>();
		Destroy(boxCollider);
		
		// The pieces fly for one second before they start fading.
		StartCoroutine(InitiateFade(1.0f));
	}
	
	protected IEnumerator DestroyObject(float length)
	{
		yield return new WaitForSeconds(length);
		Destroy(gameObject);
	}
	
	protected IEnumerator InitiateFade(float length)
	{
		yield return new WaitForSeconds(length);
		// Pieces switch to a transparent shader so the alpha changes in FadePieces become visible.
		Shader	transparentDiffuse	=	Shader.Find("Transparent/Diffuse");
		
		foreach(Transform child in transform)
		{
			if(child.renderer != null)
			{
				child.renderer.material.shader = transparentDiffuse;
			}
		}

		fadesStartTime = Time.time;
		
		fade = true;
	}	
	
	private void FadePieces()
	{
		// Lerp clamps its factor to 0..1, so alpha falls linearly over one second. At 0.25 s it is
		// 0.75; after 1 s it stays exactly 0.
		float	newAlpha	=	Mathf.Lerp(1,0, Time.time - fadesStartTime);

		foreach(Transform child in transform)
		{
			if(child.renderer != null)
			{
				Color matColor = child.gameObject.renderer.material.color;
				child.gameObject.renderer.material.color = new Color(matColor.r, matColor.g, matColor.b, newAlpha);
			}
		}
	
		// Because of the clamp, the value reaches exactly 0, and this test then flags the fade as
		// done.
		if(newAlpha == 0)
		{
			faded = true;
		}
	}
}
