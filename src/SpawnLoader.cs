/*
 * At the end of the first frame, adds a loading screen with controls to the main camera and marks
 * it finished at once, so it closes ten seconds later. It then removes its own object.
 */
using UnityEngine;
using System.Collections;

public class SpawnLoader : MonoBehaviour
{
    void Awake()
    {
        StartCoroutine("Spawn");
    }

    IEnumerator Spawn()
    {
        yield return new WaitForEndOfFrame();

        LoadingScreen scene = Camera.mainCamera.gameObject.AddComponent<LoadingScreen>();
        scene.postLoadWait = 10;
        scene.fromCutscene = false;
        scene.showControls = true;
        scene.Init();
        scene.isLoading = false;

        Destroy(gameObject);
    }
}
