// Stand-in for NGUI's UICamera: finds the UI camera and hit-tests widgets that have colliders.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// The Camera on the object of the first active UICamera.
	public static Camera mainCamera
	{
		get
		{
			foreach (GameObject go in EngineHost.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				UICamera c = go.GetComponent<UICamera>();
				if (c != null && c.enabled) return go.GetComponent<Camera>();
			}
			return null;
		}
	}

	// True when the screen point lies in an active, enabled widget whose object also has an enabled collider.
	public static bool Raycast(Vector3 inPos)
	{
		foreach (GameObject go in EngineHost.AllObjects())
		{
			if (!go.activeInHierarchy) continue;
			Collider col = go.GetComponent<Collider>();
			if (col == null || !col.enabled) continue;
			foreach (UIWidget w in go.GetComponents<UIWidget>())
				if (w.enabled && w.Contains(inPos)) return true;
		}
		return false;
	}
}
