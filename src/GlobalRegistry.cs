/*
 * Holds game-wide settings and state in static members, so every script shares one copy: audio
 * volumes and mute, mouse sensitivity and inversion, video quality, key bindings, a few gameplay
 * flags and counters, and one XML animation-state table string per character type. Property
 * setters clamp or normalise incoming values, and the audio ones pass the result on to
 * KZ_AudioManager. Key bindings are public fields seeded from protected defaults and restored by
 * DefaultControlButtons. Translate turns a key name into a KeyCode, and GetTexturePosition turns a
 * KeyCode into the rectangle of its key image. Static initializers run top to bottom, so each
 * default must be declared above the field that copies it.
 */
using UnityEngine;
using System;

/// <summary>
/// Nothing here creates an instance and no member is per object, so the class acts only as a shared
/// namespace for state. Values are checked only inside property setters; public fields, including
/// key bindings and flags, store whatever is assigned. The XML strings at the end are plain
/// constants that no code here parses. In each state, name is the key and animation is the clip
/// played, and the two can differ: for example, the dash_left and dash_right states replay the
/// matching dash_fwd clip, and MuckMan's run state plays chase.
/// </summary>
public class GlobalRegistry
{
	//these are the variables that won't be persistent!
	
	protected static float mouseSensitivity = 0.075f;
	/// <summary>
	/// Sign applied to mouse direction. Through InvertMouse it only ever holds 1 or -1, and it
	/// starts at 1, which means not inverted.
	/// </summary>
	protected static float invertMouse = 1f;
	/// <summary>
	/// Starts at 0.5, and MasterVolume keeps it within 0 to 1. A field initializer does not run the
	/// property setter, so this start value is not sent to KZ_AudioManager by this class.
	/// </summary>
	protected static float masterVolume = 0.5f;
	/// <summary>
	/// Starts at 0.5. Like masterVolume, it reaches the audio manager only when MusicVolume is
	/// assigned.
	/// </summary>
	protected static float musicVolume = 0.5f;
	/// <summary>
	/// Starts at 0.75, the only volume that does not start at half. SoundFxVolume keeps it within 0
	/// to 1.
	/// </summary>
	protected static float soundfxVolume = 0.75f;
	/// <summary>
	/// 1 means sound on and 0 means muted, matching the two values the MuteSounds setter stores. It
	/// starts at 1, but the audio manager is not told so until MuteSounds is first assigned.
	/// </summary>
	protected static float muteSounds = 1f;

	/// <summary>
	/// Fallback quality: it seeds currentVideo and is stored whenever VideoQuality receives an
	/// unknown name. It must stay declared above currentVideo, because static initializers run in
	/// textual order and currentVideo would otherwise copy null.
	/// </summary>
	protected static string videoSettings = "low";
	
	/// <summary>
	/// The protected default fields are the starting bindings. The public binding fields copy them
	/// when the class loads and again in DefaultControlButtons, and no code here writes to the
	/// defaults afterwards.
	/// </summary>
	protected static KeyCode forwardDefault = KeyCode.W;
	/// <summary>
	/// Backward, StrafeLeft and StrafeRight default to S, A and D, so with Forward the four
	/// movement keys start as the usual WASD cluster.
	/// </summary>
	protected static KeyCode backwardDefault = KeyCode.S;
	protected static KeyCode strafeLeftDefault = KeyCode.A;
	protected static KeyCode strafeRightDefault = KeyCode.D;
	/// <summary>
	/// Mouse0 and Mouse1 are the left and right mouse buttons, so both attacks start on mouse
	/// clicks. Translate ("left mouse", "right mouse") and GetTexturePosition both handle these two
	/// codes, but no higher mouse button.
	/// </summary>
	protected static KeyCode primaryAttackDefault = KeyCode.Mouse0;
	/// <summary>
	/// If this default is changed to a key that GetTexturePosition has no case for, the binding
	/// screen will show the spacebar image for it.
	/// </summary>
	protected static KeyCode secondaryAttackDefault = KeyCode.Mouse1;
	
	/// <summary>
	/// Space is also the fallback result of both Translate and GetTexturePosition, so an unknown
	/// key name and a real Jump binding look the same.
	/// </summary>
	protected static KeyCode jumpDefault = KeyCode.Space;
	
	/// <summary>
	/// Alpha1 to Alpha4 are the number-row digits above the letters, not the numeric keypad, and
	/// each of the four weapon defaults takes one of them in order.
	/// </summary>
	protected static KeyCode boxingStaffDefault = KeyCode.Alpha1;
	protected static KeyCode gakBlasterDefault = KeyCode.Alpha2;
	protected static KeyCode splashGlovesDefault = KeyCode.Alpha3;
	/// <summary>
	/// Translate maps both "4" and "$" to this key code, so a binding saved as either text restores
	/// to the same key.
	/// </summary>
	protected static KeyCode heatrayDefault = KeyCode.Alpha4;
	
	// added for pacing.
	public static bool FreezePlayerInput;
	/// <summary>
	/// This field, the one above it and the ones below are plain flags and counters with no setter
	/// logic: they start at false or zero, are read and written by other scripts, and nothing in
	/// this class resets them. DefaultControlButtons leaves them alone.
	/// </summary>
	public static bool HideHud;
	/// <summary>
	/// A plain field with no clamp, unlike MouseSensitivity, so any value, zero or negative
	/// included, is stored as given. It starts at 3.3. How it is combined with MouseSensitivity is
	/// not done here.
	/// </summary>
	public static float GlobalMouseMultiplyer = 3.3f;
	/// <summary>
	/// Shared between callers with no locking or reset here, so any script that sets it must clear
	/// it again itself.
	/// </summary>
	public static bool CurrentAttackIsSpecial;
	/// <summary>
	/// Counter stored as an int, with no upper bound check in this class.
	/// </summary>
	public static int TotalCrystalsCollected;	
	/// <summary>
	/// Float total with no unit defined here, and no code in this class adds to it.
	/// </summary>
	public static float TotalTimePlayed;
	/// <summary>
	/// Plain bool starting false, with no code here that sets or clears it.
	/// </summary>
	public static bool ShowContinue;
	/// <summary>
	/// Read by other code; setting it has no side effect inside this class.
	/// </summary>
	public static bool PlayerInvincible;
	
	/// <summary>
	/// Accepts a quality name in any letter case and stores one of four lowercase constants, so
	/// "HIGH" becomes "high". Anything else falls back to videoSettings, which is "low": "very
	/// high" with a space, an empty name, or a name with surrounding blanks, since no trimming is
	/// done. A null value throws at the ToLower call.
	/// </summary>
	public static string VideoQuality {
		get{
			// Returns the stored name, which starts as "low" and, after any set through this
			// property, is one of low, medium, high or veryhigh.
			return currentVideo;
		}
		set{
			// The lowered copy is used only for matching; the stored result comes from the
			// literals below, never from the caller's string.
			string sh_in = value.ToLower();
			// Each branch assigns a literal rather than sh_in, so the stored text is exactly one
			// of the four constants, whatever case the caller used.
			if(sh_in == "low"){
				currentVideo = "low";
			}else if(sh_in == "medium"){
				currentVideo = "medium";
			}else if(sh_in == "high"){
				currentVideo = "high";
			}else if(sh_in == "veryhigh"){
				currentVideo = "veryhigh";
			}else{
				// An unrecognised name does not keep the current setting; it resets it. For
				// example, set "medium" and then "ultra", and the getter returns "low".
				currentVideo = videoSettings;	
			}
		}
	}
	
	/// <summary>
	/// Declared after the property that uses it, which is allowed, but initialized in field order,
	/// so it copies videoSettings ("low") only because that field sits higher in the class.
	/// </summary>
	protected static string currentVideo = videoSettings;
	
	/// <summary>
	/// Any value at or below zero mutes and anything above zero unmutes, so 0.3 stores 1 and
	/// unmutes, and -5 stores 0 and mutes. A NaN value fails the test and therefore unmutes.
	/// KZ_AudioManager.MuteAllAudio is called on every set, even when the stored value does not
	/// change.
	/// </summary>
	public static float MuteSounds {
		get{
			// Always 0 or 1 after any set, never the raw value passed in.
			return muteSounds;
		}
		set{
			// The test is less than or equal, so exactly 0 counts as muted, while a tiny positive
			// value such as 0.001 counts as sound on.
			if(value <= 0){
				// The field is written before the audio call, so if that call throws, the getter
				// already reports the new state.
				muteSounds = 0;
				KZ_AudioManager.MuteAllAudio(true);
			}else{
				// Normalised to exactly 1, so callers that compare against 1 or 0 need no
				// tolerance.
				muteSounds = 1;
				// Passing false matches the stored 1, which means sound on.
				KZ_AudioManager.MuteAllAudio(false);
			}
		}
	}
	
	/// <summary>
	/// Clamps to 0 to 1, then forwards the clamped value, not the raw input, to
	/// KZ_AudioManager.SFXVolume. For example, 1.5 stores and forwards 1, -0.2 stores 0, and 0.6
	/// stays 0.6.
	/// </summary>
	public static float SoundFxVolume {
		get{
			return soundfxVolume;
		}
		set{
			// A NaN value fails both comparisons and reaches the last branch, so it is stored and
			// forwarded unchanged.
			if(value > 1f){
				soundfxVolume = 1;
			}else if(value < 0f){
				soundfxVolume = 0;
			}else{
				// Values already within range, including both ends exactly, pass through without
				// change.
				soundfxVolume = value;
			}
			// The forward runs after clamping and on every set, so the audio manager's SFX volume
			// and this getter hold the same number after each assignment.
			KZ_AudioManager.SFXVolume = soundfxVolume;
		}
	}
	
	/// <summary>
	/// Same clamp-then-forward pattern as SoundFxVolume, but for music: 2 becomes 1, -1 becomes 0,
	/// and 0.75 is kept as it is.
	/// </summary>
	public static float MusicVolume {
		get{
			// Reports the clamped value last stored, not anything read back from KZ_AudioManager.
			return musicVolume;
		}
		set{
			if(value > 1f){
				musicVolume = 1;
			}else if(value < 0f){
				musicVolume = 0;
			}else{
				// In range, so the value is used as given; a NaN also ends up here, because both
				// comparisons above are false for it.
				musicVolume = value;
			}
			// Sends the clamped music volume on every set, so this property is the single place
			// that keeps both values in step.
			KZ_AudioManager.MusicVolume = musicVolume;
		}
	}
	
	/// <summary>
	/// Clamps to 0 to 1, logs, then forwards to KZ_AudioManager.MasterVolume. For example, an input
	/// of 3 is stored as 1, and the log shows masterVolume: 1.
	/// </summary>
	public static float MasterVolume{
		get{
			// Returns only this class's stored copy, which can differ from the audio manager's
			// until the first set through this property.
			return masterVolume;
		}
		set{
			if(value > 1f){
				masterVolume = 1;
			}else if(value < 0f){
				masterVolume = 0;
			}else{
				// Values between the limits are stored unchanged.
				masterVolume = value;
			}
			// The log runs before the assignment on the next line, so it prints whatever
			// KZ_AudioManager.MasterVolume reports beforehand next to the new clamped value. This
			// line writes to the Unity console on every master volume change.
			Debug.Log("Setting master volume. KZ_AudioManager.MasterVolume: "+KZ_AudioManager.MasterVolume+"  masterVolume: "+masterVolume);
			// Forwarded last, so the logged audio-manager value above is always the one from
			// before this set.
			KZ_AudioManager.MasterVolume = masterVolume;
		}
	}
		
	/// <summary>
	///  Sets input buttons back to their default values.
	/// </summary>
	public static void DefaultControlButtons(){
		// Copies each of the eleven binding defaults back into its public field, so any rebinding
		// is undone. Mouse, audio and video settings and the flags keep their current values.
		// Nothing here stops two actions from sharing a key, either after this call or after
		// callers assign the fields.
		Forward = forwardDefault;
		Backward = backwardDefault;
		StrafeLeft = strafeLeftDefault;
		StrafeRight = strafeRightDefault;
		// The attack bindings are restored too, so a remap of the mouse buttons is undone along
		// with the movement keys.
		PrimaryAttack = primaryAttackDefault;
		SecondaryAttack = secondaryAttackDefault;
		// Jump returns to Space, which is also the fallback image and the fallback key name, so a
		// reset Jump cannot be told apart from an unknown key on screen.
		Jump = jumpDefault;
		// The weapon bindings go back to the number row last; the order makes no difference,
		// because each line writes a separate field.
		BoxingStaff = boxingStaffDefault;
		GakBlaster = gakBlasterDefault;
		SplashGloves = splashGlovesDefault;
		// After this returns, every binding holds a key that GetTexturePosition has its own image
		// for.
		Heatray = heatrayDefault;
	}
	
	/// <summary>
	/// Clamps to 0 to 1 and stores the result, without passing it to any other system. For example,
	/// 1.2 stores 1, -0.5 stores 0, and the starting value 0.075 is within range.
	/// </summary>
	public static float MouseSensitivity {
		get{
			// Returns the clamped value; any further scaling, such as by GlobalMouseMultiplyer, is
			// left to the caller.
			return mouseSensitivity;
		}
		set{
			// Zero is allowed, so sensitivity can be set to 0. A NaN value fails both tests and is
			// stored as is.
			if(value < 0)
				mouseSensitivity = 0;
			else if(value > 1.0f)
				mouseSensitivity = 1.0f;
			else
				mouseSensitivity = value;
		}
	}
	
	/// <summary>
	/// Stores only the sign: any negative value becomes -1, and zero or positive becomes 1. For
	/// example, -0.3 gives -1, 0 gives 1 and 42 gives 1.
	/// </summary>
	public static float InvertMouse {
		get{
			// Returns 1 or -1 for callers to multiply with mouse movement, unless the field is
			// written directly by a subclass.
			return invertMouse;	
		}
		set{
			// Negative zero is not less than 0f, so -0f maps to 1. A NaN value fails both tests
			// here and leaves the previous value unchanged.
			if(value < 0.0f){
				invertMouse = -1;
			}else if(value >= 0f){
				// Caught by the greater-than-or-equal test, which makes 0 mean not inverted.
				invertMouse = 1;
			}
		}
	}
	
	/// <summary>
	/// Returns the texture map position of any given key
	/// </summary>
	/// <returns>
	/// The texture position.
	/// </returns>
	/// <param name='k'>
	/// KeyCode K.
	/// </param>
	public static Rect GetTexturePosition(KeyCode k){
		// Walks a fixed chain of key checks and returns the first match. Left and right Shift,
		// Control and Alt share one image each. The four arrow keys use literal Rect(x, y, width,
		// height) values instead of MenuAtlasPositions entries: up and down are 7 wide and 9 tall,
		// left and right 9 wide and 7 tall. Any other key, such as keypad or function keys or
		// mouse buttons past Mouse1, returns the spacebar image. Every key Translate can return
		// has its own case here.
		if(k == KeyCode.UpArrow)
			return new Rect(30f,976f,7f,9f);
		else if(k == KeyCode.DownArrow)
			return new Rect(13f,976f,7f,9f);
		else if(k == KeyCode.LeftArrow)
			return new Rect(29f,963f,9f,7f);
		else if(k == KeyCode.RightArrow)
			return new Rect(13f,963f,9f,7f);
		else if(k == KeyCode.Space)
			return MenuAtlasPositions.KeymapSpacebar;
		else if(k == KeyCode.Tab)
			return MenuAtlasPositions.KeymapTab;
		else if((k == KeyCode.RightShift)||(k == KeyCode.LeftShift))
			return MenuAtlasPositions.KeymapShift;
		else if(k == KeyCode.Mouse0)
			return MenuAtlasPositions.KeymapLeftMouse;
		else if(k == KeyCode.Mouse1)
			return MenuAtlasPositions.KeymapRightMouse;
		else if((k == KeyCode.LeftControl)||(k == KeyCode.RightControl))
			return MenuAtlasPositions.KeymapControl;
		else if(k == KeyCode.Minus)
		    return MenuAtlasPositions.KeymapMinus;
		else if(k == KeyCode.Equals)
		    return MenuAtlasPositions.KeymapEquals;
		else if(k == KeyCode.LeftBracket)
		    return MenuAtlasPositions.KeymapLeftBracket;
		else if(k == KeyCode.RightBracket)
		    return MenuAtlasPositions.KeymapRightBracket;
		else if(k == KeyCode.Semicolon)
		    return MenuAtlasPositions.KeymapSemicolon;
		else if(k == KeyCode.Period)
		    return MenuAtlasPositions.KeymapPeriod;
		else if(k == KeyCode.Slash)
		    return MenuAtlasPositions.KeymapSlash;
		else if(k == KeyCode.Quote)
		    return MenuAtlasPositions.KeymapQuote;
		else if(k == KeyCode.Comma)
		    return MenuAtlasPositions.KeymapComma;
		else if(k == KeyCode.Backspace)
		    return MenuAtlasPositions.KeymapBackspace;
		else if((k == KeyCode.LeftAlt)||(k == KeyCode.RightAlt))
		    return MenuAtlasPositions.KeymapAlt;
		else if(k == KeyCode.Alpha0)
		    return MenuAtlasPositions.Keymap0;
		else if(k == KeyCode.Alpha1)
		    return MenuAtlasPositions.Keymap1;
		else if(k == KeyCode.Alpha2)
		    return MenuAtlasPositions.Keymap2;
		else if(k == KeyCode.Alpha3)
		    return MenuAtlasPositions.Keymap3;
		else if(k == KeyCode.Alpha4)
		    return MenuAtlasPositions.Keymap4;
		else if(k == KeyCode.Alpha5)
		    return MenuAtlasPositions.Keymap5;
		else if(k == KeyCode.Alpha6)
		    return MenuAtlasPositions.Keymap6;
		else if(k == KeyCode.Alpha7)
		    return MenuAtlasPositions.Keymap7;
		else if(k == KeyCode.Alpha8)
		    return MenuAtlasPositions.Keymap8;
		else if(k == KeyCode.Alpha9)
		    return MenuAtlasPositions.Keymap9;
		else if(k == KeyCode.A)
		    return MenuAtlasPositions.KeymapA;
		else if(k == KeyCode.B)
		    return MenuAtlasPositions.KeymapB;
		else if(k == KeyCode.C)
		    return MenuAtlasPositions.KeymapC;
		else if(k == KeyCode.D)
		    return MenuAtlasPositions.KeymapD;
		else if(k == KeyCode.E)
		    return MenuAtlasPositions.KeymapE;
		else if(k == KeyCode.F)
		    return MenuAtlasPositions.KeymapF;
		else if(k == KeyCode.G)
		    return MenuAtlasPositions.KeymapG;
		else if(k == KeyCode.H)
		    return MenuAtlasPositions.KeymapH;
		else if(k == KeyCode.I)
		    return MenuAtlasPositions.KeymapI;
		else if(k == KeyCode.J)
		    return MenuAtlasPositions.KeymapJ;
		else if(k == KeyCode.K)
		    return MenuAtlasPositions.KeymapK;
		else if(k == KeyCode.L)
		    return MenuAtlasPositions.KeymapL;
		else if(k == KeyCode.M)
		    return MenuAtlasPositions.KeymapM;
		else if(k == KeyCode.N)
		    return MenuAtlasPositions.KeymapN;
		else if(k == KeyCode.O)
		    return MenuAtlasPositions.KeymapO;
		else if(k == KeyCode.P)
		    return MenuAtlasPositions.KeymapP;
		else if(k == KeyCode.Q)
		    return MenuAtlasPositions.KeymapQ;
		else if(k == KeyCode.R)
		    return MenuAtlasPositions.KeymapR;
		else if(k == KeyCode.S)
		    return MenuAtlasPositions.KeymapS;
		else if(k == KeyCode.T)
		    return MenuAtlasPositions.KeymapT;
		else if(k == KeyCode.U)
		    return MenuAtlasPositions.KeymapU;
		else if(k == KeyCode.V)
		    return MenuAtlasPositions.KeymapV;
		else if(k == KeyCode.W)
		    return MenuAtlasPositions.KeymapW;
		else if(k == KeyCode.X)
		    return MenuAtlasPositions.KeymapX;
		else if(k == KeyCode.Y)
		    return MenuAtlasPositions.KeymapY;
		else if(k == KeyCode.Z)
		    return MenuAtlasPositions.KeymapZ;
		else
			return MenuAtlasPositions.KeymapSpacebar;
	}
	/// <summary>
	/// Translate the specified string into a keycode.
	/// </summary>
	/// <returns>
	/// The translate.
	/// </returns>
	/// <param name='s'>
	/// S.
	/// </param>
	public static KeyCode Translate(string s){
		// Lower-cases first, so "A", "Shift Left" and "SPACE" all match. A null argument throws
		// here. No trimming is done, so " a" matches nothing and returns the Space fallback.
		s = s.ToLower();
		// Shifted symbols map to the key that types them on the layout written here, so "!" gives
		// Alpha1 and "?" gives Slash. Two-word names use a single space: "shift right" gives
		// RightShift, and a bare "shift", "control" or "alt" means the left key. Arrow keys are
		// just "left", "right", "up" and "down". Any unmatched string returns Space, the same
		// fallback GetTexturePosition uses, so an unknown name shows the spacebar image.
		if(s == "space")
			return KeyCode.Space;
		else if(s == "tab")
			return KeyCode.Tab;
		else if(s == "shift" || s == "shift left")
			return KeyCode.LeftShift;
		else if(s == "shift right")
			return KeyCode.RightShift;
		else if(s == "left mouse")
			return KeyCode.Mouse0;
		else if(s == "right mouse")
			return KeyCode.Mouse1;
		else if(s == "control" || s == "control left")
			return KeyCode.LeftControl;
		else if(s == "control right")
			return KeyCode.RightControl;
		else if(s == "-" || s=="_")
		    return KeyCode.Minus;
		else if(s == "=" || s=="+")
		    return KeyCode.Equals;
		else if(s == "]" || s == "}")
		    return KeyCode.RightBracket;
		else if(s == "[" || s == "{")
		    return KeyCode.LeftBracket;
		else if(s == ";" || s == ":")
		    return KeyCode.Semicolon;
		else if(s == "'" || s == "\"")
		    return KeyCode.Quote;
		else if(s == "," || s == "<")
		    return KeyCode.Comma;
		else if(s == "." || s == ">")
		    return KeyCode.Period;
		else if(s == "/" || s == "?")
		    return KeyCode.Slash;
		else if(s == "backspace")
		    return KeyCode.Backspace;
		else if(s == "alt" || s == "alt left")
		    return KeyCode.LeftAlt;
		else if(s == "alt right")
		    return KeyCode.RightAlt;
		else if(s == "1" || s == "!")
		    return KeyCode.Alpha1;
		else if(s == "2" || s == "@")
		    return KeyCode.Alpha2;
		else if(s == "3" || s == "#")
		    return KeyCode.Alpha3;
		else if(s == "4" || s == "$")
		    return KeyCode.Alpha4;
		else if(s == "5" || s == "%")
		    return KeyCode.Alpha5;
		else if(s == "6" || s == "^")
		    return KeyCode.Alpha6;
		else if(s == "7" || s == "&")
		    return KeyCode.Alpha7;
		else if(s == "8" || s == "*")
		    return KeyCode.Alpha8;
		else if(s == "9" || s == "(")
		    return KeyCode.Alpha9;
		else if(s == "0" || s == ")")
		    return KeyCode.Alpha0;
		else if(s == "a")
		    return KeyCode.A;
		else if(s == "b")
		    return KeyCode.B;
		else if(s == "c")
		    return KeyCode.C;
		else if(s == "d")
		    return KeyCode.D;
		else if(s == "e")
		    return KeyCode.E;
		else if(s == "f")
		    return KeyCode.F;
		else if(s == "g")
		    return KeyCode.G;
		else if(s == "h")
		    return KeyCode.H;
		else if(s == "i")
		    return KeyCode.I;
		else if(s == "j")
		    return KeyCode.J;
		else if(s == "k")
		    return KeyCode.K;
		else if(s == "l")
		    return KeyCode.L;
		else if(s == "m")
		    return KeyCode.M;
		else if(s == "n")
		    return KeyCode.N;
		else if(s == "o")
		    return KeyCode.O;
		else if(s == "p")
		    return KeyCode.P;
		else if(s == "q")
		    return KeyCode.Q;
		else if(s == "r")
		    return KeyCode.R;
		else if(s == "s")
		    return KeyCode.S;
		else if(s == "t")
		    return KeyCode.T;
		else if(s == "u")
		    return KeyCode.U;
		else if(s == "v")
		    return KeyCode.V;
		else if(s == "w")
		    return KeyCode.W;
		else if(s == "x")
		    return KeyCode.X;
		else if(s == "y")
		    return KeyCode.Y;
		else if(s == "z")
		    return KeyCode.Z;
		else if(s == "left")
		    return KeyCode.LeftArrow;
		else if(s == "right")
		    return KeyCode.RightArrow;
		else if(s == "up")
		    return KeyCode.UpArrow;
		else if(s == "down")
		    return KeyCode.DownArrow;
		else
			return KeyCode.Space;
	}
	
	/// <summary>
	/// The live bindings that input code reads and a rebinding screen can assign. They are
	/// initialized in textual order after the default fields above, so each starts at its default.
	/// If one were moved above its default, it would copy that field's still-unset value,
	/// KeyCode.None.
	/// </summary>
	public static KeyCode Forward = forwardDefault;
	/// <summary>
	/// Like every binding here, it accepts any KeyCode, including ones GetTexturePosition has no
	/// image for.
	/// </summary>
	public static KeyCode Backward = backwardDefault;
	public static KeyCode StrafeLeft = strafeLeftDefault;
	public static KeyCode StrafeRight = strafeRightDefault;
	/// <summary>
	/// KeyCode covers mouse buttons as well as keys, so either attack can be bound to a click or a
	/// key.
	/// </summary>
	public static KeyCode PrimaryAttack = primaryAttackDefault;
	public static KeyCode SecondaryAttack = secondaryAttackDefault;
	/// <summary>
	/// Starts as Space. If rebound, Space becomes free, but it remains the fallback result of
	/// Translate.
	/// </summary>
	public static KeyCode Jump = jumpDefault;
	/// <summary>
	/// The four weapon fields below start on the number row and are restored there by
	/// DefaultControlButtons.
	/// </summary>
	public static KeyCode BoxingStaff = boxingStaffDefault;
	public static KeyCode GakBlaster = gakBlasterDefault;
	public static KeyCode SplashGloves = splashGlovesDefault;
	/// <summary>
	/// The last binding field, and the last one DefaultControlButtons restores; a new binding needs
	/// its own default field above it and a line in that method so it is reset too.
	/// </summary>
	public static KeyCode Heatray = heatrayDefault;
	
	//bipeds animation states
	public static string BipedShared = "<AnimationStates><state name=\"happy_idle3\" animation=\"happy_idle3\" priority=\"1\" hold=\"0\" blend=\"0.2\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"happy_idle2\" animation=\"happy_idle2\" priority=\"1\" hold=\"0\" blend=\"0.2\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"happy_idle1\" animation=\"happy_idle1\" priority=\"1\" hold=\"0\" blend=\"0.2\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"brainwashed_idle1\" animation=\"brainwashed_idle1\" priority=\"1\" hold=\"0\" blend=\"0.2\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"brainwashed_idle2\" animation=\"brainwashed_idle2\" priority=\"1\" hold=\"0\" blend=\"0.2\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"brainwashed_idle3\" animation=\"brainwashed_idle3\" priority=\"1\" hold=\"0\" blend=\"0.2\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"brainwashed_walk1\" animation=\"brainwashed_walk1\" priority=\"1\" hold=\"0\" blend=\"0.2\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"brainwashed_walk2\" animation=\"brainwashed_walk2\" priority=\"1\" hold=\"0\" blend=\"0.2\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"combat_idle\" animation=\"combat_idle\" priority=\"1\" hold=\"0\" blend=\"0.2\" looping=\"true\" speed=\"1\" />"+
						"  <state name=\"death\" animation=\"death\" priority=\"10\" hold=\"1\" blend=\"0.05\" looping=\"false\" speed=\"1\" />"+ 
						"  <state name=\"hit\" animation=\"hit\" priority=\"2\" hold=\"0.8\" blend=\"0.05\" looping=\"false\" speed=\"1\" />"+
						"  <state name=\"idle\" animation=\"idle\" priority=\"1\" hold=\"0\" blend=\"0.3\" looping=\"true\" speed=\"1\" />"+
						"  <state name=\"jump_flip\" animation=\"jump_flip\" priority=\"3\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"  <state name=\"jump_landing\" animation=\"jump_landing\" priority=\"2\" hold=\"0.4\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"jump_midair\" animation=\"jump_midair\" priority=\"1\" hold=\"0\" blend=\"0.4\" looping=\"true\" speed=\"1\" />"+
						"  <state name=\"jump_takeoff\" animation=\"jump_takeoff\" priority=\"2\" hold=\"0.8\" blend=\"0\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_bs_jump_flip\" animation=\"wep_bs_jump_flip\" priority=\"3\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"  <state name=\"wep_bs_jump_landing\" animation=\"wep_bs_jump_landing\" priority=\"2\" hold=\"0.4\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_bs_jump_landing_smash\" animation=\"wep_bs_jump_landing_smash\" priority=\"4\" hold=\"0.8\" blend=\"0\" looping=\"false\" speed=\"1.8\" />" +
						"  <state name=\"wep_bs_jump_midair\" animation=\"wep_bs_jump_midair\" priority=\"1\" hold=\"0\" blend=\"0.4\" looping=\"true\" speed=\"1\" />"+
						"  <state name=\"wep_bs_jump_midair_smash\" animation=\"wep_bs_jump_midair_smash\" priority=\"4\" hold=\"0\" blend=\"0.2\" looping=\"false\" speed=\"1\" />"+
						"  <state name=\"wep_bs_jump_takeoff\" animation=\"wep_bs_jump_takeoff\" priority=\"2\" hold=\"0.8\" blend=\"0\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_hr_jump_flip\" animation=\"wep_hr_jump_flip\" priority=\"3\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"  <state name=\"wep_hr_jump_landing\" animation=\"wep_hr_jump_landing\" priority=\"2\" hold=\"0.4\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_hr_jump_midair\" animation=\"wep_hr_jump_midair\" priority=\"1\" hold=\"0.4\" blend=\"0.2\" looping=\"true\" speed=\"1\" />"+
						"  <state name=\"wep_hr_jump_takeoff\" animation=\"wep_hr_jump_takeoff\" priority=\"2\" hold=\"0.8\" blend=\"0\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_gb_jump_flip\" animation=\"wep_gb_jump_flip\" priority=\"3\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"  <state name=\"wep_gb_jump_landing\" animation=\"wep_gb_jump_landing\" priority=\"2\" hold=\"0.4\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_gb_jump_midair\" animation=\"wep_gb_jump_midair\" priority=\"1\" hold=\"0.1\" blend=\"0.4\" looping=\"true\" speed=\"1\" />"+
						"  <state name=\"wep_gb_jump_takeoff\" animation=\"wep_gb_jump_takeoff\" priority=\"2\" hold=\"0.8\" blend=\"0\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_sg_jump_landing_smash\" animation=\"wep_sg_jump_landing_smash\" priority=\"4\" hold=\"0.8\" blend=\"0\" looping=\"false\" speed=\"1.2\" />" +
						"  <state name=\"wep_sg_jump_midair_smash\" animation=\"wep_sg_jump_midair_smash\" priority=\"4\" hold=\"0\" blend=\"0.4\" looping=\"false\" speed=\"1\" />"+
						"  <state name=\"knockdown\" animation=\"knockdown\" priority=\"2\" hold=\"0.9\" blend=\"0\" looping=\"false\" speed=\"1.2\" />"+
						"  <state name=\"recovery\" animation=\"recovery\" priority=\"4\" hold=\"0.7\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"run\" animation=\"run\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"strafe_left\" animation=\"strafe_left\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"strafe_right\" animation=\"strafe_right\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"stumble\" animation=\"stumble\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"walk_back\" animation=\"walk_back\" priority=\"1\" hold=\"0\" blend=\"0.2\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"wep_bs_attack1\" animation=\"wep_bs_attack1\" priority=\"2\" hold=\"0.7\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_bs_attack2\" animation=\"wep_bs_attack2\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_bs_attack3\" animation=\"wep_bs_attack3\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_bs_attack4\" animation=\"wep_bs_attack4\" priority=\"2\" hold=\"0.6\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
						"  <state name=\"wep_bs_attack5\" animation=\"wep_bs_attack5\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />"+
						" <state name=\"wep_sg_attack4\" animation=\"wep_sg_attack4\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
						"  <state name=\"wep_sg_attack5\" animation=\"wep_sg_attack5\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +						  
						"   <state name=\"wep_bs_attack1_NPC\" animation=\"wep_bs_attack1_NPC\" priority=\"2\" hold=\"0.7\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_bs_attack2_NPC\" animation=\"wep_bs_attack2_NPC\" priority=\"2\" hold=\"0.7\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_bs_attack3_NPC\" animation=\"wep_bs_attack3_NPC\" priority=\"2\" hold=\"0.7\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_bs_idle\" animation=\"wep_bs_idle\" priority=\"1\" hold=\"0\" blend=\"0.3\" looping=\"true\" speed=\"1\" />"+
						"  <state name=\"wep_bs_run\" animation=\"wep_bs_run\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"wep_bs_strafe_left\" animation=\"wep_bs_strafe_left\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"wep_bs_strafe_right\" animation=\"wep_bs_strafe_right\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"wep_bs_walk_back\" animation=\"wep_bs_walk_back\" priority=\"1\" hold=\"0\" blend=\"0.2\" looping=\"true\" speed=\"1\" />"+						
						" <state name=\"wep_hr_run_attack\" animation=\"wep_hr_run_attack\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						" <state name=\"wep_gb_run_attack\" animation=\"wep_gb_run_attack\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						" <state name=\"wep_gb_attack1\" animation=\"wep_gb_attack1\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_gb_idle\" animation=\"wep_gb_idle\" priority=\"1\" hold=\"0\" blend=\"0.3\" looping=\"true\" speed=\"1\" />"+
						"  <state name=\"wep_gb_run\" animation=\"wep_gb_run\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"wep_gb_strafe_left\" animation=\"wep_gb_strafe_left\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"wep_gb_strafe_right\" animation=\"wep_gb_strafe_right\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"wep_gb_walk_back\" animation=\"wep_gb_walk_back\" priority=\"1\" hold=\"0\" blend=\"0.2\" looping=\"true\" speed=\"1\" />"+
						"  <state name=\"wep_hr_attack1\" animation=\"wep_hr_attack1\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_hr_idle\" animation=\"wep_hr_idle\" priority=\"1\" hold=\"0\" blend=\"0.3\" looping=\"true\" speed=\"1\" />"+
						"  <state name=\"wep_hr_run\" animation=\"wep_hr_run\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"wep_hr_strafe_left\" animation=\"wep_hr_strafe_left\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"wep_hr_strafe_right\" animation=\"wep_hr_strafe_right\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"wep_hr_walk_back\" animation=\"wep_hr_walk_back\" priority=\"1\" hold=\"0\" blend=\"0.2\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"wep_sg_attack1\" animation=\"wep_sg_attack1\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_sg_attack2\" animation=\"wep_sg_attack2\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_sg_attack3\" animation=\"wep_sg_attack3\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_sg_idle\" animation=\"wep_sg_idle\" priority=\"1\" hold=\"0\" blend=\"0.3\" looping=\"true\" speed=\"1\" />"+
						"  <state name=\"wep_sg_run\" animation=\"wep_sg_run\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"wep_sg_hurricane_start\" animation=\"wep_sg_hurricane_start\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_sg_hurricane_end\" animation=\"wep_sg_hurricane_end\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_sg_hurricane_spin\" animation=\"wep_sg_hurricane_spin\" priority=\"3\" hold=\"0\" blend=\"0.3\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"wep_hr_firebeam_start\" animation=\"wep_hr_firebeam_start\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_hr_firebeam_end\" animation=\"wep_hr_firebeam_end\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_hr_firebeam_shoot\" animation=\"wep_hr_firebeam_shoot\" priority=\"3\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"wep_bs_brainbash\" animation=\"wep_bs_brainbash\" priority=\"5\" hold=\"0.6\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
						"  <state name=\"wep_bs_dash_fwd\" animation=\"wep_bs_dash_fwd\" priority=\"4\" hold=\"0.5\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
						"  <state name=\"wep_bs_dash_left\" animation=\"wep_bs_dash_fwd\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
					    "  <state name=\"wep_bs_dash_right\" animation=\"wep_bs_dash_fwd\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
						"  <state name=\"wep_bs_dash_back\" animation=\"wep_bs_dash_back\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
						
						"  <state name=\"wep_gb_dash_fwd\" animation=\"wep_gb_dash_fwd\" priority=\"4\" hold=\"0.5\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
						"  <state name=\"wep_gb_dash_left\" animation=\"wep_gb_dash_fwd\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
					    "  <state name=\"wep_gb_dash_right\" animation=\"wep_gb_dash_fwd\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
						"  <state name=\"wep_gb_dash_back\" animation=\"wep_gb_dash_back\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
						
						"  <state name=\"wep_hr_dash_fwd\" animation=\"wep_hr_dash_fwd\" priority=\"4\" hold=\"0.5\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
						"  <state name=\"wep_hr_dash_left\" animation=\"wep_hr_dash_fwd\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
					    "  <state name=\"wep_hr_dash_right\" animation=\"wep_hr_dash_fwd\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
						"  <state name=\"wep_hr_dash_back\" animation=\"wep_hr_dash_back\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						
						"  <state name=\"wep_sg_dash_fwd\" animation=\"wep_sg_dash_fwd\" priority=\"4\" hold=\"0.5\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
						"  <state name=\"wep_sg_dash_left\" animation=\"wep_sg_dash_fwd\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
					    "  <state name=\"wep_sg_dash_right\" animation=\"wep_sg_dash_fwd\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
						"  <state name=\"wep_sg_dash_back\" animation=\"wep_sg_dash_back\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						//Strafe-jumping animations begin here;
						//GAK BLASTER
						"        <state name=\"wep_gb_strafe_left_jump_takeoff\" animation=\"wep_gb_strafe_left_jump_takeoff\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"    <state name=\"wep_gb_strafe_left_jump_midair\" animation=\"wep_gb_strafe_left_jump_midair\" priority=\"1\" hold=\"0\" blend=\"0.4\" looping=\"true\" speed=\"1\" />"+
						"    <state name=\"wep_gb_strafe_left_jump_landing\" animation=\"wep_gb_strafe_left_jump_landing\" priority=\"2\" hold=\"0.6\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_gb_strafe_left_jump_flip\" animation=\"wep_gb_strafe_left_jump_flip\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"  <state name=\"wep_gb_strafe_right_jump_takeoff\" animation=\"wep_gb_strafe_right_jump_takeoff\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"  <state name=\"wep_gb_strafe_right_jump_midair\" animation=\"wep_gb_strafe_right_jump_midair\" priority=\"1\" hold=\"0\" blend=\"0.4\" looping=\"true\" speed=\"1\" />"+
						"  <state name=\"wep_gb_strafe_right_jump_landing\" animation=\"wep_gb_strafe_right_jump_landing\" priority=\"2\" hold=\"0.6\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_gb_strafe_right_jump_flip\" animation=\"wep_gb_strafe_right_jump_flip\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						
						//HEATRAY
						"        <state name=\"wep_hr_strafe_left_jump_takeoff\" animation=\"wep_hr_strafe_left_jump_takeoff\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"  <state name=\"wep_hr_strafe_left_jump_midair\" animation=\"wep_hr_strafe_left_jump_midair\" priority=\"1\" hold=\"0\" blend=\"0.4\" looping=\"true\" speed=\"1\" />"+
						"  <state name=\"wep_hr_strafe_left_jump_landing\" animation=\"wep_hr_strafe_left_jump_landing\" priority=\"2\" hold=\"0.6\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_hr_strafe_left_jump_flip\" animation=\"wep_hr_strafe_left_jump_flip\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"  <state name=\"wep_hr_strafe_right_jump_takeoff\" animation=\"wep_hr_strafe_right_jump_takeoff\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"  <state name=\"wep_hr_strafe_right_jump_midair\" animation=\"wep_hr_strafe_right_jump_midair\" priority=\"1\" hold=\"0\" blend=\"0.4\" looping=\"true\" speed=\"1\" />"+
						"  <state name=\"wep_hr_strafe_right_jump_landing\" animation=\"wep_hr_strafe_right_jump_landing\" priority=\"2\" hold=\"0.6\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"wep_hr_strafe_right_jump_flip\" animation=\"wep_hr_strafe_right_jump_flip\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"wep_bs_death\" animation=\"wep_bs_death\" priority=\"10\" hold=\"1\" blend=\"0.05\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"wep_hr_death\" animation=\"wep_hr_death\" priority=\"10\" hold=\"1\" blend=\"0.05\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"wep_sg_death\" animation=\"wep_sg_death\" priority=\"10\" hold=\"1\" blend=\"0.05\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"wep_gb_death\" animation=\"wep_gb_death\" priority=\"10\" hold=\"1\" blend=\"0.05\" looping=\"false\" speed=\"1\" />" +
					    "<state name=\"wep_sg_dash_left\" animation=\"wep_sg_dash_fwd\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
					    "  <state name=\"wep_sg_dash_right\" animation=\"wep_sg_dash_fwd\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1.5\" />" +
						
						" <state name=\"wep_bs_doublejump_back\" animation=\"wep_bs_doublejump_back\" priority=\"3\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"wep_sg_doublejump_back\" animation=\"wep_sg_doublejump_back\" priority=\"3\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"wep_hr_doublejump_back\" animation=\"wep_hr_doublejump_back\" priority=\"3\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"wep_gb_doublejump_back\" animation=\"wep_gb_doublejump_back\" priority=\"3\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						
						"<state name=\"wep_hr_strafe_left_attack\" animation=\"wep_hr_strafe_left_attack\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"wep_hr_strafe_right_attack\" animation=\"wep_hr_strafe_right_attack\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"wep_gb_strafe_left_attack\" animation=\"wep_gb_strafe_left_attack\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"wep_gb_strafe_right_attack\" animation=\"wep_gb_strafe_right_attack\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"wep_bs_run_land\" animation=\"wep_bs_run_land\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"wep_hr_run_land\" animation=\"wep_hr_run_land\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"wep_gb_run_land\" animation=\"wep_gb_run_land\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"wep_sg_run_land\" animation=\"wep_sg_run_land\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						
						"</AnimationStates>";
	
	//muckington
	public static string GeneralMuckington = "<AnimationStates>"+
						"<state name=\"ability01\" animation=\"pimpslap\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+ 
						"<state name=\"ability02\" animation=\"critterbomb\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"ability03\" animation=\"aoe_triplepound\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"ability04\" animation=\"aoe_bifurious\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"dazed\" animation=\"dazed\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />"+
						"<state name=\"death\" animation=\"death\" priority=\"5\" hold=\"1\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"defeated_breathing\" animation=\"defeated_breathing\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />"+
						"<state name=\"defeated_down\" animation=\"defeated_down\" priority=\"1\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"defeated_up\" animation=\"defeated_up\" priority=\"1\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"hit\" animation=\"hit\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"idle\" animation=\"idle\" priority=\"1\" hold=\"0\" blend=\"0.2\" looping=\"true\" speed=\"1\" />"+
						"<state name=\"knockdown\" animation=\"knockdown\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"melee_attack1\" animation=\"melee_attack1\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"chargeend\" animation=\"melee_chargeend\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"chargeloop\" animation=\"melee_chargeloop\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1.5\" />"+
						"<state name=\"chargestart\" animation=\"melee_chargestart\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"recovery\" animation=\"recovery\" priority=\"5\" hold=\"0.95\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"run\" animation=\"run\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" runSpeed=\"6\"/>" +
						"<state name=\"victory\" animation=\"victory\" priority=\"1\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"walk\" animation=\"walk\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\"  walkSpeed=\"1.7\" />" +
						"<state name=\"stumble\" animation=\"stumble\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"</AnimationStates>";
	
	
	
	//muckcritter
	public static string MuckCritter = "<AnimationStates><state name=\"idle\" animation=\"combat_idle\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"<state name=\"dazed\" animation=\"dazed\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"<state name=\"death\" animation=\"death\" priority=\"5\" hold=\"0\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"hit\" animation=\"hit\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"melee_attack1\" animation=\"melee_attack1\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"range_attack1\" animation=\"range_attack1\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"run\" animation=\"run\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1.5\" runSpeed=\"7\" />" +
						 "<state name=\"walk\" animation=\"walk\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" walkSpeed=\"1.5\"/>" +
						"<state name=\"stumble\" animation=\"stumble\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"knockdown\" animation=\"knockdown\" priority=\"3\" hold=\"1\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"recovery\" animation=\"recovery\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"</AnimationStates>";
	//spasticcritter
	public static string SpasticCritter = "<AnimationStates><state name=\"idle\" animation=\"combat_idle\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"<state name=\"dazed\" animation=\"dazed\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"<state name=\"death\" animation=\"death\" priority=\"5\" hold=\"0\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"hit\" animation=\"hit\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"melee_attack1\" animation=\"melee_attack1\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"range_attack1\" animation=\"range_attack1\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"run\" animation=\"run\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" runSpeed=\"7\" />" +
						"<state name=\"walk\" animation=\"walk\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" walkSpeed=\"1.5\" />" +
						"<state name=\"knockdown\" animation=\"knockdown\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"recovery\" animation=\"recovery\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"stumble\" animation=\"stumble\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"</AnimationStates>";
	//muckman
	public static string MuckMan = "<AnimationStates>" +
						"<state name=\"dazed\" animation=\"dazed\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"<state name=\"hit\" animation=\"action_interrupt\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"melee_kick\" animation=\"action_muckkick\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"melee_attack1\" animation=\"action_onehandslam\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"melee_attack2\" animation=\"action_punch\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"melee_attack3\" animation=\"action_twohandsmash\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"range_attack1\" animation=\"action_throwleft\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"range_attack2\" animation=\"action_throwright\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"chase\" animation=\"chase\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"<state name=\"spawn\" animation=\"ground_emerge\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"idle\" animation=\"idle\" priority=\"1\" hold=\"0\" blend=\"0.3\" looping=\"true\" speed=\"1\" />"+
						"<state name=\"knockdown\" animation=\"knockdown\" priority=\"3\" hold=\"0.9\" blend=\"0\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"recovery\" animation=\"recovery\" priority=\"4\" hold=\"0.9\" blend=\"0\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"death\" animation=\"death\" priority=\"5\" hold=\"1\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"run\" animation=\"chase\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" runSpeed=\"7\" />" +
						"<state name=\"stumble\" animation=\"stumbleback\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"walk\" animation=\"walk\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" walkSpeed=\"0.5\" />" +
						"</AnimationStates>";
	//sludge slinger
	public static string SludgeSlinger = "<AnimationStates>" +
						"<state name=\"dazed\" animation=\"dazed\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"<state name=\"idle\" animation=\"combat_idle\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"<state name=\"death\" animation=\"death\" priority=\"5\" hold=\"0\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"hit\" animation=\"hit\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"melee_attack1\" animation=\"melee_attack1\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"range_attack1\" animation=\"range_attack1\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"run\" animation=\"run\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" runSpeed=\"7\"/>" +
						"<state name=\"walk\" animation=\"walk\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" walkSpeed=\"1\" />" +
						"<state name=\"knockdown\" animation=\"knockdown\" priority=\"4\" hold=\"1\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"recovery\" animation=\"recovery\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"spawn\" animation=\"spawn\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"</AnimationStates>";
	//welk commander
	public static string WelkCommander = "<AnimationStates>"+
						"  <state name=\"idle\" animation=\"combat_idle\" priority=\"1\" hold=\"0\" blend=\"0.2\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"dazed\" animation=\"dazed\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"death\" animation=\"death\" priority=\"5\" hold=\"1\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"hit\" animation=\"hit\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"  <state name=\"ability01\" animation=\"melee_bellybounce\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"ability02\" animation=\"range_donuttoss\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"ability03\" animation=\"melee_groundsmash\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						" <state name=\"ability04\" animation=\"help\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						" <state name=\"run\" animation=\"run\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" runSpeed=\"7\"/>" +
						"  <state name=\"walk\" animation=\"walk\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" walkSpeed=\"1.5\"/>" +
						"  <state name=\"knockdown\" animation=\"knockdown\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"recovery\" animation=\"recovery\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"</AnimationStates>";
	//welk elite
	public static string WelkElite = "<AnimationStates><state name=\"ability01\" animation=\"action_batonerang\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"idle\" animation=\"combat_idle\" priority=\"1\" hold=\"0\" blend=\"0.5\" looping=\"true\" speed=\"1\" />"+
						"<state name=\"dazed\" animation=\"dazed\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"<state name=\"death\" animation=\"death\" priority=\"5\" hold=\"1\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"hit\" animation=\"hit\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"knockdown\" animation=\"knockdown\" priority=\"3\" hold=\"1\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"melee_attack1\" animation=\"melee_attack1\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"recovery\" animation=\"recovery\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"run\" animation=\"run\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" runSpeed=\"7\"/>" +
						"<state name=\"strafe_left\" animation=\"strafe_left\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"<state name=\"strafe_right\" animation=\"strafe_right\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"<state name=\"stumble\" animation=\"stumble\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"  <state name=\"walk\" animation=\"walk\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" walkSpeed=\"1.5\"/>"+
						"<state name=\"chargeend\" animation=\"baton_charge_end\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"chargeloop\" animation=\"baton_charge_run\" priority=\"2\" hold=\"0\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"chargestart\" animation=\"baton_charge_start\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"<state name=\"spawn\" animation=\"spawn\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"</AnimationStates>";
	//welk guard
	public static string WelkGuard = "<AnimationStates>"+
						"  <state name=\"chargeend\" animation=\"baton_charge_end\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"  <state name=\"chargeloop\" animation=\"baton_charge_run\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />"+
						"  <state name=\"chargestart\" animation=\"baton_charge_start\" priority=\"2\" hold=\"0.8\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"idle\" animation=\"combat_idle\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"dazed\" animation=\"dazed\" priority=\"2\" hold=\"0\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"death\" animation=\"death\" priority=\"5\" hold=\"1\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"hit\" animation=\"hit\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"melee_attack1\" animation=\"melee_attack1\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"melee_attack2\" animation=\"melee_attack2\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"run\" animation=\"run\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" runSpeed=\"7\"/>" +
						"  <state name=\"walk\" animation=\"walk\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" walkSpeed=\"1.5\"/>" +
						"  <state name=\"strafe_left\" animation=\"strafe_left\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" walkSpeed=\"1.5\"/>" +
						"  <state name=\"strafe_right\" animation=\"strafe_right\" priority=\"1\" hold=\"0\" blend=\"0.1\" looping=\"true\" speed=\"1\" />" +
						"  <state name=\"stumble\" animation=\"stumble\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"knockdown\" animation=\"knockdown\" priority=\"3\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"  <state name=\"spawn\" animation=\"spawn\" priority=\"2\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />"+
						"<state name=\"recovery\" animation=\"recovery\" priority=\"4\" hold=\"0.9\" blend=\"0.1\" looping=\"false\" speed=\"1\" />" +
						"</AnimationStates>";
}
