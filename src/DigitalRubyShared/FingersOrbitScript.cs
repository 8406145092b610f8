using UnityEngine;

namespace DigitalRubyShared
{
	/// <summary>
	/// Orbits the main camera around OrbitTarget, keeping its distance. A one-finger drag orbits
	/// (reversed by the reverse-drag option), a two-finger drag pans camera and target together
	/// (not in model-move mode, where FingersPanRotateScaleScript moves the selected object).
	/// Touches that start on the UI are ignored. The camera slider panel drives it through
	/// SetMenualPanVelocity and CameraMoveManual.
	/// </summary>
	public class FingersOrbitScript : MonoBehaviour
	{
		public Transform OrbitTarget;
		public float OrbitDegreesPerPixel = 0.25f;
		public float ManualPanSpeed = 0.1f;		// world units a second for a velocity of 1
		public float PanDampening = 0.8f;		// share of the manual pan velocity kept each frame

		private bool isAllGestureLock;
		private bool isTwoTouchLock;
		private Vector3 firstCameraPos;
		private Vector3 firstCameraAngles;
		private Vector3 firstTargetPos;
		private Vector3 panVelocity;
		private Vector3 lastTouchPos;
		private int lastTouchCount;
		private bool isTouchOnUI;

		private Transform Cam
		{
			get { return (Camera.main != null) ? Camera.main.transform : transform; }
		}

		private void Start()
		{
			firstCameraPos = Cam.position;
			firstCameraAngles = Cam.eulerAngles;
			firstTargetPos = OrbitTarget.position;
		}

		public void SetAllGestureLock(bool _lock)
		{
			isAllGestureLock = _lock;
		}

		public void SetGetureLockTwoTouch(bool _lock)
		{
			isTwoTouchLock = _lock;
		}

		public void ResetCameraFirst()
		{
			panVelocity = Vector3.zero;
			OrbitTarget.position = firstTargetPos;
			Cam.position = firstCameraPos;
			Cam.eulerAngles = firstCameraAngles;
		}

		/// <summary>
		/// Moves the target to _targetPosition and puts the camera, at its distance and height
		/// angle, in front of it (type 0, looking along -z), on its left (1) or on its right (2).
		/// </summary>
		public void RefreshCameraPosition(Vector3 _targetPosition, int _type)
		{
			float yaw = 180.0f;
			if (_type == 1)
			{
				yaw = 90.0f;
			}
			else if (_type == 2)
			{
				yaw = 270.0f;
			}
			float pitch, oldYaw, distance;
			GetOrbit(out pitch, out oldYaw, out distance);
			OrbitTarget.position = _targetPosition;
			PlaceCamera(pitch, yaw, distance);
		}

		public void SetMenualPanVelocity(float _x, float _y)
		{
			panVelocity = new Vector3(_x, _y, 0.0f);
		}

		/// <summary>
		/// Orbits by _x degrees around the world up axis and _y degrees up or down.
		/// </summary>
		public void CameraMoveManual(float _x, float _y)
		{
			float pitch, yaw, distance;
			GetOrbit(out pitch, out yaw, out distance);
			PlaceCamera(pitch + _y, yaw + _x, distance);
		}

		private void Update()
		{
			if (panVelocity != Vector3.zero)
			{
				Pan((Cam.right * panVelocity.x + Cam.up * panVelocity.y) * (ManualPanSpeed * Time.deltaTime));
				panVelocity = panVelocity * PanDampening;
				if (System.Math.Abs(panVelocity.x) + System.Math.Abs(panVelocity.y) < 0.001f)
				{
					panVelocity = Vector3.zero;
				}
			}

			int count = Input.touchCount;
			if (count == 0)
			{
				lastTouchCount = 0;
				return;
			}
			Touch[] touches = Input.touches;
			Vector3 pos = touches[0].position;
			if (count > 1)
			{
				Vector3 second = touches[1].position;
				pos = (pos + second) * 0.5f;
			}
			if (lastTouchCount == 0 || touches[0].phase == TouchPhase.Began)
			{
				isTouchOnUI = UICamera.Raycast(touches[0].position);
			}
			// A change in the number of fingers starts the drag again from here.
			if (count != lastTouchCount)
			{
				lastTouchCount = count;
				lastTouchPos = pos;
				return;
			}
			Vector3 delta = pos - lastTouchPos;
			lastTouchPos = pos;
			if (isAllGestureLock || isTouchOnUI)
			{
				return;
			}

			poserMainManager manager = poserMainManager.instance;
			if (count == 1)
			{
				float sign = (manager != null && manager.myOptionData.bReverseDragMode) ? -1.0f : 1.0f;
				CameraMoveManual(delta.x * OrbitDegreesPerPixel * sign, delta.y * OrbitDegreesPerPixel * sign);
			}
			else if (!isTwoTouchLock && (manager == null || !manager.isModelMoveMode()))
			{
				// The scene follows the fingers: one pixel is one pixel's width at the target.
				float unit = WorldPerPixel(Vector3.Distance(Cam.position, OrbitTarget.position));
				Pan((Cam.right * delta.x + Cam.up * delta.y) * -unit);
			}
		}

		private void Pan(Vector3 _move)
		{
			Cam.position += _move;
			OrbitTarget.position += _move;
		}

		// Height angle (positive looks down), heading and distance of the camera around the target.
		private void GetOrbit(out float _pitch, out float _yaw, out float _distance)
		{
			Vector3 offset = Cam.position - OrbitTarget.position;
			_distance = Vector3.Distance(Cam.position, OrbitTarget.position);
			if (_distance < 0.0001f)
			{
				_pitch = 0.0f;
				_yaw = 0.0f;
				_distance = 0.0001f;
				return;
			}
			_pitch = (float)(System.Math.Asin(System.Math.Clamp(offset.y / _distance, -1.0f, 1.0f)) * Rad2Deg);
			_yaw = (float)(System.Math.Atan2(-offset.x, -offset.z) * Rad2Deg);
		}

		// Puts the camera _distance behind the target along the heading, looking at it.
		private void PlaceCamera(float _pitch, float _yaw, float _distance)
		{
			_pitch = System.Math.Clamp(_pitch, -85.0f, 85.0f);
			_yaw = ((_yaw % 360.0f) + 360.0f) % 360.0f;
			double p = _pitch / Rad2Deg;
			double y = _yaw / Rad2Deg;
			Vector3 forward = new Vector3((float)(System.Math.Sin(y) * System.Math.Cos(p)), (float)-System.Math.Sin(p), (float)(System.Math.Cos(y) * System.Math.Cos(p)));
			Cam.position = OrbitTarget.position - forward * _distance;
			Cam.eulerAngles = new Vector3((_pitch + 360.0f) % 360.0f, _yaw, 0.0f);
		}

		// World units covered by one screen pixel at _distance in front of the main camera.
		internal static float WorldPerPixel(float _distance)
		{
			float fov = (Camera.main != null) ? Camera.main.fieldOfView : 60.0f;
			return (float)(2.0 * _distance * System.Math.Tan(fov * 0.5 / Rad2Deg)) / Screen.height;
		}

		private const double Rad2Deg = 180.0 / System.Math.PI;
	}
}
