// Stand-in for the Cardboard SDK's GazeInputModule: the gaze input device is not rebuilt (the host does the gaze).
using UnityEngine;

/// <summary>
/// Marks an EventSystem as driven by the head's gaze; it does nothing itself.
/// </summary>
public class GazeInputModule : MonoBehaviour
{
}
