// Stand-in for Camera Filter Pack's fish-eye filter: keeps its distortion; nothing is drawn.
using UnityEngine;

public class CameraFilterPack_Distortion_FishEye : MonoBehaviour
{
	public float Distortion = 0.5f;
}
