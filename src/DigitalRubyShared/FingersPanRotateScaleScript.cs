using UnityEngine;

namespace DigitalRubyShared
{
	/// <summary>
	/// Sits on a model or prop. In model-move mode a two-finger drag moves the object in the
	/// camera plane, following the fingers, unless isLockMover (only the selected object is
	/// unlocked). poserMainManager.startMoveModel and endMoveModel wrap each drag, so that it
	/// becomes one history step.
	/// </summary>
	public class FingersPanRotateScaleScript : MonoBehaviour
	{
		public bool isLockMover = true;

		private bool isMoving;
		private bool isTouchOnUI;
		private Vector3 lastTouchPos;

		private void Update()
		{
			poserMainManager manager = poserMainManager.instance;
			int count = Input.touchCount;
			if (count == 0)
			{
				EndMove();
				return;
			}
			Touch[] touches = Input.touches;
			if (touches[0].phase == TouchPhase.Began)
			{
				isTouchOnUI = UICamera.Raycast(touches[0].position);
			}
			if (count < 2 || isLockMover || isTouchOnUI || manager == null || !manager.isModelMoveMode())
			{
				EndMove();
				return;
			}

			Vector3 first = touches[0].position;
			Vector3 second = touches[1].position;
			Vector3 pos = (first + second) * 0.5f;
			bool isEnded = touches[0].phase == TouchPhase.Ended || touches[1].phase == TouchPhase.Ended;
			if (!isMoving)
			{
				if (!isEnded)
				{
					isMoving = true;
					lastTouchPos = pos;
					manager.startMoveModel();
				}
				return;
			}
			Vector3 delta = pos - lastTouchPos;
			lastTouchPos = pos;
			Transform cam = Camera.main.transform;
			Vector3 toObject = transform.position - cam.position;
			float depth = Vector3.Dot(toObject, cam.forward);
			transform.position += (cam.right * delta.x + cam.up * delta.y) * FingersOrbitScript.WorldPerPixel(depth);
			if (isEnded)
			{
				EndMove();
			}
		}

		private void EndMove()
		{
			if (isMoving)
			{
				isMoving = false;
				poserMainManager.instance.endMoveModel();
			}
		}

		public void DestroyThis()
		{
			isMoving = false;
			Destroy(this);
		}
	}
}
