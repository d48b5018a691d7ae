/*
 * Shows one timed hint sprite at a time, centred horizontally on screen. Display sets the sprite's
 * texture region and screen rect for the hint type and inserts it. The next Update then starts
 * HideHint, which removes the sprite after four seconds. The opening text uses its own sprite with
 * the HUD material and is centred on both axes. Update also recalculates the screen rects when the
 * screen width changes and removes the hint at once if a menu opens.
 */
using UnityEngine;
using System.Collections;

public class HintDisplay : ExtendedBehaviour
{

	//Inspector Variables
	public Material HintMaterial;
	public Material HUDMaterial;

	private static KZSprite Hint;
	private static KZSprite OpeningText;

	private static Rect FireHydrant_Texture = new Rect(523f, 288f, 204f, 132f);
	/// <summary>
	/// x is half the screen width minus half the sprite width. For example, at 1024 wide with the
	/// 204-wide hydrant sprite, x = 512 − 102 = 410. These initial values use the screen size at
	/// class initialisation, and RefreshResolution replaces them.
	/// </summary>
	private static Rect FireHydrant_ScreenPosition = new Rect(Screen.width * 0.5f - (FireHydrant_Texture.width * 0.5f), 20, FireHydrant_Texture.width, FireHydrant_Texture.height);

	private static Rect DefeatMuckmen_Texture = new Rect(518f, 423f, 202f, 116f);
	private static Rect DefeatMuckmen_ScreenPosition = new Rect(Screen.width * 0.5f - (DefeatMuckmen_Texture.width * 0.5f), 20, DefeatMuckmen_Texture.width, DefeatMuckmen_Texture.height);

	private static Rect DeflectDonuts_Texture = new Rect(516, 544, 210, 106);
	private static Rect DeflectDonuts_ScreenPosition = new Rect(Screen.width * 0.5f - (DeflectDonuts_Texture.width * 0.5f), 60f, DeflectDonuts_Texture.width, DeflectDonuts_Texture.height);

	private static Rect Strongbox_Texture = new Rect(726, 422, 234, 126);
	private static Rect Strongbox_ScreenPosition = new Rect(Screen.width * 0.5f - (Strongbox_Texture.width * 0.5f), 20, Strongbox_Texture.width, Strongbox_Texture.height);

	private static Rect Canister_Texture = new Rect(759, 547, 190, 154);
	private static Rect Canister_ScreenPosition = new Rect(Screen.width * 0.5f - (Canister_Texture.width * 0.5f), 60, Canister_Texture.width, Canister_Texture.height);

	private static Rect KeyFound_Texture = new Rect(795f, 292f, 98f, 127f);
	private static Rect KeyFound_ScreenPosition = new Rect(Screen.width * 0.5f - (KeyFound_Texture.width * 0.5f), 20, KeyFound_Texture.width, KeyFound_Texture.height);

	private static Rect OpeningText_Texture = new Rect(544f, 643f, 428f, 124f);
	/// <summary>
	/// Centred on both axes. At 1024×768 the 428×124 region gives x = 512 − 214 = 298 and y = 384 −
	/// 62 = 322.
	/// </summary>
	private static Rect OpeningText_ScreenPosition = new Rect(Screen.width * 0.5f - (OpeningText_Texture.width * 0.5f), Screen.height * 0.5f - (OpeningText_Texture.height / 2), OpeningText_Texture.width, OpeningText_Texture.height);

	/// <summary>
	/// Starts at 0, so the first Update always runs RefreshResolution. Only the width is compared,
	/// so a change in height alone does not recompute the rects.
	/// </summary>
	private float LastWidth;

	/// <summary>
	/// Keeps the last shown type after the hint is hidden. RefreshResolution uses it to choose
	/// which rect to reapply.
	/// </summary>
	private static HintType CurrentType;
	public enum HintType { FIRE_HYDRANT, DEFEAT_MUCKMEN, DEFLECT_DONUTS, STRONGBOX, CANISTER, KEY_FOUND, OPENING_TEXT	};

	/// <summary>
	/// While this is true, further Display calls are dropped rather than queued.
	/// </summary>
	public static bool HintDisplayed = false;
	/// <summary>
	/// Display is static and has no instance to start a coroutine on. It raises this flag, and the
	/// instance's Update starts HideHint and clears it.
	/// </summary>
	private static bool SelfDestruct = false;
	/// <summary>
	/// Chooses which sprite is inserted and removed. It is reset whenever the hint is hidden.
	/// </summary>
	private static bool IsOpeningText = false;

	void Awake()
	{
		// Display uses these sprites, so it throws a NullReferenceException if it is called before
		// this Awake has run.
		Hint = new KZSprite(HintMaterial);
		OpeningText = new KZSprite(HUDMaterial);
	}

	public static void Display(HintType ht)
	{
		if (!HintDisplayed)
		{
			CurrentType = ht;
			switch (ht)
			{
				case (HintType.FIRE_HYDRANT):
					Hint.ScreenPosition = FireHydrant_ScreenPosition;
					Hint.TexturePosition = FireHydrant_Texture;
					break;
				case (HintType.DEFLECT_DONUTS):
					Hint.ScreenPosition = DeflectDonuts_ScreenPosition;
					Hint.TexturePosition = DeflectDonuts_Texture;
					break;
				case (HintType.DEFEAT_MUCKMEN):
					Hint.ScreenPosition = DefeatMuckmen_ScreenPosition;
					Hint.TexturePosition = DefeatMuckmen_Texture;
					break;
				case (HintType.STRONGBOX):
					Hint.ScreenPosition = Strongbox_ScreenPosition;
					Hint.TexturePosition = Strongbox_Texture;
					break;
				case (HintType.CANISTER):
					Hint.ScreenPosition = Canister_ScreenPosition;
					Hint.TexturePosition = Canister_Texture;
					break;
				case (HintType.KEY_FOUND):
					Hint.ScreenPosition = KeyFound_ScreenPosition;
					Hint.TexturePosition = KeyFound_Texture;
					break;
				case (HintType.OPENING_TEXT):
					OpeningText.ScreenPosition = OpeningText_ScreenPosition;
					OpeningText.TexturePosition = OpeningText_Texture;
					IsOpeningText = true;
					break;
				default:
					break;
			}
			HintDisplayed = true;
			SelfDestruct = true;
			if (!IsOpeningText)
			{
				KZSpriteCollection.InsertSprite(Hint);
			}
			else
			{
				KZSpriteCollection.InsertSprite(OpeningText);
			}
		}


	}

	/// <summary>
	/// Started by name so that the menu branch in Update can cancel it with
	/// StopCoroutine("HideHint").
	/// </summary>
	IEnumerator HideHint()
	{
		yield return new WaitForSeconds(4.0f);
		if (!IsOpeningText)
		{
			KZSpriteCollection.RemoveSprite(Hint);
		}
		else
		{
			KZSpriteCollection.RemoveSprite(OpeningText);
		}
		HintDisplayed = false;
		IsOpeningText = false;
	}

	// Update is called once per frame
	void Update()
	{
		if (Screen.width != LastWidth)
		{
			RefreshResolution();
		}

		if (SelfDestruct)
		{
			StartCoroutine("HideHint");
			SelfDestruct = false;
		}


		// Opening a menu removes the hint at once and stops its pending HideHint, which would
		// otherwise take down the next hint early.
		if (MenuDisplay.CurrentMenu != "none" && HintDisplayed)
		{
			StopCoroutine("HideHint");
			if (!IsOpeningText)
			{
				KZSpriteCollection.RemoveSprite(Hint);
			}
			else
			{
				KZSpriteCollection.RemoveSprite(OpeningText);
			}
			HintDisplayed = false;
			IsOpeningText = false;
		}

		// Stored after the checks, so the next frame compares against this frame's width.
		LastWidth = Screen.width;
	}

	/// <summary>
	/// Recomputes every rect from the current screen size and reapplies the one for CurrentType.
	/// The sprite is updated even when no hint is showing.
	/// </summary>
	private void RefreshResolution()
	{
		FireHydrant_ScreenPosition = new Rect(Screen.width * 0.5f - (FireHydrant_Texture.width * 0.5f), 20, FireHydrant_Texture.width, FireHydrant_Texture.height);
		DefeatMuckmen_ScreenPosition = new Rect(Screen.width * 0.5f - (DefeatMuckmen_Texture.width * 0.5f), 20, DefeatMuckmen_Texture.width, DefeatMuckmen_Texture.height);
		DeflectDonuts_ScreenPosition = new Rect(Screen.width * 0.5f - (DeflectDonuts_Texture.width * 0.5f), 60f, DeflectDonuts_Texture.width, DeflectDonuts_Texture.height);
		Strongbox_ScreenPosition = new Rect(Screen.width * 0.5f - (Strongbox_Texture.width * 0.5f), 20, Strongbox_Texture.width, Strongbox_Texture.height);
		Canister_ScreenPosition = new Rect(Screen.width * 0.5f - (Canister_Texture.width * 0.5f), 60, Canister_Texture.width, Canister_Texture.height);
		KeyFound_ScreenPosition = new Rect(Screen.width * 0.5f - (KeyFound_Texture.width * 0.5f), 20, KeyFound_Texture.width, KeyFound_Texture.height);
		OpeningText_ScreenPosition = new Rect(Screen.width * 0.5f - (OpeningText_Texture.width * 0.5f), Screen.height * 0.5f - (OpeningText_Texture.height / 2), OpeningText_Texture.width, OpeningText_Texture.height);
		if (CurrentType == HintType.FIRE_HYDRANT)
		{
			Hint.ScreenPosition = FireHydrant_ScreenPosition;
		}
		else if (CurrentType == HintType.DEFLECT_DONUTS)
		{
			Hint.ScreenPosition = DeflectDonuts_ScreenPosition;
		}
		else if (CurrentType == HintType.DEFEAT_MUCKMEN)
		{
			Hint.ScreenPosition = DefeatMuckmen_ScreenPosition;
		}
		else if (CurrentType == HintType.STRONGBOX)
		{
			Hint.ScreenPosition = Strongbox_ScreenPosition;
		}
		else if (CurrentType == HintType.CANISTER)
		{
			Hint.ScreenPosition = Canister_ScreenPosition;
		}
		else if (CurrentType == HintType.KEY_FOUND)
		{
			Hint.ScreenPosition = KeyFound_ScreenPosition;
		}
		else if (CurrentType == HintType.OPENING_TEXT)
		{
			OpeningText.ScreenPosition = OpeningText_ScreenPosition;
		}
	}
}
