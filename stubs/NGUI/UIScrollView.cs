// Stand-in for NGUI's UIScrollView: nothing scrolls it here, so it is always at its start.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() {}
}
