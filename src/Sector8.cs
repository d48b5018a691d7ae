/*
 * Runs the boss section as a per-frame state machine, with Initialize recording the start time.
 * Process moves the player into place and plays an incoming com line. It then spawns General
 * Muckington, plus four bruisers on the first pass, and starts the WedgeFlyby coroutine. The
 * coroutine restarts itself and drops a canister from the flyby's bone whenever fewer than seven
 * live canisters exist. START_BATTLE waits for MuckingtonDead and then stops the coroutine.
 * ResetSector destroys enemies and canisters, stops the coroutine and sets flags so the next pass
 * skips the bruisers and the first hint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Sector8 : ExtendedBehaviour
{
    private int EnemiesDefeated = 0;
    private int EnemiesSpawned = 0;
    public GameObject WedgeFlybyPrefab;
    public GameObject WedgeFlybyCanisterBone;
    public GameObject CanisterPrefab;
    public GameObject GeneralMuckingtonPrefab;
    public GameObject MuckmanBruiserPrefab;
    public GameObject MuckingtonDefeatPrefab;
    public AudioClip WedgeCOMAudio;
    /// <summary>
    /// Canisters dropped by WedgeFlyby; destroyed ones compare equal to null and are pruned at the
    /// start of each cycle.
    /// </summary>
    private List<GameObject> ActiveCanisters = new List<GameObject>();
    private GameObject GeneralMuckingtonInstance;
    private bool PlayerTransported = false;
    private float SectorStartTime;
    private string message;
    /// <summary>
    /// Guards the opening com line; ResetSector does not clear it, so the line plays once per
    /// instance.
    /// </summary>
    private bool InitialMessagePlayed = false;

    public enum SectorState
    {
        SECTOR_START, START_BATTLE, CANISTER_HINT, SECTOR_COMPLETE
    }
    public SectorState CurrentState;

    /// <summary>
    /// Set by ResetSector; once true, SECTOR_START spawns Muckington without the four bruisers.
    /// </summary>
    private bool SectorReset = false;

	[HideInInspector]
	public bool MuckingtonDead = false;
    /// <summary>
    /// False until the first canister drop cycle shows Wedge's hint; ResetSector sets it true, so
    /// the hint does not repeat after a reset.
    /// </summary>
    private bool FirstFlyby = false;

    public AudioClip WedgeFlybySound;

    public void Initialize()
    {
        CurrentState = SectorState.SECTOR_START;
        SectorStartTime = Time.time;
    }

    public bool Process()
    {
        bool ignoreFog = false;
        switch (CurrentState)
        {
            case SectorState.SECTOR_START:
                // As in Sector5, the player is moved after one second or when the cinematic ends,
                // whichever comes first, and only once.
                if (Time.time - SectorStartTime >= 1.0f && PlayerTransported == false)
                {
                    Game.player.CachedTransform.position = new Vector3(72.21427f, -1.43751f, 14.12116f);
                    Game.player.GetComponent<AnimStateManager>().ForceState("idle", false);
                    Game.player.GetComponent<AnimController>().basePosture = AnimController.eBasePosture.IDLE;
                    Game.player.CachedTransform.eulerAngles = new Vector3(0.0f, 88.62585f, 0.0f);
                    Game.camera.ForceRotationChange(88.62585f);
                    PlayerTransported = true;
                }
                // Shown at most once, and only when the cinematic com unit exists and no other com
                // message is playing.
                if (Game.cinematicComUnit != null && !ComMessage.messagePlaying && !InitialMessagePlayed)
                {
                    message = "Don't worry Max.  I'm on my way!  WAAAHHHOOO!";
                    Game.cinematicComUnit.Show(10.0f, 8.0f, message, ComMessage.MessageSource.WEDGE);
                    InitialMessagePlayed = true;
                }
                if (!Game.cinematicPlaying)
                {
                    if (PlayerTransported == false)
                    {
                        Game.player.CachedTransform.position = new Vector3(72.21427f, -1.43751f, 14.12116f);
                        Game.player.GetComponent<AnimStateManager>().ForceState("idle", false);
                        Game.player.GetComponent<AnimController>().basePosture = AnimController.eBasePosture.IDLE;
                        Game.player.CachedTransform.eulerAngles = new Vector3(0.0f, 88.62585f, 0.0f);
                        Game.camera.ForceRotationChange(88.62585f);
                        PlayerTransported = true;
                    }

                    //Creating General Muckington

                    GeneralMuckingtonInstance = (GameObject)Instantiate(GeneralMuckingtonPrefab, new Vector3(125.0f, -3.0f, 10.6f), new Quaternion());
                    GeneralMuckingtonInstance.transform.eulerAngles = new Vector3(0.0f, -80.0f, 0.0f);

                    if (!SectorReset)
                    {
                        // Four bruisers in a short line at x 121 to 122, facing the same way as
                        // Muckington.
                        GameObject Muckman = (GameObject)Instantiate(MuckmanBruiserPrefab, new Vector3(121.0f, -3.0f, 9.0f), new Quaternion());
                        Muckman.transform.eulerAngles = new Vector3(0.0f, -80.0f, 0.0f);
                        Muckman.GetComponent<AIController>().AggroRange = 1000.0f;

                        Muckman = (GameObject)Instantiate(MuckmanBruiserPrefab, new Vector3(121.0f, -3.0f, 11.0f), new Quaternion());
                        Muckman.transform.eulerAngles = new Vector3(0.0f, -80.0f, 0.0f);
                        Muckman.GetComponent<AIController>().AggroRange = 1000.0f;

                        Muckman = (GameObject)Instantiate(MuckmanBruiserPrefab, new Vector3(121.0f, -3.0f, 13.0f), new Quaternion());
                        Muckman.transform.eulerAngles = new Vector3(0.0f, -80.0f, 0.0f);
                        Muckman.GetComponent<AIController>().AggroRange = 1000.0f;

                        Muckman = (GameObject)Instantiate(MuckmanBruiserPrefab, new Vector3(122.0f, -3.0f, 10.0f), new Quaternion());
                        Muckman.transform.eulerAngles = new Vector3(0.0f, -80.0f, 0.0f);
                        Muckman.GetComponent<AIController>().AggroRange = 1000.0f;
                    }

                    // Started by name so StopCoroutine("WedgeFlyby") in START_BATTLE and
                    // ResetSector can stop it; the coroutine restarts itself under the same name.
                    StartCoroutine("WedgeFlyby");
                    CurrentState = SectorState.CANISTER_HINT;
                }
                break;

            case SectorState.CANISTER_HINT:
                // Shown once; the state moves straight to START_BATTLE on this call.
                HintDisplay.Display(HintDisplay.HintType.CANISTER);
                CurrentState = SectorState.START_BATTLE;
                break;

            case SectorState.START_BATTLE:
				if(MuckingtonDead){
                    //Stop wedge
                    StopCoroutine("WedgeFlyby");
					CurrentState = SectorState.SECTOR_COMPLETE;
				}
                break;

            case SectorState.SECTOR_COMPLETE:
                // Once complete, every call returns true.
                ignoreFog = true;
                break;

            default:
                Debug.Log("Initial state not set.  Setting Sector8 state to SECTOR_START.");
                CurrentState = SectorState.SECTOR_START;
                break;
        }
        return ignoreFog;
    }

    public void ResetSector()
    {
        // Everything tagged Enemy is destroyed; of the DestructibleObject-tagged objects, only
        // those with a WaterCanister component are.
        foreach(GameObject Enemy in GameObject.FindGameObjectsWithTag("Enemy")){
            Destroy(Enemy);
        }
        if(Game.PickupContainer != null){
            foreach(Transform tr in Game.PickupContainer){
                PickupManager.ReturnItem(tr.gameObject);
            }
        }
        foreach(GameObject Destructible in GameObject.FindGameObjectsWithTag("DestructibleObject")){
            if(Destructible.GetComponent<WaterCanister>() != null) {
                Destroy(Destructible);
            }
        }
        if(ActiveCanisters != null)
            ActiveCanisters.Clear();

        StopCoroutine("WedgeFlyby");

        SectorReset = true;

        EnemiesDefeated = 0;
        EnemiesSpawned = 0;
        FirstFlyby = true;
        MuckingtonDead = false;
        ResetStatics();
        CurrentState = SectorState.SECTOR_START;
    }

    public void AddEnemyDefeated(SpawnFactory.EnemyType enemyType){
        EnemiesDefeated++;
    }

    public void AddEnemySpawned(GameObject enemy, SpawnFactory.EnemyType enemyType){
        EnemiesSpawned++;
    }

    //WEDGE FLYBY
    //=====================================================
    IEnumerator WedgeFlyby()
    {
        //Take out any null references
        List<GameObject> temp = new List<GameObject>();
        // Rebuilds the list without destroyed canisters, which compare equal to null, so Count
        // reflects only live ones.
        foreach(GameObject obj in ActiveCanisters) {
            if(obj != null)
                temp.Add(obj);
        }
        ActiveCanisters = temp;

        // With 7 or more live canisters no drop happens and the cycle only waits 10 seconds.
        // Otherwise a cycle lasts 5, plus 2.1 to 3.1, plus 10 seconds, for example 5 + 2.5 + 10 =
        // 17.5.
        if (ActiveCanisters.Count < 7)
        {
            yield return new WaitForSeconds(5.0f);

            if (!FirstFlyby) {
				FirstFlyby = true;                

                string message = "Hey Max. Try shooting the water heaters when Muckington gets close.";
                Game.comSystem.Show(5.0f, message, WedgeCOMAudio, ComMessage.MessageSource.WEDGE);
            }

            //First flip him to face a random position
            WedgeFlybyPrefab.transform.eulerAngles = new Vector3(0.0f, Random.Range(0, 360), 0.0f);

            // The integer overload of Random.Range(0, 360) gives a whole-degree heading from 0 to
            // 359, set just above before the animation plays.
            WedgeFlybyPrefab.animation.Play();
				
			KZ_AudioManager.PlaySound(WedgeFlybySound, WedgeFlybyPrefab.transform);
			
            //Wait until the start of the flyover to drop the canister
            yield return new WaitForSeconds(Random.Range(2.1f, 3.1f));
            // The canister appears at the bone's position at that moment, 2.1 to 3.1 seconds into
            // the animation.
            Vector3 pos = WedgeFlybyCanisterBone.transform.position;
            ActiveCanisters.Add(Instantiate(CanisterPrefab, pos, new Quaternion()) as GameObject);
        }
        yield return new WaitForSeconds(10.0f);
        // A new coroutine replaces this one instead of a loop; starting it by name keeps it
        // stoppable by StopCoroutine.
        StartCoroutine("WedgeFlyby");
    }

	/// <summary>
	/// Has no statics to clear; ResetSector still calls it.
	/// </summary>
	public void ResetStatics(){
	}
}
