/*
 * Drives four tutorials found among this object's children, one at a time. Each Activate method
 * initializes its tutorial with the shared texture-sheet material and sets that tutorial's display
 * flag and tutorialPlaying. Update then calls that tutorial's Display every frame until it returns
 * true, which clears both flags.
 */
using UnityEngine;

public class TutorialController : ExtendedBehaviour
{
		public Material textureSheetMaterial;
		
		[HideInInspector]
		public bool tutorialPlaying = false;

		private bool displayControl = false;
		private bool displayCombat = false;
		private bool displayHealth = false;
		private bool displayEnergy = false;

		private HealthTutorial healthTutorial;
		private ControlTutorial controlTutorial;
		private CombatTutorial combatTutorial;
		private EnergyTutorial energyTutorial;

		void Awake () 
		{
				// GetComponentInChildren also searches this object itself. The lookups run once
				// here, so the tutorials must be present when Awake runs.
				controlTutorial = GetComponentInChildren<ControlTutorial>();
				combatTutorial = GetComponentInChildren<CombatTutorial>();
				healthTutorial = GetComponentInChildren<HealthTutorial>();
				energyTutorial = GetComponentInChildren<EnergyTutorial>();
		}
	  
	  	public void ActivateControl()
		{
		  	controlTutorial.Initialize(textureSheetMaterial);
		  	displayControl = true;
			tutorialPlaying = true;
		}
	  	public void ActivateCombat()
		{
		  	combatTutorial.Initialize(textureSheetMaterial);
		  	displayCombat = true;
			tutorialPlaying = true;
		}
	  	public void ActivateHealth()
		{
		  	healthTutorial.Initialize(textureSheetMaterial);
		  	displayHealth = true;
			tutorialPlaying = true;
		}
		public void ActivateEnergy()
		{
			energyTutorial.Initialize(textureSheetMaterial);
		  	displayEnergy = true;
			tutorialPlaying = true;
		}
		
		void Update()
		{
			// Flags are checked in the fixed order control, combat, health, energy, so when
			// several are set only the first runs until it finishes. tutorialPlaying is then
			// cleared even if another tutorial is still waiting.
			if (displayControl)
			{
				if(controlTutorial.Display())
				{
					displayControl = false;
					tutorialPlaying = false;
				}
			}
			else if (displayCombat)
			{
				if(combatTutorial.Display())
				{
					displayCombat = false;
					tutorialPlaying = false;
				}
			}
			else if (displayHealth)
			{
				if(healthTutorial.Display())
				{
					displayHealth = false;
					tutorialPlaying = false;
				}
			}
			else if(displayEnergy)
			{
				if(energyTutorial.Display())
				{
					displayEnergy = false;
					tutorialPlaying = false;
				}
			}
		}
}
