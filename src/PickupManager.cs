/*
 * Keeps fixed-size pools of pickup objects, one queue per pickup type, so pickups are reused
 * instead of being created and destroyed during play. The prefab fields must be assigned before
 * Init, which instantiates each pool inactive under Game.PickupContainer. GetPickup then takes an
 * item from the matching queue, places it, activates it and respawns it, and ReturnItem hides the
 * item and puts it back. Reset parks and deactivates the items still in the queues, and Shutdown
 * destroys them. Reset and Shutdown touch only items currently in a queue, so pickups that were
 * handed out and not returned are left alone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PickupManager
{
    /// <summary>
    /// Set by Init and cleared by Shutdown. When it is false, Reset and Shutdown only log an error
    /// and carry on.
    /// </summary>
    public static bool Initialized = false;


    /// <summary>
    /// Prefabs to clone. All five are expected to be assigned before Init and to carry a Pickup
    /// component.
    /// </summary>
    public static GameObject HealthPickup = null;
    public static GameObject RedCrystalPickup = null;
    public static GameObject HeatrayAmoPickup = null;
    public static GameObject SplashgloveAmoPickup = null;
    public static GameObject GakBlasterAmoPickup = null;

    /// <summary>
    /// Each queue holds only the items currently available. An item handed out by GetPickup is in
    /// no queue until ReturnItem enqueues it again.
    /// </summary>
    private static Queue<Pickup> HealthQueue = new Queue<Pickup>(NumHealth);
    private static Queue<Pickup> CrystalQueue = new Queue<Pickup>(NumRedCrystals);
    private static Queue<Pickup> HeatrayQueue = new Queue<Pickup>(NumHeatrayAmo);
    private static Queue<Pickup> GloveQueue = new Queue<Pickup>(NumSplashGlovesAmo);
    /// <summary>
    /// Filled from GakBlasterAmoPickup and served for the ToasterAmmo type.
    /// </summary>
    private static Queue<Pickup> ToastQueue = new Queue<Pickup>(NumToasterAmo);

    /// <summary>
    /// Scratch queue in which Reset rebuilds each pool in turn; after Reset it is the same object
    /// as ToastQueue.
    /// </summary>
    private static Queue<Pickup> ResetQueue;

    /// <summary>
    /// Pool sizes are hard limits: once a queue is empty, GetPickup gives null rather than growing
    /// the pool.
    /// </summary>
    private const int NumHealth = 5;
    private const int NumRedCrystals = 25;
    private const int NumHeatrayAmo = 5;
    private const int NumSplashGlovesAmo = 5;
    private const int NumToasterAmo = 5;

    public static void Init()
    {
        // A missing prefab is only logged; the loops below still run.
        if (HealthPickup == null || RedCrystalPickup == null || HeatrayAmoPickup == null || SplashgloveAmoPickup == null || GakBlasterAmoPickup == null)
        {
            Debug.LogError("Pickup prefabs are NULL!");
        }

        GameObject go;
        Pickup p;

        // Each call adds a full set to every queue. Calling Init again without Shutdown doubles
        // the pools, for example 5 health items become 10.
        for (int i = 0; i < NumHealth; ++i)
        {
            go = (GameObject)GameObject.Instantiate(HealthPickup, Vector3.zero, Quaternion.identity);
            p = go.GetComponent<Pickup>();

            if (p == null)
            {
                Debug.LogError("Created game object does not have pickup component");
            }

            HealthQueue.Enqueue(p);

            // Items are parented under Game.PickupContainer and stored inactive until GetPickup
            // hands them out.
            go.transform.parent = Game.PickupContainer.transform;
            go.active = false;
        }

        for (int i = 0; i < NumRedCrystals; ++i)
        {
            go = (GameObject)GameObject.Instantiate(RedCrystalPickup, Vector3.zero, Quaternion.identity);
            p = go.GetComponent<Pickup>();

            if (p == null)
            {
                Debug.LogError("Created game object does not have pickup component");
            }

            CrystalQueue.Enqueue(p);

            go.transform.parent = Game.PickupContainer.transform;
            go.active = false;
        }

        for (int i = 0; i < NumHeatrayAmo; ++i)
        {
            go = (GameObject)GameObject.Instantiate(HeatrayAmoPickup, Vector3.zero, Quaternion.identity);
            p = go.GetComponent<Pickup>();

            if (p == null)
            {
                Debug.LogError("Created game object does not have pickup component");
            }

            HeatrayQueue.Enqueue(p);

            go.transform.parent = Game.PickupContainer.transform;
            go.active = false;
        }

        for (int i = 0; i < NumSplashGlovesAmo; ++i)
        {
            go = (GameObject)GameObject.Instantiate(SplashgloveAmoPickup, Vector3.zero, Quaternion.identity);
            p = go.GetComponent<Pickup>();

            if (p == null)
            {
                Debug.LogError("Created game object does not have pickup component");
            }

            GloveQueue.Enqueue(p);

            go.transform.parent = Game.PickupContainer.transform;
            go.active = false;
        }

        for (int i = 0; i < NumToasterAmo; ++i)
        {
            go = (GameObject)GameObject.Instantiate(GakBlasterAmoPickup, Vector3.zero, Quaternion.identity);
            p = go.GetComponent<Pickup>();

            if (p == null)
            {
                Debug.LogError("Created game object does not have pickup component");
            }

            ToastQueue.Enqueue(p);

            go.transform.parent = Game.PickupContainer.transform;
            go.active = false;
        }

        Initialized = true;
    }

    public static void Shutdown()
    {
        if (!Initialized)
        {
            Debug.LogError("Pickup manager is being shut down without being initialized");
        }

        GameObject go;
        // Only queued items are destroyed; pickups out in the world at this point are not.
        while (HealthQueue.Count > 0)
        {
            go = HealthQueue.Dequeue().gameObject;
            go.active = true;
            UnityEngine.Object.Destroy(go);
        }

        HealthQueue.Clear();


        while (CrystalQueue.Count > 0)
        {
            go = CrystalQueue.Dequeue().gameObject;
            go.active = true;
            UnityEngine.Object.Destroy(go);
        }

        CrystalQueue.Clear();

        while (HeatrayQueue.Count > 0)
        {
            go = HeatrayQueue.Dequeue().gameObject;
            go.active = true;
            UnityEngine.Object.Destroy(go);
        }

        HeatrayQueue.Clear();

        while (GloveQueue.Count > 0)
        {
            go = GloveQueue.Dequeue().gameObject;
            go.active = true;
            UnityEngine.Object.Destroy(go);
        }

        GloveQueue.Clear();

        while (ToastQueue.Count > 0)
        {
            go = ToastQueue.Dequeue().gameObject;
            go.active = true;
            UnityEngine.Object.Destroy(go);
        }

        ToastQueue.Clear();


        Initialized = false;
    }
    public static void Reset()
    {
        if (!Initialized)
        {
            Debug.LogError("Pickup manager is being reset without being initialized");
        }

        // Each pool is drained into a fresh queue in the same order, with every item moved to the
        // origin, unrotated and deactivated.
        ResetQueue = new Queue<Pickup>(NumHealth);

        Pickup p;
        while (HealthQueue.Count > 0)
        {
            p = HealthQueue.Dequeue();
            p.CachedTransform.position = Vector3.zero;
            p.CachedTransform.rotation = Quaternion.identity;
            p.gameObject.active = false;
            ResetQueue.Enqueue(p);
        }

        HealthQueue.Clear();
        HealthQueue = ResetQueue;

        
        ResetQueue = new Queue<Pickup>(NumRedCrystals);
        while (CrystalQueue.Count > 0)
        {
            p = CrystalQueue.Dequeue();
            p.CachedTransform.position = Vector3.zero;
            p.CachedTransform.rotation = Quaternion.identity;
            p.gameObject.active = false;
            ResetQueue.Enqueue(p);
        }

        CrystalQueue.Clear();
        CrystalQueue = ResetQueue;


        ResetQueue = new Queue<Pickup>(NumHeatrayAmo);
        while (HeatrayQueue.Count > 0)
        {
            p = HeatrayQueue.Dequeue();
            p.CachedTransform.position = Vector3.zero;
            p.CachedTransform.rotation = Quaternion.identity;
            p.gameObject.active = false;
            ResetQueue.Enqueue(p);
        }

        HeatrayQueue.Clear();
        HeatrayQueue = ResetQueue;


        ResetQueue = new Queue<Pickup>(NumSplashGlovesAmo);
        while (GloveQueue.Count > 0)
        {
            p = GloveQueue.Dequeue();
            p.CachedTransform.position = Vector3.zero;
            p.CachedTransform.rotation = Quaternion.identity;
            p.gameObject.active = false;
            ResetQueue.Enqueue(p);
        }

        GloveQueue.Clear();
        GloveQueue = ResetQueue;


        ResetQueue = new Queue<Pickup>(NumToasterAmo);
        while (ToastQueue.Count > 0)
        {
            p = ToastQueue.Dequeue();
            p.CachedTransform.position = Vector3.zero;
            p.CachedTransform.rotation = Quaternion.identity;
            p.gameObject.active = false;
            ResetQueue.Enqueue(p);
        }

        ToastQueue.Clear();
        ToastQueue = ResetQueue;
    }

    /// <summary>
    /// Gives null, with an error logged, when the pool for the type is empty or the type unknown.
    /// </summary>
    public static Pickup GetPickup(Pickup.PickupType type, Vector3 position, Quaternion rotation)
    {
        Pickup p = null;
        GameObject go = null;

        // The queue is chosen by type, and an empty queue leaves p null.
        if (type == Pickup.PickupType.Health)
        {
            p = HealthQueue.Count > 0 ? HealthQueue.Dequeue() : null;
        }
        else if (type == Pickup.PickupType.HeatRayAmmo)
        {
            p = HeatrayQueue.Count > 0 ? HeatrayQueue.Dequeue() : null;
        }
        else if (type == Pickup.PickupType.RedCrystal)
        {
            p = CrystalQueue.Count > 0 ? CrystalQueue.Dequeue() : null;
        }
        else if (type == Pickup.PickupType.SplashGlovesAmmo)
        {
            p = GloveQueue.Count > 0 ? GloveQueue.Dequeue() : null;
        }
        else if (type == Pickup.PickupType.ToasterAmmo)
        {
            p = ToastQueue.Count > 0 ? ToastQueue.Dequeue() : null;
        }
        else
        {
            // An unknown type is logged here and again below, and null is returned.
            Debug.LogError("Requesting an impossible pickup");
        }

        if (p == null)
        {
            Debug.LogError("No pickup to return. Resuested: " + type);
            return null;
        }

        go = p.gameObject;
        p.CachedTransform.position = position;
        p.CachedTransform.rotation = rotation;
        // Position and rotation are set before activation. The renderer is then re-enabled,
        // because ReturnItem disabled it, and Respawn is called on the now-active item.
        go.active = true;

        if (go.renderer != null)
        {
            go.renderer.enabled = true;
        }

        p.Respawn();

        // The caller owns the item until it hands it back through ReturnItem. Apart from Init,
        // nothing else in this class adds to a queue, so an item that is never returned is lost to
        // the pool.
        return p;
    }
    /// <summary>
    /// Same as the full overload with an identity rotation.
    /// </summary>
    public static Pickup GetPickup(Pickup.PickupType type, Vector3 position)
    {
        return GetPickup(type, position, Quaternion.identity);
    }

    /// <summary>
    /// Same, with the item placed at the origin.
    /// </summary>
    public static Pickup GetPickup(Pickup.PickupType type)
    {
        return GetPickup(type, Vector3.zero, Quaternion.identity);
    }

    public static void ReturnItem(GameObject item)
    {
        // Accepts any object with a Pickup component; an object without one is not enqueued.
        Pickup p = item.GetComponent<Pickup>();

        if (p == null)
        {
            Debug.LogError("Game object without a pickup component is being returned :(");
            return;
        }

        ReturnItem(p);
    }

    public static void ReturnItem(Pickup item)
    {
        GameObject go = item.gameObject;
        // The transform is zeroed first, so the item ends up at the origin when there is no player
        // to park it under.
        item.CachedTransform.position = Vector3.zero;
        item.CachedTransform.rotation = Quaternion.identity;

        // The queue is chosen from the item's own pickupType. Each item must be returned only once
        // per GetPickup, because the queues do not check for duplicates; a second return would put
        // the same object in the pool twice.
        if (item.pickupType == Pickup.PickupType.Health)
        {
            HealthQueue.Enqueue(item);
        }
        else if (item.pickupType == Pickup.PickupType.HeatRayAmmo)
        {
            HeatrayQueue.Enqueue(item);
        }
        else if (item.pickupType == Pickup.PickupType.RedCrystal)
        {
            CrystalQueue.Enqueue(item);
        }
        else if (item.pickupType == Pickup.PickupType.SplashGlovesAmmo)
        {
            GloveQueue.Enqueue(item);
        }
        else if (item.pickupType == Pickup.PickupType.ToasterAmmo)
        {
            ToastQueue.Enqueue(item);
        }
        else
        {
            // An unknown type leaves the item active and visible at the origin, in no queue.
            Debug.LogError("Requesting an impossible pickup");
            return;
        }

        if (go.renderer != null)
        {
            // Hidden here and re-enabled by GetPickup.
            go.renderer.enabled = false;
        }
        // Parks the item 200 units below the player, when there is one, before deactivating it,
        // keeping it away from the play area.
        if (Game.player != null)
        {
            item.CachedTransform.position = Game.player.CachedTransform.position - Vector3.up * 200;
        }
        go.active = false;
    }
}
