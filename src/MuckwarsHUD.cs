/*
 * Draws a player heads-up display out of sprites cut from one atlas material: a health bar with
 * digits, a point count, life markers, the current weapon with its ammo, a row of weapon icons, a
 * skill energy gauge with a pulsing flash, an aim reticule and a popup that grows when a life is
 * gained. Start builds the fixed sprites, runs UpdateAll once and registers those sprites with
 * KZSpriteCollection. After that, the Update methods are called from outside to recolour, resize
 * or rebuild pieces from the Player fields. Digit strings are laid out left to right, one sprite
 * per character slot, by adding each glyph's width from the large or small font map to a running
 * cursor. Three coroutines drive the timed effects, and each stops when its shared flag
 * (EnergyPulsing or LifeUpVisible) turns false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MuckwarsHUD : ExtendedBehaviour
	{
	/// <summary>
	/// Indexes into CurrentWeapon and the three WeaponIcons arrays, so each of those arrays holds
	/// its entries in the order heatray, gloves, blaster, staff.
	/// </summary>
	public const int Heatray = 0;
	public const int SplashGloves = 1;
	public const int GakBlaster = 2;
	public const int BoxingStaff = 3;
	
	public  AudioClip Sound_Rollover;	// sound to play when the mouse crosses the border of the button
	/// <summary>
	/// Static copy of Sound_Rollover, filled in Start, so other code can reach the clip without a
	/// reference to this component.
	/// </summary>
	public static AudioClip Sound_ButtonOver;
	protected Material Diffuse;
	public  KZMainCharacter Player;
	
	/// <summary>
	/// ReticuleVisible stops a second insert or remove of the reticule. EnergyPulsing keeps the
	/// flash coroutine looping. LifeUpVisible keeps the popup animating and blocks a restart while
	/// it is shown.
	/// </summary>
	protected bool ReticuleVisible = false;
	protected bool  EnergyPulsing = false;
	protected bool LifeUpVisible = false;
	/// <summary>
	/// Time.time at which the current life-up popup appeared; AnimateLifeUp scales the popup by the
	/// time elapsed since then.
	/// </summary>
	protected float LifeDisplayStartTime;

	public KZSprite Sprite_HealthBackdrop;
	public KZSprite Sprite_LifeUp;
	public KZSprite Sprite_HealthBar;
	public KZSprite Sprite_RedCrystal;
	public KZSprite Sprite_CurrentWeaponBackdrop;
	public KZSprite Sprite_CurrentAmoBackdrop;
	public KZSprite Sprite_WeaponSelector;
	public KZSprite Sprite_WeaponBoxingStaff;
	public KZSprite Sprite_WeaponGakBlaster;
	public KZSprite Sprite_WeaponSplashGloves;
	public KZSprite Sprite_WeaponHeatray;
	public KZSprite Sprite_WeaponCurrent;
	public KZSprite Sprite_FillGauge;
	public KZSprite Sprite_Reticule;
	public KZSprite Sprite_EnergyFlash;
	/// <summary>
	/// Digit sprite slots, one per printed character. A null slot is made on demand, and several
	/// paths drop and rebuild these arrays, so every loop over them checks for null.
	/// </summary>
	public KZSprite[] Sprite_CurrentHealth;
	public KZSprite[] Sprite_MaxHealth;
	public KZSprite[] Sprite_CurrentAmo;
	public KZSprite[] Sprite_MaxAmo;
	public KZSprite[] Sprite_CrystalCount;
	public KZSprite[] Sprite_LifeCounter;

	
	/// <summary>
	/// Texture regions in the atlas. Where a sprite is built with two rects, these are the second
	/// one, and the first is where the sprite lands on screen.
	/// </summary>
	public static Rect HealthMask = new Rect(0,0,150,42);
	public static Rect GreenHealthBar = new Rect(16,44,74,12);
	public static Rect CrystalIcon = new Rect(2,41,13,16);
	
	public static Rect WeaponMaskLeft = new Rect(151,0,67,68);
	public static Rect WeaponMaskRight = new Rect(218,10,108,41);
	public static Rect[] SpecialAttackPulse = new Rect[5]{new Rect(361,24,1,1),new Rect(403,305,120,91),
							new Rect(407,205,114,94),new Rect(404,107,120,99),
							new Rect(401,4,129,104)};

	/// <summary>
	/// Screen point that each flash frame is centred on.
	/// </summary>
	public static Vector2 PulseCenter = new Vector2(662,46);
	
	public static Rect LifeCircle = new Rect(5,59,7,6);
	
	public static Rect ReticuleRect = new Rect(196,71,30,28);
	
	/// <summary>
	/// Large weapon pictures, indexed by the weapon constants above.
	/// </summary>
	public static Rect[] CurrentWeapon = new Rect[4]{new Rect(2,93,25,43),new Rect(29,94,37,39),
							new Rect(65,96,37,35),new Rect(104,92,31,43)};
	
	/// <summary>
	/// Small weapon icons in three states: blue for the weapon in hand, white for one with ammo
	/// left, dark for one with none.
	/// </summary>
	public static Rect[] WeaponIconsBlue = new Rect[4]{new Rect(52,70,11,18),new Rect(36,70,15,17),
									new Rect(17,70,18,17),new Rect(2,70,14,18)};
	public static Rect[] WeaponIconsWhite = new Rect[4]{new Rect(115,70,11,18),new Rect(99,70,15,17),
									new Rect(81,70,17,17),new Rect(65,70,14,18)};
	public static Rect[] WeaponIconsDark = new Rect[4]{new Rect(178,70,11,18),new Rect(162,70,15,17),
									new Rect(142,70,18,17),new Rect(128,70,14,18)};
	
	public static Rect WeaponSelector = new Rect(96,44,18,6);


	/// <summary>
	/// LifeUp is the popup's texture region, LifeUpScreenPosition its full-size screen rect, and
	/// LifeUpCenterPoint the point it grows out from. That point sits at about the middle of the
	/// screen rect: 10+185/2 and 84+69/2 give about 102,118.
	/// </summary>
	public static Rect LifeUp = new Rect(0,137,185,69);
	public static Rect LifeUpScreenPosition = new Rect(10,84,185,69);
	public static Vector2 LifeUpCenterPoint = new Vector2(102,118);
	
	/// <summary>
	/// Glyph rects per character, built on the first lookup by GetLargeLetter or GetSmallLetter.
	/// </summary>
	public static Dictionary<char,Rect> LargeFontMap = null;
	public static Dictionary<char,Rect> SmallFontMap = null;
	
	/// <summary>
	/// Sixteen 69x69 gauge frames, four per row. UpdateEnergy picks one from the energy fraction
	/// times 15, so index 15 is the full bar.
	/// </summary>
	public static Rect[] Powerbar = new Rect[16]{new Rect(746,205,69,69),new Rect(677,205,69,69),
new Rect(608,205,69,69),new Rect(539,205,69,69),new Rect(746,137,69,69),new Rect(677,137,69,69),new Rect(608,137,69,69),new Rect(539,137,69,69),new Rect(746,68,69,69),
new Rect(677,68,69,69),new Rect(608,68,69,69),new Rect(539,68,69,69),new Rect(746,0,69,69),new Rect(677,0,69,69),new Rect(608,0,69,69),new Rect(539,0,69,69)};
	
	
	
	
	public void UpdateComboCount()
		{
		
		}
	
	//Unity Methods
	void Start()
		{
		// The first rect of each sprite is its screen position and the second its texture region.
		// Later ScreenPosition assignments at the same coordinates bear this out, such as the
		// blaster icon at 718,64.
		Diffuse = Resources.Load("Materials/UberMaterial") as Material;
		Sound_ButtonOver = Sound_Rollover;
				
		Sprite_HealthBackdrop = new KZSprite(Diffuse,new Rect(0,23,HealthMask.width,HealthMask.height),HealthMask);
		
		// One pixel wider and taller than its texture region, so a full bar is 75x13; UpdateHealth
		// keeps that +1 when it resizes the bar.
		Sprite_HealthBar = new KZSprite(Diffuse,new Rect(63,35,GreenHealthBar.width+1,GreenHealthBar.height+1),GreenHealthBar);
		
		Sprite_RedCrystal = new KZSprite(Diffuse,new Rect(12,62,CrystalIcon.width,CrystalIcon.height),CrystalIcon);
		
		Sprite_CurrentWeaponBackdrop = new KZSprite(Diffuse,new Rect(625,13,WeaponMaskLeft.width,WeaponMaskLeft.height),WeaponMaskLeft);
		
		// Sits just right of the weapon backdrop, at x 625+67 = 692 and y 13+10 = 23.
		Sprite_CurrentAmoBackdrop = new KZSprite(Diffuse,new Rect(625+WeaponMaskLeft.width,13+WeaponMaskRight.y,
														WeaponMaskRight.width,WeaponMaskRight.height),WeaponMaskRight);
		
		// The weapon picture, icons, selector, gauge and flash start on the 1x1 blank texture and
		// get real regions from the update calls.
		Sprite_WeaponCurrent = new KZSprite(Diffuse,new Rect(361,24,1,1),new Rect(361,24,1,1));

		Sprite_WeaponHeatray = new KZSprite(Diffuse,new Rect(762,64,11,18),new Rect(361,24,1,1));

		Sprite_WeaponSplashGloves = new KZSprite(Diffuse,new Rect(740,64,15,17),new Rect(361,24,1,1));
	
		Sprite_WeaponGakBlaster = new KZSprite(Diffuse,new Rect(718,64,18,17),new Rect(361,24,1,1));
	
		Sprite_WeaponBoxingStaff = new KZSprite(Diffuse,new Rect(698,64,14,18),new Rect(361,24,1,1));
		
		Sprite_WeaponSelector = new KZSprite(Diffuse,new Rect(361,24,1,1),WeaponSelector);
		
		Sprite_FillGauge = new KZSprite(Diffuse,new Rect(625,13,Powerbar[15].width,Powerbar[15].height),new Rect(361,24,1,1));

		
		Sprite_EnergyFlash = new KZSprite(Diffuse,new Rect(611,0,SpecialAttackPulse[0].width,SpecialAttackPulse[0].height),new Rect(361,24,1,1));
		
		// The reticule and life-up sprites are built here but not registered; ShowReticule and
		// GainedMoreLife insert them when needed.
		Sprite_Reticule = new KZSprite(Diffuse,new Rect(0,0,ReticuleRect.width,ReticuleRect.height),ReticuleRect);
		
		Sprite_LifeUp= new KZSprite(Diffuse,LifeUpScreenPosition,LifeUp);
		
		// Draws the digit sprites and sets the weapon, gauge and health state before the fixed
		// pieces are added below. The Print methods insert their own digit sprites.
		UpdateAll();
		
		
	  KZSpriteCollection.AddSprite(Sprite_EnergyFlash);
      KZSpriteCollection.AddSprite(Sprite_HealthBar);
      KZSpriteCollection.AddSprite(Sprite_RedCrystal);
      KZSpriteCollection.AddSprite(Sprite_WeaponSelector);
      KZSpriteCollection.AddSprite(Sprite_WeaponCurrent);
      KZSpriteCollection.AddSprite(Sprite_WeaponHeatray);
      KZSpriteCollection.AddSprite(Sprite_WeaponSplashGloves);
      KZSpriteCollection.AddSprite(Sprite_WeaponGakBlaster);
      KZSpriteCollection.AddSprite(Sprite_WeaponBoxingStaff);
      KZSpriteCollection.AddSprite(Sprite_FillGauge);
	 KZSpriteCollection.AddSprite(Sprite_HealthBackdrop);
	 KZSpriteCollection.AddSprite(Sprite_CurrentAmoBackdrop);
	 KZSpriteCollection.AddSprite(Sprite_CurrentWeaponBackdrop);
		}
	
	/// <summary>
	/// Rebuilds the life markers from Game.player.NumLifes rather than from the Player field. All
	/// old markers are removed first, then one new marker is made per life.
	/// </summary>
	public void UpdateLives()
		{
		int LifeCount = Game.player.NumLifes;
		
		if(Sprite_LifeCounter != null)
			{
			foreach(KZSprite Sprite in Sprite_LifeCounter)
				{
				KZSpriteCollection.RemoveSprite(Sprite);
				}
			}
		Sprite_LifeCounter = null;
			
		// Zero or negative lives leave the array null and draw nothing.
		if(LifeCount <=0)
			{return;}
		
		Sprite_LifeCounter = new KZSprite[LifeCount];


		// Reloads the material if this runs before Start.
		if(Diffuse == null)
			{
			Diffuse = Resources.Load("Materials/UberMaterial") as Material;
			}
		
		
		for(int i = 0;i < LifeCount;i++)
			{
			// Markers run right to left, 9 pixels apart; lives 0, 1 and 2 sit at x 131, 122 and
			// 113.
			float xPos = 130.0f+1.0f - (9.0f*i);
			float yPos = 63.0f;
			
			Sprite_LifeCounter[i] = new KZSprite(Diffuse,new Rect(xPos,yPos,LifeCircle.width,LifeCircle.height),LifeCircle);

			KZSpriteCollection.AddSprite(Sprite_LifeCounter[i]);
			}
		
		}
	
	/// <summary>
	/// Sets the flag first because FlashEnergy loops only while it is true. Each call starts a new
	/// coroutine.
	/// </summary>
	public void PulseEnergy()
		{
		EnergyPulsing = true;
		StartCoroutine(FlashEnergy());
		}
	
	public void GainedMoreLife()
		{
		// Does nothing before Start has built the popup sprite.
		if(Sprite_LifeUp == null)
			{return;}
		
		// Shows the popup only when it is not already up. A second call while it is shown neither
		// restarts the growth nor extends the 3.5 second display.
		if(!LifeUpVisible)
			{
			LifeUpVisible = true;
			KZSpriteCollection.InsertSprite(Sprite_LifeUp);
			Sprite_LifeUp.ScreenPosition = LifeUpScreenPosition;
			LifeDisplayStartTime = Time.time;
			StartCoroutine(AnimateLifeUp());
			StartCoroutine(RemoveLifeUp());
			}
		}
	
	/// <summary>
	/// Grows the popup out of its centre point, recomputing the rect every 0.05 seconds until
	/// RemoveLifeUp or Clear clears LifeUpVisible.
	/// </summary>
	IEnumerator AnimateLifeUp()
		{
		while(LifeUpVisible)
			{
			float EllapsedTime = Time.time - LifeDisplayStartTime;
			// The factor 0.3333*3 is just under 1, so the popup reaches full size after about one
			// second. At 0.5 seconds it is about 92.5x34.5, placed at about 55.75,100.75 so that
			// its centre stays on 102,118.
			float precent = Mathf.Min(1,EllapsedTime * 0.3333f * 3.0f);
			float PartialWidth = LifeUpScreenPosition.width * precent;
			float PartialHeight = LifeUpScreenPosition.height * precent;
			
			Rect NewPosition = new Rect(LifeUpCenterPoint.x-PartialWidth*0.5f,LifeUpCenterPoint.y-PartialHeight*0.5f,PartialWidth,PartialHeight);
			
			Sprite_LifeUp.ScreenPosition = NewPosition;
			
			yield return new WaitForSeconds(0.05f);
			}
		}
	
	/// <summary>
	/// Takes the popup down 3.5 seconds after it appears. If Clear already removed it, the flag is
	/// false and no second removal runs.
	/// </summary>
	IEnumerator RemoveLifeUp()
		{
		yield return new WaitForSeconds(3.5f);
		if(LifeUpVisible)
			{
			KZSpriteCollection.RemoveSprite(Sprite_LifeUp);
			}
		LifeUpVisible = false;
		
		}
	
	
	/// <summary>
	/// Animates the flash by stepping a frame index back and forth between frames 0 and 3. The
	/// sprite is moved each time so the new frame is centred on PulseCenter.
	/// </summary>
	IEnumerator FlashEnergy()
		{
		int currentFrame = 0;
		int prevFrame = 0;//We cycle in some odd order . . .
		
		// Starting from 0, the steps give frames 1, 2, 3, 2, 1, 0, 1, 2, 3 and so on. prevFrame
		// tells frames 1 and 2 which way the sweep is going.
		while(EnergyPulsing)
			{
			if(currentFrame == 0)
				{
				currentFrame = 1;
				prevFrame = 0;
				}
			else if(currentFrame == 1)
				{
				currentFrame = (prevFrame == 0)?2:0;//Either forward to 2, or backwards to 0 from 1
				prevFrame = 1;
				}
			else if(currentFrame == 2)
				{
				currentFrame = (prevFrame == 1)?3:1;//Either forward to three or back to 1
				prevFrame = 2;
				}
			else if(currentFrame == 3)
				{
				currentFrame = 2;//Always back to 2
				prevFrame = 3;
				}
			else if(currentFrame == 4)
				{
				currentFrame = 3;//Always back to 3
				prevFrame = 4;
				}
			
			
			Sprite_EnergyFlash.TexturePosition = SpecialAttackPulse[currentFrame];
			// Frame 1 is 120x91, so it is drawn at 662-60 = 602 and 46-45.5 = 0.5.
			Sprite_EnergyFlash.ScreenPosition = new Rect(PulseCenter.x-SpecialAttackPulse[currentFrame].width*0.5f,PulseCenter.y-SpecialAttackPulse[currentFrame].height*0.5f,SpecialAttackPulse[currentFrame].width,SpecialAttackPulse[currentFrame].height);
			
			//We are doing UI stuff. We should be active regardless of if the Game is paused
			yield return new WaitForSeconds(0.125f);//Display this frame for 1/8th of a second
			}
		
		// The flag is read only after each wait, so the last frame can stay up for as long as
		// 0.125 seconds after pulsing stops.
		Sprite_EnergyFlash.TexturePosition = new Rect(361,24,1,1);//Make this texture transparent
		}
	

	/// <summary>
	/// Centres the reticule on the given screen point, inserting it only on the first call after it
	/// was hidden. With 400,300 it lands at 385,286, sized 30x28.
	/// </summary>
	public void ShowReticule(float x,float y)
		{
		if(!ReticuleVisible)
			{
			ReticuleVisible = true;
			KZSpriteCollection.InsertSprite(Sprite_Reticule);
			}
			
		Sprite_Reticule.ScreenPosition = new Rect(x-ReticuleRect.width*0.5f,y-ReticuleRect.height*0.5f,ReticuleRect.width,ReticuleRect.height);
		}
	
	/// <summary>
	/// Besides removing the reticule, this also blanks the energy flash texture.
	/// </summary>
	public void HideReticule()
		{
		if(ReticuleVisible)
			{
			ReticuleVisible = false;
			
			Sprite_EnergyFlash.TexturePosition = new Rect(361,24,1,1);
			
			KZSpriteCollection.RemoveSprite(Sprite_Reticule);
			}
		}
	
	/// <summary>
	/// Takes every HUD sprite off the collection, including the digit and life slots. It also
	/// clears LifeUpVisible, so a running popup animation ends on its next step. Only the life
	/// marker array is set to null; the other digit arrays keep their sprites.
	/// </summary>
	public void Clear()
		{
		KZSpriteCollection.RemoveSprite(Sprite_HealthBackdrop);
		KZSpriteCollection.RemoveSprite(Sprite_HealthBar);
		KZSpriteCollection.RemoveSprite(Sprite_RedCrystal);
		
		
		
		KZSpriteCollection.RemoveSprite(Sprite_CurrentAmoBackdrop);
		KZSpriteCollection.RemoveSprite(Sprite_CurrentWeaponBackdrop);
		KZSpriteCollection.RemoveSprite(Sprite_WeaponCurrent);
		

		
		KZSpriteCollection.RemoveSprite(Sprite_WeaponHeatray);
		KZSpriteCollection.RemoveSprite(Sprite_WeaponSplashGloves);
		KZSpriteCollection.RemoveSprite(Sprite_WeaponGakBlaster);
		KZSpriteCollection.RemoveSprite(Sprite_WeaponBoxingStaff);
		KZSpriteCollection.RemoveSprite(Sprite_WeaponSelector);
		
		KZSpriteCollection.RemoveSprite(Sprite_FillGauge);

		
		
		KZSpriteCollection.RemoveSprite(Sprite_Reticule);
		KZSpriteCollection.RemoveSprite(Sprite_EnergyFlash);
		
		KZSpriteCollection.RemoveSprite(Sprite_LifeUp);
		LifeUpVisible = false;
		
		if(Sprite_CurrentHealth != null)
			{
			for(int i = 0;i < Sprite_CurrentHealth.Length;i++)
				{
				if(Sprite_CurrentHealth[i] != null)
					{
					KZSpriteCollection.RemoveSprite(Sprite_CurrentHealth[i]);
					}
				}
			}
		if(Sprite_MaxHealth != null)
			{
			for(int i = 0;i < Sprite_MaxHealth.Length;i++)
				{
				if(Sprite_MaxHealth[i] != null)
					{
					KZSpriteCollection.RemoveSprite(Sprite_MaxHealth[i]);
					}
				}
			}
		
		if(Sprite_CrystalCount != null)
			{
			for(int i = 0;i < Sprite_CrystalCount.Length;i++)
				{
				if(Sprite_CrystalCount[i] != null)
					{
					KZSpriteCollection.RemoveSprite(Sprite_CrystalCount[i]);
					}
				}
			}
		
		
		if(Sprite_CurrentAmo != null)
			{
			for(int i = 0;i < Sprite_CurrentAmo.Length;i++)
				{
				if(Sprite_CurrentAmo[i] != null)
					{
					KZSpriteCollection.RemoveSprite(Sprite_CurrentAmo[i]);
					}
				}
			}
		if(Sprite_MaxAmo != null)
			{
			for(int i = 0;i < Sprite_MaxAmo.Length;i++)
				{
				if(Sprite_MaxAmo[i] != null)
					{
					KZSpriteCollection.RemoveSprite(Sprite_MaxAmo[i]);
					}
				}
			}
			
		if(Sprite_LifeCounter != null)
			{
			foreach(KZSprite Sprite in Sprite_LifeCounter)
				{
				KZSpriteCollection.RemoveSprite(Sprite);
				}
			}
		Sprite_LifeCounter = null;
		}
	
	/// <summary>
	/// Sets the gauge frame from the held weapon's skill energy and starts or stops the flash.
	/// </summary>
	public void UpdateEnergy()
		{
		if(Player == null || Player.CurrentWeapon == null)
			{
			return;
			}
		// The Powerbar index, used only when energy is nonzero. Energy equal to the requirement
		// gives 15, the last frame.
		float EnergyState = ((Player.CurrentWeapon.CurrentSkillEnergy)/(Player.CurrentWeapon.RequiredSkillEnergy))*15;		
		///If we are a full bar toggle us to start pulsing
		if(Player.CurrentWeapon.CurrentSkillEnergy ==Player.CurrentWeapon.RequiredSkillEnergy)
			{
			// The flash starts only on the exact full value and only if it is not already running.
			// Any other value clears the flag, which ends FlashEnergy after its current wait.
			if(!EnergyPulsing)
				{
				EnergyPulsing = true;
				PulseEnergy();
				}
			}
		else
			{
			EnergyPulsing = false;
			}
		
		// Empty energy shows no frame at all, rather than Powerbar[0].
		if(Player.CurrentWeapon.CurrentSkillEnergy ==0)
			{
			Sprite_FillGauge.TexturePosition = new Rect(361,24,1,1);
			//If we have no energy display nothing here
			}
		else
			{
			Sprite_FillGauge.TexturePosition = Powerbar[(int)EnergyState];
			}
		
		
		}
	
	/// <summary>
	/// Refreshes each part in turn, but does nothing while MenuDisplay.CurrentMenu is anything
	/// other than "none". UpdateAmo refreshes the weapon icons as well.
	/// </summary>
	public void UpdateAll()
		{
		if(MenuDisplay.CurrentMenu != "none")
			{
			return;}
		UpdateComboCount();
		UpdateHealth();
		UpdateEnergy();
		UpdateAmo();
		UpdateWeapon();
		UpdateCrystalCount();
		}
	
	/// <summary>
	/// Shows the held weapon's picture centred on 657,46, moves the selector under its icon, and
	/// colours the icon of each weapon the player has. Returns early until Start has built the
	/// sprites.
	/// </summary>
	public void UpdateWeapon()
		{
		if(Player == null || Sprite_WeaponCurrent == null)
			{
			return;
			}
		
		///Reset IfNull checks
		if(Player.CurrentWeapon == null)
			{
			// With no weapon, or one matching none of the four, the picture is hidden and the
			// selector is parked on the blank rect.
			Sprite_WeaponCurrent.TexturePosition = new Rect(361,24,1,1);
			Sprite_WeaponSelector.ScreenPosition = new Rect(361,24,1,1);
			}
		///Boxing Staff
		else if(Player.CurrentWeapon == Player.BoxingStaff)
			{
			Sprite_WeaponCurrent.TexturePosition = CurrentWeapon[BoxingStaff];
			// The staff picture is 31x43, so it lands at 641.5,24.5.
			Sprite_WeaponCurrent.ScreenPosition = new Rect(657-CurrentWeapon[BoxingStaff].width*0.5f,46-CurrentWeapon[BoxingStaff].height*0.5f,CurrentWeapon[BoxingStaff].width,CurrentWeapon[BoxingStaff].height);
			
			// Selector x positions run 694, 715, 737 and 759 for the staff, blaster, gloves and
			// heatray, all at y 56.
			Sprite_WeaponSelector.ScreenPosition = new Rect(694,56,18,6);
			}
		///Gak Blaster
		else if(Player.CurrentWeapon == Player.GakBlaster)
			{
			Sprite_WeaponCurrent.TexturePosition = CurrentWeapon[GakBlaster];
			Sprite_WeaponCurrent.ScreenPosition = new Rect(657-CurrentWeapon[GakBlaster].width*0.5f,46-CurrentWeapon[GakBlaster].height*0.5f,CurrentWeapon[GakBlaster].width,CurrentWeapon[GakBlaster].height);
			
			Sprite_WeaponSelector.ScreenPosition = new Rect(715,56,18,6);
			}
		///Splash Gloves
		else if(Player.CurrentWeapon == Player.SplashGloves)
			{
			Sprite_WeaponCurrent.TexturePosition = CurrentWeapon[SplashGloves];
			Sprite_WeaponCurrent.ScreenPosition = new Rect(657-CurrentWeapon[SplashGloves].width*0.5f,46-CurrentWeapon[SplashGloves].height*0.5f,CurrentWeapon[SplashGloves].width,CurrentWeapon[SplashGloves].height);
			
			Sprite_WeaponSelector.ScreenPosition = new Rect(737,56,18,6);
			}
		///Heatray
		else if(Player.CurrentWeapon == Player.HeatrayGun)
			{
			Sprite_WeaponCurrent.TexturePosition = CurrentWeapon[Heatray];
			Sprite_WeaponCurrent.ScreenPosition = new Rect(657-CurrentWeapon[Heatray].width*0.5f,46-CurrentWeapon[Heatray].height*0.5f,CurrentWeapon[Heatray].width,CurrentWeapon[Heatray].height);
			
			Sprite_WeaponSelector.ScreenPosition = new Rect(759,56,18,6);
			}

		///Reset IfNull checks
		else
			{
			Sprite_WeaponCurrent.TexturePosition = new Rect(361,24,1,1);
			Sprite_WeaponSelector.ScreenPosition = new Rect(361,24,1,1);
			}
		
		// The staff icon is blue when held and white otherwise; it has no dark state because its
		// ammo is not checked.
		if(Player.BoxingStaff != null)
			{
			if( Player.CurrentWeapon == Player.BoxingStaff)
				{Sprite_WeaponBoxingStaff.TexturePosition = WeaponIconsBlue[BoxingStaff];}
			else{Sprite_WeaponBoxingStaff.TexturePosition = WeaponIconsWhite[BoxingStaff];}
			}
		
		if(Player.GakBlaster != null)
			{
			if( Player.CurrentWeapon == Player.GakBlaster)
				{
				// The blaster and glove icons also get their screen rect resized to the chosen
				// icon, at the fixed spots 718,64 and 740,64. The heatray and staff icons keep the
				// rects from Start.
				Sprite_WeaponGakBlaster.TexturePosition =WeaponIconsBlue[GakBlaster];
				Sprite_WeaponGakBlaster.ScreenPosition = new Rect(718,64,WeaponIconsBlue[GakBlaster].width,WeaponIconsBlue[GakBlaster].height);
				}
			else if(Player.GakBlaster.CurrentAmo >0)
				{
				Sprite_WeaponGakBlaster.TexturePosition = WeaponIconsWhite[GakBlaster];
				Sprite_WeaponGakBlaster.ScreenPosition = new Rect(718,64,WeaponIconsWhite[GakBlaster].width,WeaponIconsWhite[GakBlaster].height);
				}
			else
				{
				Sprite_WeaponGakBlaster.TexturePosition = WeaponIconsDark[GakBlaster];
				Sprite_WeaponGakBlaster.ScreenPosition = new Rect(718,64,WeaponIconsDark[GakBlaster].width,WeaponIconsDark[GakBlaster].height);
				}
			}
		if(Player.SplashGloves != null)
			{
			if( Player.CurrentWeapon == Player.SplashGloves)
				{
				Sprite_WeaponSplashGloves.TexturePosition = WeaponIconsBlue[SplashGloves];
				Sprite_WeaponSplashGloves.ScreenPosition = new Rect(740,64,WeaponIconsBlue[SplashGloves].width,WeaponIconsBlue[SplashGloves].height);
				}
			else if(Player.SplashGloves.CurrentAmo >0)
				{
				Sprite_WeaponSplashGloves.TexturePosition = WeaponIconsWhite[SplashGloves];
				Sprite_WeaponSplashGloves.ScreenPosition = new Rect(740,64,WeaponIconsWhite[SplashGloves].width,WeaponIconsWhite[SplashGloves].height);
				}
			else
				{
				Sprite_WeaponSplashGloves.TexturePosition = WeaponIconsDark[SplashGloves];
				Sprite_WeaponSplashGloves.ScreenPosition = new Rect(740,64,WeaponIconsDark[SplashGloves].width,WeaponIconsDark[SplashGloves].height);
				}
			}
		if(Player.HeatrayGun != null)
			{
			if(Player.CurrentWeapon == Player.HeatrayGun)
				{Sprite_WeaponHeatray.TexturePosition = WeaponIconsBlue[Heatray];
				}
			else if(Player.HeatrayGun.CurrentAmo >0)
				{Sprite_WeaponHeatray.TexturePosition = WeaponIconsWhite[Heatray];}
			else
				{Sprite_WeaponHeatray.TexturePosition =WeaponIconsDark[Heatray];
				}
			}
		}
	
	/// <summary>
	/// Skipped while a menu is open. Reprints the ammo digits, then the weapon icons, whose white
	/// or dark state depends on ammo.
	/// </summary>
	public void UpdateAmo()
		{
		if(MenuDisplay.CurrentMenu != "none")
			{
			return;
			}
		
		PrintCurrentAmo();
		UpdateWeapon();
		}
	
	/// <summary>
	/// Assigns each sprite's ScreenPosition to itself, so the property setter runs again with the
	/// same rect. This covers every fixed sprite and every non-null digit and life slot; Player
	/// state is not read.
	/// </summary>
	public void ResolutionChanged()
		{
		
		
		Sprite_HealthBackdrop.ScreenPosition = Sprite_HealthBackdrop.ScreenPosition;
		
		Sprite_HealthBar.ScreenPosition = Sprite_HealthBar.ScreenPosition;
		
		Sprite_RedCrystal.ScreenPosition = Sprite_RedCrystal.ScreenPosition;
		
		
		
		
		Sprite_CurrentAmoBackdrop.ScreenPosition = Sprite_CurrentAmoBackdrop.ScreenPosition;
		
		Sprite_CurrentWeaponBackdrop.ScreenPosition = Sprite_CurrentWeaponBackdrop.ScreenPosition;;
		
		Sprite_WeaponCurrent.ScreenPosition = Sprite_WeaponCurrent.ScreenPosition;;
		
		Sprite_WeaponHeatray.ScreenPosition = Sprite_WeaponHeatray.ScreenPosition;;
		
		Sprite_WeaponSplashGloves.ScreenPosition = Sprite_WeaponSplashGloves.ScreenPosition;
		
		Sprite_WeaponGakBlaster.ScreenPosition = Sprite_WeaponGakBlaster.ScreenPosition;

		Sprite_WeaponBoxingStaff.ScreenPosition = Sprite_WeaponBoxingStaff.ScreenPosition;

		Sprite_WeaponSelector.ScreenPosition = Sprite_WeaponSelector.ScreenPosition;

		Sprite_FillGauge.ScreenPosition = Sprite_FillGauge.ScreenPosition;

		
		
		Sprite_Reticule.ScreenPosition = Sprite_Reticule.ScreenPosition;
		
		Sprite_EnergyFlash.ScreenPosition = Sprite_EnergyFlash.ScreenPosition;
		
		Sprite_LifeUp.ScreenPosition = Sprite_LifeUp.ScreenPosition;
		
		if(Sprite_CurrentHealth != null)
			{
			for(int i = 0;i < Sprite_CurrentHealth.Length;i++)
				{
				if(Sprite_CurrentHealth[i] != null)
					{
					Sprite_CurrentHealth[i].ScreenPosition = Sprite_CurrentHealth[i].ScreenPosition;
					}
				}
			}
		if(Sprite_MaxHealth != null)
			{
			for(int i = 0;i < Sprite_MaxHealth.Length;i++)
				{
				if(Sprite_MaxHealth[i] != null)
					{
					Sprite_MaxHealth[i].ScreenPosition = Sprite_MaxHealth[i].ScreenPosition;
					}
				}
			}
		
		if(Sprite_CrystalCount != null)
			{
			for(int i = 0;i < Sprite_CrystalCount.Length;i++)
				{
				if(Sprite_CrystalCount[i] != null)
					{
					Sprite_CrystalCount[i].ScreenPosition = Sprite_CrystalCount[i].ScreenPosition;
					}
				}
			}
		
		
		if(Sprite_CurrentAmo != null)
			{
			for(int i = 0;i < Sprite_CurrentAmo.Length;i++)
				{
				if(Sprite_CurrentAmo[i] != null)
					{
					Sprite_CurrentAmo[i].ScreenPosition = Sprite_CurrentAmo[i].ScreenPosition;
					}
				}
			}
		if(Sprite_MaxAmo != null)
			{
			for(int i = 0;i < Sprite_MaxAmo.Length;i++)
				{
				if(Sprite_MaxAmo[i] != null)
					{
					Sprite_MaxAmo[i].ScreenPosition = Sprite_MaxAmo[i].ScreenPosition;
					}
				}
			}
			
		if(Sprite_LifeCounter != null)
			{
			foreach(KZSprite Sprite in Sprite_LifeCounter)
				{
				Sprite.ScreenPosition = Sprite.ScreenPosition;
				}
			}
		

		}
	
	public void UpdateCrystalCount( )
		{
		// Same as the bool overload called with false.
		UpdateCrystalCount(false);
		}
	
	/// <summary>
	/// Prints Player.Points in small digits starting at 26,65. It is skipped while a menu is open,
	/// when there is no player, or when Health is 0, and in those cases the count stays as last
	/// drawn.
	/// </summary>
	public void UpdateCrystalCount(bool trim)
		{
		if(MenuDisplay.CurrentMenu != "none")
			{
			return;
			}
		
		if(Player == null) {return;}
		if(Player.Health == 0) {return;}
		
		int digitCount = 5;
		
		// All old digit sprites are removed and their slots set to null, so each call builds fresh
		// sprites for every character.
		if(Sprite_CrystalCount != null)
			{
			for(int i = 0;i < Sprite_CrystalCount.Length;i++)
				{
				if(Sprite_CrystalCount[i] != null)
					{
					KZSpriteCollection.RemoveSprite(Sprite_CrystalCount[i]);
					Sprite_CrystalCount[i] = null;
					}
				}
			}
		
		
		if(Diffuse == null)
			{
			Diffuse = Resources.Load("Materials/UberMaterial") as Material;
			}
		
		
		if(Sprite_CrystalCount == null)
			{
			Sprite_CrystalCount = new KZSprite[digitCount];
			}
		
		
		// Points must print in five characters or fewer, the slot count. For 340, the glyphs '3',
		// '4' and '0' are 7, 8 and 9 wide and land at x 26, 33 and 41.
		string printedAmmo = Player.Points.ToString();
		float cursor = 0.0f;
		for(int i = 0; i < printedAmmo.Length;i++)
			{
			if(Sprite_CrystalCount[i] == null)
				{
				Sprite_CrystalCount[i] = new KZSprite(Diffuse);
				KZSpriteCollection.InsertSprite(Sprite_CrystalCount[i]);
				}
			Sprite_CrystalCount[i].TexturePosition = GetSmallLetter(printedAmmo[i]);
			Sprite_CrystalCount[i].ScreenPosition = new Rect(26 + cursor,65,GetSmallLetter(printedAmmo[i]).width,GetSmallLetter(printedAmmo[i]).height);
			cursor += GetSmallLetter(printedAmmo[i]).width;
			}
		
		}
		
		
		
	/// <summary>
	/// Prints the held weapon's ammo in large digits from 720,34, then "/" and the maximum in small
	/// digits at y 36, continuing from the same cursor.
	/// </summary>
	protected void PrintCurrentAmo()
		{		
		if(Player == null) {return;}
		
		if(Diffuse == null)
			{
			Diffuse = Resources.Load("Materials/UberMaterial") as Material;
			}
				
		
		
		if(Sprite_CurrentAmo == null)
			{
			// A fresh array is made when none exists. When GlobalRegistry.ShowContinue is set,
			// only an existing array is torn down, and nothing is printed.
			Sprite_CurrentAmo = new KZSprite[5];
			}
		else if(GlobalRegistry.ShowContinue)
			{
			for(int i = 0; i < 5;i++)
				{
				if(Sprite_CurrentAmo[i] != null)
					{KZSpriteCollection.RemoveSprite(Sprite_CurrentAmo[i]);}
				Sprite_CurrentAmo[i] = null;
				}
			Sprite_CurrentAmo = null;
			return;
			}
		
		
		if(Sprite_MaxAmo == null)
			{
			Sprite_MaxAmo = new KZSprite[5];
			}
		
		
		
		
		// The staff, or no weapon, shows "--" in place of a count, and "/--" as its maximum.
		string printedAmmo = "--";
		if(Player.CurrentWeapon != Player.BoxingStaff && Player.CurrentWeapon != null)
			{
			printedAmmo = (Player.CurrentWeapon.CurrentAmo).ToString();
			}
		
		
		float cursor = 0.0f;
			
		// Every slot is removed first, and only the slots needed for the new string are inserted
		// again. Digits left over from a longer number stay off screen, while their sprites are
		// kept for reuse.
		for(int i = 0; i < Sprite_CurrentAmo.Length;i++)
			{//We only need this 5 oddness because we don't have a reliable way to break out once we hit the rightside
			KZSpriteCollection.RemoveSprite(Sprite_CurrentAmo[i]);//removing non existant sprite should kill no baby fairies
			}
		
		// The count must fit the five slots. With 12 of 50, '1' and '2' (6 and 10 wide) go at 720
		// and 726, and "/50" follows at 736, 743 and 750.
		for(int i = 0; i < printedAmmo.Length;i++)
			{
			if(Sprite_CurrentAmo[i] == null)
				{
				Sprite_CurrentAmo[i] = new KZSprite(Diffuse);
				}
			
			KZSpriteCollection.InsertSprite(Sprite_CurrentAmo[i]);///We remove/add here so they are always ontop of the HUD
			
			Sprite_CurrentAmo[i].TexturePosition = GetLargeLetter(printedAmmo[i]);
			Sprite_CurrentAmo[i].ScreenPosition = new Rect(720 + cursor,34,GetLargeLetter(printedAmmo[i]).width,GetLargeLetter(printedAmmo[i]).height);
			cursor += GetLargeLetter(printedAmmo[i]).width;
			}
		
			
		printedAmmo = "/--";
		if(Player.CurrentWeapon != Player.BoxingStaff && Player.CurrentWeapon != null)
			{
			// The maximum string, slash included, must fit five slots, so MaxAmo can have at most
			// four digits.
			printedAmmo = "/"+(Player.CurrentWeapon.MaxAmo).ToString();
			}
		// Slots past a shorter maximum are taken down, so no digit of a longer one stays behind.
		for(int i = printedAmmo.Length; i < Sprite_MaxAmo.Length;i++)
			{
			KZSpriteCollection.RemoveSprite(Sprite_MaxAmo[i]);
			Sprite_MaxAmo[i] = null;
			}
		for(int i = 0; i < printedAmmo.Length;i++)
			{
			// Max slots are inserted only when first made; existing slots keep their place in the
			// collection and just get new glyphs.
			if(Sprite_MaxAmo[i] == null)
				{
				Sprite_MaxAmo[i] = new KZSprite(Diffuse);
				
				KZSpriteCollection.InsertSprite(Sprite_MaxAmo[i]);
				}
			
			Sprite_MaxAmo[i].TexturePosition = GetSmallLetter(printedAmmo[i]);
			Sprite_MaxAmo[i].ScreenPosition = new Rect(720 + cursor,36,GetSmallLetter(printedAmmo[i]).width,GetSmallLetter(printedAmmo[i]).height);
			cursor += GetSmallLetter(printedAmmo[i]).width;
			}
			
		
		}
		
	/// <summary>
	/// Prints Health in large digits from 15,33, then "/" plus MaxHealth in small digits at y 35
	/// right after it. It follows the same ShowContinue teardown rule as the ammo print.
	/// </summary>
	protected void PrintCurrentHealth()//This is quite possibly the most convoluted way to do what we want.
		{
		if(Player == null) {return;}		
		if(Diffuse == null)
			{
			Diffuse = Resources.Load("Materials/UberMaterial") as Material;
			}
				

		if(Sprite_CurrentHealth == null)
			{			
			Sprite_CurrentHealth = new KZSprite[3];
			}

		else if(GlobalRegistry.ShowContinue)
			{
			for(int i = 0; i < 3;i++)
				{
				if(Sprite_CurrentHealth[i] != null)
					{KZSpriteCollection.RemoveSprite(Sprite_CurrentHealth[i]);}
				Sprite_CurrentHealth[i] = null;
				}
			Sprite_CurrentHealth = null;
			return;
			}
		
		
		
		// Health must print in three characters or fewer, the slot count. A dead player shows "0"
		// whatever Health holds.
		string printedAmmo = Player.Health.ToString();
		if(Player.HasDied)
			{printedAmmo = "0";}
		
		
		float cursor = 0.0f;
			
		// Same remove-then-reinsert as the ammo digits, so unused slots stay hidden.
		for(int i = 0; i < Sprite_CurrentHealth.Length;i++)
			{//We only need this 5 oddness because we don't have a reliable way to break out once we hit the rightside
			KZSpriteCollection.RemoveSprite(Sprite_CurrentHealth[i]);//removing non existant sprite should kill no baby fairies
			}
		
		for(int i = 0; i < printedAmmo.Length;i++)
			{
			if(Sprite_CurrentHealth[i] == null)
				{
				Sprite_CurrentHealth[i] = new KZSprite(Diffuse);
				}
			
			KZSpriteCollection.InsertSprite(Sprite_CurrentHealth[i]);///We remove/add here so they are always ontop of the HUD
			
			Sprite_CurrentHealth[i].TexturePosition = GetLargeLetter(printedAmmo[i]);
			Sprite_CurrentHealth[i].ScreenPosition = new Rect(15 + cursor,33,GetLargeLetter(printedAmmo[i]).width,GetLargeLetter(printedAmmo[i]).height);
			cursor += GetLargeLetter(printedAmmo[i]).width;
			}
		
			
		
		printedAmmo = "/"+(Player.MaxHealth).ToString();
		
		// The max slots are made and given their glyphs only once. Later calls move them but keep
		// those glyphs, so the slots show the first three characters of "/"+MaxHealth as it was at
		// that first call.
		if(Sprite_MaxHealth == null)
			{
			Sprite_MaxHealth = new KZSprite[3];
			
			for(int i = 0; i < Sprite_MaxHealth.Length;i++)
				{
				if(Sprite_MaxHealth[i] == null)
					{
					Sprite_MaxHealth[i] = new KZSprite(Diffuse);
					
					KZSpriteCollection.InsertSprite(Sprite_MaxHealth[i]);
					}
				
				Sprite_MaxHealth[i].TexturePosition = GetSmallLetter(printedAmmo[i]);
				
				}
			}
		
		// Needs at least three characters in the string. With health 75 and max 50, '7' and '5'
		// are 9 and 10 wide, so the cursor is 19 and "/50" lands at 34, 41 and 48.
		for(int i = 0; i < Sprite_MaxHealth.Length;i++)
			{
			Sprite_MaxHealth[i].ScreenPosition = new Rect(15+cursor,35,GetSmallLetter(printedAmmo[i]).width,GetSmallLetter(printedAmmo[i]).height);
			cursor += GetSmallLetter(printedAmmo[i]).width;
			}
			
		
		}
	
	/// <summary>
	/// Reprints the health digits and resizes the green bar while keeping its position.
	/// </summary>
	public void UpdateHealth()
		{
		if(Player == null || Sprite_HealthBar == null)
			{
			return;
			}
		
		PrintCurrentHealth();
		
		
		// Scales the 74-pixel width by the health fraction and adds 1. So 50 of 100 gives 38, full
		// health gives 75 as built in Start, and zero health gives 1.
		float BarWidth = ((((float)Player.Health)/((float)Player.MaxHealth))*GreenHealthBar.width)+1.0f;
		
		Sprite_HealthBar.ScreenPosition = new Rect(Sprite_HealthBar.ScreenPosition.x,Sprite_HealthBar.ScreenPosition.y,BarWidth,GreenHealthBar.height+1);		
		
		}
	
	
	//Helpers
	public static Rect GetLargeLetter(char index)
		{
		// Each map is built on its first use. Only digits, '-' and '/' are present, so any other
		// character makes the Dictionary indexer throw KeyNotFoundException.
		if(LargeFontMap == null)
			{
			InitLargeFont();
			}
		return LargeFontMap[index];
		}
	
	public static Rect GetSmallLetter(char index)
		{
		if(SmallFontMap == null)
			{
			InitSmallFont();
			}
		return SmallFontMap[index];
		}
	
	/// <summary>
	/// Glyph widths differ from digit to digit, which is why callers advance the cursor by each
	/// glyph's own width.
	/// </summary>
	public static void InitLargeFont()
		{
		LargeFontMap = new Dictionary<char, Rect>();
		LargeFontMap.Add('0', new Rect(318f, 54f, 11f, 13f));
		LargeFontMap.Add('1', new Rect(218f, 54f, 6f, 13f));
		LargeFontMap.Add('2', new Rect(226f, 53f, 10f, 15f));
		LargeFontMap.Add('3', new Rect(239f, 54f, 9f, 13f));
		LargeFontMap.Add('4', new Rect(250f, 53f, 10f, 14f));
		LargeFontMap.Add('5', new Rect(261f, 53f, 10f, 14f));
		LargeFontMap.Add('6', new Rect(272f, 54f, 9f, 13f));
		LargeFontMap.Add('7', new Rect(283f, 54f, 9f, 13f));
		LargeFontMap.Add('8', new Rect(295f, 54f, 9f, 13f));
		LargeFontMap.Add('9', new Rect(307f, 54f, 9f, 14f));
		LargeFontMap.Add('-', new Rect(127, 44, 6, 12));
		LargeFontMap.Add('/', new Rect(118, 43, 9, 13));
		}
	
	/// <summary>
	/// The same twelve characters as the large set, used for the maximum values and the point
	/// count.
	/// </summary>
	public static void InitSmallFont()
		{
		SmallFontMap = new Dictionary<char, Rect>();
		SmallFontMap.Add('0', new Rect(86, 58, 9, 11));
		SmallFontMap.Add('1', new Rect(14, 58, 6, 11));
		SmallFontMap.Add('2', new Rect(20, 58, 8, 11));
		SmallFontMap.Add('3', new Rect(29, 58, 7, 11));
		SmallFontMap.Add('4', new Rect(37, 58, 8, 11));
		SmallFontMap.Add('5', new Rect(45, 58, 7, 11));
		SmallFontMap.Add('6', new Rect(53, 58, 8, 11));
		SmallFontMap.Add('7', new Rect(60, 58, 9, 11));
		SmallFontMap.Add('8', new Rect(69, 58, 8, 11));
		SmallFontMap.Add('9', new Rect(78, 58, 8, 11));
		SmallFontMap.Add('-', new Rect(144, 45, 7, 11));
		SmallFontMap.Add('/', new Rect(136, 44, 7, 11));
		}
	
	
	}
