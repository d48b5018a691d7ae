using UnityEngine;

/// <summary>
/// Provides a unified interface for playing in-game cutscenes
/// </summary>
public static class Cutscene
{
	/// <summary>
	/// Pauses player input to the game and unilaterally orders all AIControllers
	/// to remote state with their base posture set to idle.
	/// </summary>
	public static void PauseGameplay()
	{
		// set all AICharacters to remote state and idle posture
		GameObject characterContainer = GameObject.Find("Characters");
        // Only characters under a root object named "Characters" are affected; without it the
        // input and spawn flags are still set.
        if (characterContainer)
        {
            foreach (AIController c in characterContainer.GetComponentsInChildren<AIController>())
            {
                c.SetActionState(AIController.ActionStates.REMOTE);
            	c.AC.basePosture = AnimController.eBasePosture.IDLE;
            }
        }
		
		// freeze calculations of gameplay input and hide HUD
		GlobalRegistry.FreezePlayerInput = true;
		GlobalRegistry.HideHud = true;

        //make sure nothing spawns during cutscenes

        Game.haltSpawning = true;
	}

	/// <summary>
	/// Resumes player input to the game and unilaterally orders all AIControllers
	/// to idle state.
	/// </summary>
	public static void ResumeGameplay()
	{
		// set all AICharacters to idle state
		GameObject characterContainer = GameObject.Find("Characters");
		if (characterContainer)
		{
			foreach (AIController c in characterContainer.GetComponentsInChildren<AIController>())
			{
				c.ActionState = AIController.ActionStates.IDLE;
			}
		}
		
		// resume calculations of gameplay input and show HUD
		GlobalRegistry.FreezePlayerInput = false;
		GlobalRegistry.HideHud = false;

        Game.haltSpawning = false;
        // Resuming also clears cinematicPlaying, which PauseGameplay never sets.
        Game.cinematicPlaying = false;

	}
}
