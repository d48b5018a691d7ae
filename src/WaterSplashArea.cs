/*
 * While the player stays inside this trigger, spawns WaterParticle 0.3 above the player with the
 * player's rotation. A spawn needs at least 0.3 seconds since the last one and a change in
 * position.
 */
using UnityEngine;

public class WaterSplashArea : MonoBehaviour
{
    public GameObject WaterParticle;
    private Vector3 LastPos;

    private float DelayTimer;

    void OnTriggerStay(Collider c)
    {
        if (c.gameObject == Game.player.gameObject && Time.time-DelayTimer > 0.3f)
        {
            Vector3 pos = c.transform.position;
            if (LastPos != pos)
            {
                LastPos = pos;
                DelayTimer = Time.time;
                pos.y += 0.3f;
                Instantiate(WaterParticle, pos, c.transform.rotation);
            }
        }
    }
}
