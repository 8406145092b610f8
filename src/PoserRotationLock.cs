using UnityEngine;

public class PoserRotationLock : MonoBehaviour
{
	public PoserRotationLock()
	{}
	
	/// <summary>
	/// Runs in Awake so rotation is unlocked before any Start method reads the orientation.
	/// </summary>
	void Awake() {
		InitLandscapeSupport();
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}

	void OnApplicationPause(bool pause)
	{
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	// 스크린 로테이션 허용 
	private void InitLandscapeSupport()
	{
		bool autorotate = false;
		autorotate = AndroidRotationLockUtil.AllowAutorotation();

		Screen.autorotateToPortrait = autorotate;
		Screen.autorotateToPortraitUpsideDown = autorotate;
		Screen.autorotateToLandscapeLeft = autorotate;
		Screen.autorotateToLandscapeRight = autorotate;
		// Unlock
		Screen.orientation = ScreenOrientation.AutoRotation;
	}
}
