// Stand-in for the camera image effect ColorCorrectionCurves: it can be enabled and disabled and draws nothing.
using UnityEngine;

public class ColorCorrectionCurves : MonoBehaviour
{
}
