// Stand-in for NGUI's UIRoot: keeps the fit settings; it does not scale the UI.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public bool fitWidth = false;
	public bool fitHeight = true;
	public int manualWidth = 1280;
	public int manualHeight = 720;
}
