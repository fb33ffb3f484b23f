/*
 * Selects how large the camera capture is: a small thumbnail (0) or the full-size photo (1).
 */
using UnityEngine;

public enum AN_CameraCaptureType : int {
	Thumbnail = 0,
	FullSizePhoto = 1
}
