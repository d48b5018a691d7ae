/*
 * Loads a list of asset bundles one at a time from the AssetBundles folder beside the project's
 * Assets folder, and places each bundle's main asset at the origin as it arrives. Start begins the
 * first request, Update polls it and starts the next, and after the last one it clears the loading
 * screen and destroys itself.
 */
using UnityEngine;

//This file manages the loading of asset bundles in the unity editor.

public class AssetBundleLoader : MonoBehaviour {
	public string[] bundlesUrls;
	public bool loadOnComplete = true;
	public int requiredIndex = 10;
	
	[HideInInspector]
	public WWW[] bundlesWWW;
	int loadingIndex;
	WWW currentLoading;
	AssetBundle bundle;
	bool currentSpawned;
	
	LoadingScreen loadingScreen;
	
	bool debug = true;
	
	void Start() {
		
		DontDestroyOnLoad(gameObject);
		
		bundlesWWW = new WWW[bundlesUrls.Length];
		StartLoadingNext();
	}
	
	void Update() {
		
		if (currentLoading != null && currentLoading.isDone) {
			
			if (loadOnComplete && !currentSpawned) {
				
				currentSpawned = true;
				bundle = currentLoading.assetBundle;
				
				if (bundle != null) {
					//Spawn a diddle
					UnityEngine.Object asset = bundle.mainAsset;
				
					if (asset != null) {
						if (debug) {
							// StartLoadingNext has already advanced loadingIndex, so
							// loadingIndex-1 names the bundle that just finished.
							Debug.Log ("Spawning main asset: " + bundlesUrls[loadingIndex-1]);
						}
						
						GameObject lvl = (GameObject)Instantiate(asset);
						lvl.transform.position = Vector3.zero;
					
					}
					else {
						if (debug)
							Debug.Log("Asset bundle: " + bundlesUrls[loadingIndex-1] + ".unity3d mainAsset could not be loaded! It may not have one.");
					}
					
				}
				else {
					Debug.LogError("Asset bundle: " + bundlesUrls[loadingIndex-1] + ".unity3d could not be loaded! The path appears to be wrong.");
				}
				
			}
			
			if (loadingIndex >= bundlesUrls.Length) {
				if (loadingScreen != null)
					loadingScreen.isLoading = false;
				Destroy(gameObject);
			}
			else {
				if (debug) {
					Debug.Log (bundlesUrls[loadingIndex-1] + " Loaded");
				}
				StartLoadingNext();
			}
		}
	}
	
	void StartLoadingNext() {
		
		// Only one loading screen is made: loadingIndex starts at 0 and requiredIndex defaults to
		// 10, so the first call adds it.
		if (loadingIndex < requiredIndex && loadingScreen == null) {
			//Create a series of loading screens until we get over our level stream threshold.
			loadingScreen = Camera.mainCamera.gameObject.AddComponent<LoadingScreen>();
			loadingScreen.isLoading = true;
			loadingScreen.postLoadWait = 5;
			loadingScreen.Init();
		}

		// The test is strictly greater, so with requiredIndex 10 the screen is cleared on the call
		// made after the eleventh bundle finishes.
		if (loadingIndex > requiredIndex) {
			//We have loaded all the levels requirements, so we can end the loading screen.
			loadingScreen.isLoading = false;
		}
		
		if (loadingIndex >= bundlesUrls.Length)
			return;
		
		// dataPath ends in Assets, so dropping its last six characters leaves the project folder
		// with its trailing slash.
		string assetDataPath = Application.dataPath;
		
		//Cut the 'Assets' section off.
		assetDataPath = assetDataPath.Substring(0, assetDataPath.Length - 6);
		
		string path = assetDataPath + "AssetBundles/" + bundlesUrls[loadingIndex] + ".unity3d";
		
		if (debug) {
			Debug.Log ("Loading " + "file://" + path);
		}
		
		currentLoading = new WWW("file://" + path);
		currentSpawned = false;
		
		bundlesWWW[loadingIndex] = currentLoading; 
		
		loadingIndex++;
	}
}
