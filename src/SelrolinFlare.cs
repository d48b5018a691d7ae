/*
 * Drives a LensFlare's brightness every frame by combining an optional back-and-forth fade, a
 * random flicker and a camera-distance falloff. Percent settings are divided by 100 to match
 * brightness.
 */
using UnityEngine;
using System;

public class SelrolinFlare : MonoBehaviour {

	public float	FlickerAmount = 0;
	public float	FadeSpeed	= 0;
	public float	FadeAlphaMax	= 100;
	public float	FadeAlphaMin	= 0;
	public float	CameraDistanceMin	= 0;
	public float	CameraDistanceMinFallOff	= 0;
	public float	CameraDistanceMax	= 1000;
	public float	CameraDistanceMaxFallOff	= 0;
	
	private float 	FadeTimer;
	private bool 	Fading;
	
	public bool	FlickerActive = false;
	public bool	FadeActive = false;
	public bool	FalloffActive = false;
	
	private	float	LastFlicker;
	private	float	LastFalloff;
	
	private	System.Random rand = new System.Random();
	
	private LensFlare lf;
	
	void Start () {
		lf = gameObject.GetComponent(typeof(LensFlare)) as LensFlare;
	}
	
	void Awake(){
		FadeTimer = Time.time;
		LastFlicker = 0;
		LastFalloff = 0;
		Fading = true;
	}
	
	
	void Update () {
	
		if(lf){
			float lensBrightness = lf.brightness;
			
			if (FadeActive && FadeSpeed != 0){
				if (Fading) {
					// SmoothStep clamps its progress, so after FadeSpeed seconds the brightness
					// lands exactly on the target. That reverses the direction and restarts the
					// timer.
					lensBrightness = Mathf.SmoothStep((FadeAlphaMax / 100), (FadeAlphaMin / 100), (Time.time - FadeTimer) * (1 / FadeSpeed));
					if (lensBrightness == (FadeAlphaMin / 100)){
						Fading = false;
						FadeTimer = Time.time;
					}
				} else {
					lensBrightness = Mathf.SmoothStep((FadeAlphaMin / 100), (FadeAlphaMax / 100), (Time.time - FadeTimer) * (1 / FadeSpeed));
					if (lensBrightness == (FadeAlphaMax / 100)){
						Fading = true;
						FadeTimer = Time.time;
					}
				}
				// The fade writes an absolute brightness, so no earlier flicker or falloff is left
				// to undo.
				LastFlicker = 0;
				LastFalloff = 0;
			}
			if (FlickerActive) {
				// The previous offset is removed before a new one is added, so offsets do not pile
				// up. Next excludes its upper bound, so an amount of 20 gives -0.10 to 0.09.
				lensBrightness -= LastFlicker;
				int flicker =  rand.Next((int)(-FlickerAmount / 2), (int)(FlickerAmount / 2));
				float flickValue = flicker / 100f;
				lensBrightness += flickValue;
				LastFlicker = flickValue;
			}
			if (FalloffActive) {
				// The previous falloff is undone first. Past CameraDistanceMax, brightness drops
				// by 1 per CameraDistanceMaxFallOff units: max 1000, falloff 500 and distance 1250
				// give 0.5. The near check runs second and wins.
				lensBrightness += LastFalloff;
				float Falloff = 0;
				float dist = Vector3.Distance(transform.position, Camera.mainCamera.transform.position);
				if (dist > CameraDistanceMax && CameraDistanceMaxFallOff != 0) {
					Falloff = (dist - CameraDistanceMax) * (1 / CameraDistanceMaxFallOff);
				}
				if (dist < CameraDistanceMin && CameraDistanceMinFallOff != 0) {
					Falloff = Mathf.Abs(dist - CameraDistanceMin) * (1 / CameraDistanceMinFallOff);
				}
				lensBrightness -= Falloff;
				LastFalloff = Falloff;
			}
			
			lf.brightness = lensBrightness;
		}
	}
}
