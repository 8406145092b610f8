using UnityEngine;

/// <summary>
/// The selection cursor. It stands at the position of the selected model or prop and follows it;
/// with no target (or once the target is destroyed) the cursor object is hidden.
/// </summary>
public class PoserCursorController : MonoBehaviour {
	private GameObject target;

	public void SetCursor(GameObject _target)
	{
		target = _target;
		gameObject.SetActive(_target != null);
		LateUpdate();
	}

	// LateUpdate, so that the cursor sees where the target was moved to this frame.
	void LateUpdate()
	{
		if (target == null)
		{
			gameObject.SetActive(false);
			return;
		}
		transform.position = target.transform.position;
	}
}
