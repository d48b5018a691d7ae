using UnityEngine;

//This file handles the loading of cutscenes as asset bundles, one after another.

public class CutsceneManager : ExtendedBehaviour {

	public string[] cinematicsUrls;
	
	[HideInInspector]
	public WWW[] cinematicsWWW;
	public int loadingIndex;
	WWW currentLoading;
	
	public static CutsceneManager manager;
	bool debug;
	
	void OnLevelWasLoaded() {
	}
	
	void Awake() {
		DontDestroyOnLoad(gameObject);

		// Only the first loader survives scene loads. The copy's Destroy takes effect after this
		// frame, so it still renames itself and starts a download.
		if (GameObject.Find("CutsceneLoader")!=null) {
			Destroy(gameObject);
		}

		gameObject.name = "CutsceneLoader";
		cinematicsWWW = new WWW[cinematicsUrls.Length];
		StartLoadingNext();
	}

	void Update() {
		if (currentLoading != null && currentLoading.isDone) {
			
			// The last download is never logged, because the index has already passed the end.
			if (loadingIndex >= cinematicsUrls.Length)
				return;

			if (debug) {
				Debug.Log (cinematicsUrls[loadingIndex-1] + " Loaded");
			}

			// Waits until the level is nearly loaded before fetching the next cutscene, so the
			// level's own cutscene comes first.
			if (LoadLevelInBackground.loadedProgress >= 0.95f) {
				//have to hard limit this so that the level cutscene is the first thing loaded.
				StartLoadingNext();
			}
		}
	}
	
	void StartLoadingNext() {
		if (loadingIndex >= cinematicsUrls.Length)
			return;

		if (debug) {
			Debug.Log ("Loading" + cinematicsUrls[loadingIndex]);
		}
		
		// URLs are used as given, unlike AssetBundleLoader, which builds local file paths.
		currentLoading = new WWW(cinematicsUrls[loadingIndex]);
		
		cinematicsWWW[loadingIndex] = currentLoading; 
		loadingIndex++;
	}
}
