using UnityEngine;
/// <summary>
/// Toggles the bloom, vignetting and colour-correction effects whenever the quality level changes.
/// </summary>
public class SetupPostEffects : MonoBehaviour
{
    QualityLevel level;

	void Start () 
	{
        // Starts from no level at all, so the first Update sets the effects whatever the level.
        level = (QualityLevel)(-1);
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (level != QualitySettings.currentLevel)
        {
            // The effects are enabled only for the "veryhigh" setting. All three components must
            // be on this object.
            if (GlobalRegistry.VideoQuality != "veryhigh")
            {
                gameObject.GetComponent<BloomAndFlares>().enabled = false;
                gameObject.GetComponent<Vignetting>().enabled = false;
                gameObject.GetComponent<ColorCorrectionCurves>().enabled = false;
                level = QualitySettings.currentLevel;
            }
            else
            {
                gameObject.GetComponent<BloomAndFlares>().enabled = true;
                gameObject.GetComponent<Vignetting>().enabled = true;
                gameObject.GetComponent<ColorCorrectionCurves>().enabled = true;
                level = QualitySettings.currentLevel;
            }
        }
	}
}
