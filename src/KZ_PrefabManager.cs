/*
 * Holds prefab references set in the inspector. Awake copies five of them into PickupManager's
 * static fields and calls Init only after all five are set. GetPrefab maps a Prefabs value to the
 * matching field.
 */
using UnityEngine;

public class KZ_PrefabManager : ExtendedBehaviour
{
    public enum Prefabs
    {
        /// <summary>
        /// Numbering starts at 1, so BlobShadow is 6 and the default value 0 matches no case.
        /// </summary>
        Pickup_Health = 1,
        Pickup_Ammo_Heatray,
        Pickup_Ammo_SplashGloves,
        Pickup_Ammo_GakBlaster,
        Pickup_RedCrystal,

        BlobShadow
    }
 
    public GameObject PickupHealth;
    public GameObject PickupAmmoHeatray;
    public GameObject PickupAmmoSplashGloves;
    public GameObject PickupAmmoGakBlaster;
    public GameObject PickupRedCrystal;
    public GameObject BlobShadow;

    void Awake()
    {
        PickupManager.HealthPickup = PickupHealth;
        PickupManager.RedCrystalPickup = PickupRedCrystal;
        PickupManager.HeatrayAmoPickup = PickupAmmoHeatray;
        PickupManager.SplashgloveAmoPickup = PickupAmmoSplashGloves;
        PickupManager.GakBlasterAmoPickup = PickupAmmoGakBlaster;
        PickupManager.Init();
    }

    public GameObject GetPrefab(Prefabs name)
    {
        switch (name)
        {
            case Prefabs.Pickup_Health: return PickupHealth;
            case Prefabs.Pickup_Ammo_Heatray: return PickupAmmoHeatray;
            case Prefabs.Pickup_Ammo_SplashGloves: return PickupAmmoSplashGloves;
            case Prefabs.Pickup_Ammo_GakBlaster: return PickupAmmoGakBlaster;
            case Prefabs.Pickup_RedCrystal: return PickupRedCrystal;
            case Prefabs.BlobShadow: return BlobShadow;
        }

        // Reached for any value outside the enum, such as 0.
        return null;
    }
}
