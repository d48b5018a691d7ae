using System.Collections;
using UnityEngine;

public class SpawnTrigger : ExtendedBehaviour
{
	// List of spawner to activate.
	public GameObject[] Spawners;
	
	// Current Sector to set to when triggered.
	public Game.Sector ActivateSector;
	
	// Has the trigger been triggered?
	private bool Triggered = false;
	
	private void OnTriggerEnter(Collider other)
	{
		if(!Triggered)
			if(other.name == "Player")
		{
			StartCoroutine(ActivateTrigger());
			if(ActivateSector != Game.Sector.NONE)
				Game.currentSector = ActivateSector;
		}
	}
	
	/// <summary>
	/// Spawners are activated half a second apart so they do not all spawn in the same frame.
	/// </summary>
	private IEnumerator ActivateTrigger()
	{
		Triggered = true;
		int cnt = 0;
		while(cnt < Spawners.Length)
		{
			SpawnFactory factory = Spawners[cnt].GetComponent<SpawnFactory>();
			// A factory refused while inactive is still playing its close clip, as after a reset:
			// it is activated once the clip has ended.
			while(!factory.Activate() && !factory.FactoryActivated)
				yield return null;
			yield return new WaitForSeconds(0.5f);
			cnt++;
		}
	}
	
	public void ResetTrigger()
	{
		Triggered = false;
	}
	
	public void ManualActivation()
	{
		if(!Triggered)
		{
			StartCoroutine(ActivateTrigger());
			if(ActivateSector != Game.Sector.NONE)
				Game.currentSector = ActivateSector;
		}
	}
}
