/*
 * Four pickup behaviours that each spin about the Y axis. When an object with a KZMainCharacter
 * component touches one, it calls the static Init of one weapon class and destroys itself.
 * BoxstaffPickup reacts in OnTriggerStay; the other three react only in OnTriggerEnter.
 */
using UnityEngine;

public class BoxstaffPickup : ExtendedBehaviour
{
    void OnTriggerStay(Collider other)
    {
        KZMainCharacter main = other.gameObject.GetComponent<KZMainCharacter>();

        // Any other collider leaves the pickup in place.
        if (main == null) return;

        WeaponBoxingStaff.Init();

        Object.Destroy(this.gameObject);
    }

    void Update()
    {
        // Time.deltaTime * 90 per frame makes the spin frame-rate independent: 90 degrees per
        // second, or one full turn every 4 seconds.
        this.CachedTransform.Rotate(0, Time.deltaTime * 90, 0);
    }
}


public class GakblasterPickup : ExtendedBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        KZMainCharacter main = other.gameObject.GetComponent<KZMainCharacter>();

        if (main == null) return;

        WeaponGakBlaster.Init();

        Object.Destroy(this.gameObject);
    }

    void Update()
    {
        this.CachedTransform.Rotate(0, Time.deltaTime * 90, 0);
    }
}


public class HeatrayPickup : ExtendedBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        KZMainCharacter main = other.gameObject.GetComponent<KZMainCharacter>();

        if (main == null) return;

        WeaponHeatray.Init();

        Object.Destroy(this.gameObject);
    }

    void Update()
    {
        this.CachedTransform.Rotate(0, Time.deltaTime * 90, 0);
    }
}


public class SplashGlovesPickup : ExtendedBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        KZMainCharacter main = other.gameObject.GetComponent<KZMainCharacter>();

        if (main == null) return;

        WeaponSplashGloves.Init();

        Object.Destroy(this.gameObject);
    }
    
    void Update()
    {
        this.CachedTransform.Rotate(0, Time.deltaTime * 90, 0);
    }
}
