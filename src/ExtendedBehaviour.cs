/*
 * Gives MonoBehaviour subclasses lazily cached access to common components and the GameObject.
 * Each getter fills its private field on the first read, from Unity's shortcut property or
 * GetComponent, and returns the stored reference after that. The class also carries an ObjectType
 * tag.
 */
using UnityEngine;

/// <summary>
/// This script adds the functionality to cache a transform, a rigidbody,
/// an animation, a renderer and a collider. If you access those components 
/// often, this will result in a CPU performance gain. 
/// </summary>
public class ExtendedBehaviour : MonoBehaviour
{
	private Transform cachedTransform;
	public Transform CachedTransform
	{
		get
		{
			// Unity's overloaded equality treats a destroyed object as null, so a destroyed cached
			// reference is looked up again on the next read.
			if(cachedTransform == null)
				cachedTransform = transform;
			return cachedTransform;
		}
		set
		{
			if(cachedTransform == null)
				cachedTransform = transform;
			
			// The assigned value replaces the cache, so later reads return it rather than this
			// object's own transform.
			cachedTransform = value;
		}
	}
	
	private Rigidbody cachedRigidbody = null;
	public Rigidbody CachedRigidBody
	{
		get
		{
			if(cachedRigidbody == null)
				cachedRigidbody = rigidbody;
				
			return rigidbody;
		}
	}
	
	private Animation cachedAnimation = null;
	public Animation CachedAnimation
	{
		get
		{
			if(cachedAnimation == null)
				cachedAnimation = animation;
			
			return cachedAnimation;
		}
	}
	
	private Renderer cachedRenderer;
	public Renderer CachedRenderer
	{
		get
		{
			if(cachedRenderer == null)
				cachedRenderer = renderer;
			
			return cachedRenderer;
		}
		set
		{
			// Assigning null makes the next read look up this object's renderer again.
			cachedRenderer = value;
		}
	}
	
	private Collider cachedCollider;
	public Collider CachedCollider
	{
		get
		{
			if(cachedCollider == null)
				cachedCollider = collider;
			
			return cachedCollider;
		}
	}
	
	private GameObject cachedGameObject;
	public GameObject CachedGameObject
	{
		get
		{
			if(cachedGameObject == null)
				cachedGameObject = gameObject;
			
			return cachedGameObject;
		}
	}

	private CharacterController cachedCharacterController;
	public CharacterController CharacterController
	{
		get
		{
			// When no CharacterController is attached, the field stays null and every read repeats
			// the lookup.
			if(cachedCharacterController == null)
				cachedCharacterController = GetComponent<CharacterController>();
			return cachedCharacterController;
		}
	}
	
	public enum ObjectTypes
	{
		GENERIC,
		CAMERA,
		MAIN_CHARACTER,
		BOXING_STAFF,
		GAK_BLASTER,
		HEAT_RAY,
		SPLASH_GLOVES,
		WAYPOINT_MESH_CONTROLLER,
		PROGRAM,
		PC_CONTROLLER,
		PARTICLE_TESTER,
		MUCKINGTON_TEST,
		DELAYED_DESTROY,
		ALIGN_TO_SURFACE_NORMAL
	}
	
	/// <summary>
	/// The tag starts as GENERIC and is hidden from the Inspector, though it stays public and
	/// serialized.
	/// </summary>
	[HideInInspector]
	public ObjectTypes ObjectType = ObjectTypes.GENERIC;
}
