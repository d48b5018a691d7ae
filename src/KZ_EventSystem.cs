/*
 * Runs a graph of events stored as KZ_EventData nodes. Awake builds the ID lookup and starts the
 * initial nodes. ActivateEvent adds a KZ_Event component to this object, copies the node's
 * settings into it and starts it. Each component calls back through EventCompleted and
 * ActivateEvent, which carry control along the node's Connections. ActiveEvents counts the events
 * still running, and the system reports completion when it drops to zero. FocusObject and
 * StoredObjects are shared state that the components read and replace as the chain runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class KZ_EventSystem : MonoBehaviour {
	
	public bool ShowGizmo;
	
	public KZ_EventSystemData EventSystemData;
	
	//EVENT DATA HOLDER
	[HideInInspector]
	public int[] EventsIndex;
	/// <summary>
	/// Parallel to EventsIndex: EventsData[i] is the node whose ID is EventsIndex[i].
	/// </summary>
	public KZ_EventData[] EventsData; 
	
	//EVENT SUPPORT DATA
	[HideInInspector]
	public int[] InitialEvents;
	[HideInInspector]
	public int[] Activators;
	
	/// <summary>
	/// The object most components act on; instantiate and set-focus events replace it mid-chain.
	/// </summary>
	public GameObject FocusObject;
	[HideInInspector]
	public Dictionary<string, GameObject> StoredObjects = new Dictionary<string, GameObject>();
	
	//INTERNAL MATERIALS
	[HideInInspector]
	public Dictionary<int, KZ_EventData> Events = new Dictionary<int, KZ_EventData>();
	/// <summary>
	/// Started events not yet completed. Example: initial [1], where 1 is a delay leading to 2: the
	/// count goes 1, then 2 when the delay activates 2, then 1 when 2 completes, then 0 when the
	/// delay finishes its completion.
	/// </summary>
	private int ActiveEvents;
	[HideInInspector]
	public int CurrentEvent;
	private KZ_Event CurrentEventComponent;
	
	void Awake()
	{
		BuildDictionary();
		Activate();
	}
	
	void BuildDictionary()
	{
		// Dictionary.Add throws on a repeated ID, and a shorter EventsData throws an index error,
		// so both arrays must match one to one with unique IDs.
		for(int i = 0; i < EventsIndex.Length; i++)
		{
			Events.Add(EventsIndex[i], EventsData[i]);
		}
	}
	
	void OnDrawGizmos()
	{
		//Icon
		if(ShowGizmo)
			Gizmos.DrawIcon(transform.position, "Lazy Designer Tools/EventSystemGizmo.png");
		
	}
	
	//CONTROLS
	public void Activate()
	{
		// With no initial events, completion is reported straight away.
		if(InitialEvents.Length > 0)
		{
			foreach(int i in InitialEvents)
				ActivateEvent(i);
		}
		else
		{
			EventSystemCompleted();
		}
	}
	
	//Debug Stuff
	public void AddEvent(KZ_EventData e)
	{
		// Throws if an event with the same ID is already stored.
		Events.Add(e.ID, e);
	}
	
	public void RemoveEvent(int i)
	{
		if(Events.ContainsKey(i))
			Events.Remove(i);
		else
			Debug.Log("Cannot remove element: " + i + " because it doesn't exist.");
	}
	
	//UTILITIES
	public void AddFocusObject(string theName, GameObject theObject)
	{
		// The indexer overwrites any object already stored under the same name.
		StoredObjects[theName] = theObject;
	}
	
	//EVENT SYSTEM COMMANDS
	public void EventCompleted()
	{
		ActiveEvents--;
		// Only the exact transition to zero reports completion.
		if(ActiveEvents == 0)
			EventSystemCompleted();
	}
	public void EventSystemCompleted()
	{
		print("Event System Completed!");
	}
	
	public void ActivateEvent(int i)
	{	
		// Counted before dispatch so that a component finishing synchronously inside InternalStart
		// brings the count back down, not below it.
		ActiveEvents++;
		
		// Throws KeyNotFoundException if no node has this ID.
		KZ_EventData e = Events[i];
		CurrentEventComponent = null;
		// The Activate_ helpers read the node through CurrentEvent, so it must be set before the
		// switch.
		CurrentEvent = i;
		
		switch(e.StringType)
		{
			case "ACTIVATOR": 
				Activate_Activator();
				// Starts nothing, so it completes at once, as an unknown type does below.
				EventCompleted();
			break;
			case "INSTANTIATE":
				Activate_Instantiate();
			break;
			case "DESTROY":
				Activate_Destroy();
			break;
			case "ANIMATOR":
				Activate_Animator();
			break;
			case "MOVER":
				Activate_Mover();
			break;
			case "ROTATOR":
				Activate_Rotator();
			break;
			case "SCALER":
				Activate_Scaler();
			break;
			case "ATTACH":
				Activate_Attach();
			break;
			case "SCRIPTCALL":
				Activate_ScriptCall();
			break;
			case "AUDIO":
				Activate_Audio();
			break;
			case "DELAY":
				Activate_Delay();
			break;
			case "SETFOCUS":
				Activate_SetFocus();
			break;
			case "STOREFOCUS":
				Activate_StoreFocus();
			break;
			case "STOREOBJECT":
				Activate_StoreObject();
			break;
			case "TINTER":
				Activate_Tinter();
			break;
			case "CONDUIT":
				//DON'T Activate anything...:)
				ActiveEvents--;
				foreach(int o in e.Connections)
				{
					ActivateEvent(o);
				}
				CurrentEventComponent = null;
			break;
			default:
				// An unrecognised type completes at once without activating its connections.
				EventCompleted();
			break;
		}
		
		// CurrentEvent is read again here; a conduit's recursive calls have changed it, but no
		// component is left set for a conduit.
		if(CurrentEventComponent)
		{
			//Build Data!
			CurrentEventComponent.Owner = this;
			// Copied before InternalStart, because a component that completes synchronously
			// activates its successors, which overwrites CurrentEvent and CurrentEventComponent.
			CurrentEventComponent.CompletionEvents = Events[CurrentEvent].Connections.ToArray();
			
			CurrentEventComponent.InternalStart(); //Now, Start the Event. :)
		}
	}
	
	//EVENT DATA
	
	void Activate_Activator()
	{
	}
	
	/// <summary>
	/// Each helper below adds a fresh component to this GameObject and copies the current node's
	/// fields into it; the component is started after the switch.
	/// </summary>
	void Activate_Instantiate()
	{
		KZ_Event_Instantiate newEvent = gameObject.AddComponent<KZ_Event_Instantiate>();
		newEvent.TargetObject = Events[CurrentEvent].TargetObject;
		CurrentEventComponent = newEvent;
	}
	
	void Activate_Destroy()
	{
		KZ_Event_Destroy newEvent = gameObject.AddComponent<KZ_Event_Destroy>();
		CurrentEventComponent = newEvent;
	}
	
	void Activate_Animator()
	{
		KZ_Event_Animator newEvent = gameObject.AddComponent<KZ_Event_Animator>();
		newEvent.AnimationName = Events[CurrentEvent].Animation;
		CurrentEventComponent = newEvent;
	}
	
	void Activate_Mover()
	{
		KZ_Event_Mover newEvent = gameObject.AddComponent<KZ_Event_Mover>();
		newEvent.SpaceType = this.Events[CurrentEvent].SpaceType;
		newEvent.MoveType = this.Events[CurrentEvent].MoveType;
		newEvent.InterpolationType = this.Events[CurrentEvent].InterpolationType;
		newEvent.Translate = this.Events[CurrentEvent].Translate;
		newEvent.Duration = Events[CurrentEvent].Duration;
		CurrentEventComponent = newEvent;
	}
	
	void Activate_Rotator()
	{
		KZ_Event_Rotator newEvent = gameObject.AddComponent<KZ_Event_Rotator>();
		newEvent.SpaceType = this.Events[CurrentEvent].SpaceType;
		newEvent.MoveType = this.Events[CurrentEvent].MoveType;
		newEvent.InterpolationType = this.Events[CurrentEvent].InterpolationType;
		newEvent.Translate = this.Events[CurrentEvent].Translate;
		newEvent.Duration = Events[CurrentEvent].Duration;
		CurrentEventComponent = newEvent;
	}
	
	void Activate_Scaler()
	{
		KZ_Event_Scaler newEvent = gameObject.AddComponent<KZ_Event_Scaler>();
		newEvent.MoveType = this.Events[CurrentEvent].MoveType;
		newEvent.InterpolationType = this.Events[CurrentEvent].InterpolationType;
		newEvent.Translate = this.Events[CurrentEvent].Translate;
		newEvent.Duration = Events[CurrentEvent].Duration;
		CurrentEventComponent = newEvent;
	}
	
	void Activate_Attach()
	{
		KZ_Event_Attach newEvent = gameObject.AddComponent<KZ_Event_Attach>();
		newEvent.TargetObject = Events[CurrentEvent].TargetObject;
		// Attach reuses the node's Translate as its offset.
		newEvent.Offset = this.Events[CurrentEvent].Translate;
		CurrentEventComponent = newEvent;
	}
	
	void Activate_ScriptCall()
	{
		KZ_Event_ScriptCall newEvent = gameObject.AddComponent<KZ_Event_ScriptCall>();
		newEvent.ScriptCallFunction = Events[CurrentEvent].ScriptCallFunction;
		CurrentEventComponent = newEvent;
	}
	
	void Activate_Audio()
	{
		KZ_Event_Audio newEvent = gameObject.AddComponent<KZ_Event_Audio>();
		newEvent.Clip = Events[CurrentEvent].AudioClipTarget;
		CurrentEventComponent = newEvent;
	}
	
	void Activate_Delay()
	{
		KZ_Event_Delay newEvent = gameObject.AddComponent<KZ_Event_Delay>();
		newEvent.Duration = Events[CurrentEvent].Duration;
		CurrentEventComponent = newEvent;
	}
	
	void Activate_SetFocus()
	{
		KZ_Event_SetFocus newEvent = gameObject.AddComponent<KZ_Event_SetFocus>();
		newEvent.SetFocusName = Events[CurrentEvent].SetFocusName;
		CurrentEventComponent = newEvent;
	}
	
	void Activate_StoreFocus()
	{
		KZ_Event_StoreFocus newEvent = gameObject.AddComponent<KZ_Event_StoreFocus>();
		newEvent.SetFocusName = Events[CurrentEvent].SetFocusName;
		CurrentEventComponent = newEvent;
	}
	
	void Activate_StoreObject()
	{
		KZ_Event_StoreObject newEvent = gameObject.AddComponent<KZ_Event_StoreObject>();
		newEvent.SetFocusName = Events[CurrentEvent].SetFocusName;
		newEvent.TargetObject = Events[CurrentEvent].TargetObject;
		CurrentEventComponent = newEvent;
	}
	
	void Activate_Tinter()
	{
		KZ_Event_Tinter newEvent = gameObject.AddComponent<KZ_Event_Tinter>();
		newEvent.InterpolationType = Events[CurrentEvent].InterpolationType; 
		newEvent.Duration = Events[CurrentEvent].Duration;
		newEvent.TintColor = Events[CurrentEvent].TintColor;
		CurrentEventComponent = newEvent;
	}
}
