// Stand-in for the camera image effect Vignetting: it can be enabled and disabled and draws nothing.
using UnityEngine;

public class Vignetting : MonoBehaviour
{
}
