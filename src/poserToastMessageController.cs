using UnityEngine;

/// <summary>
/// Shows a short message for a given time. The message lives in groupToast, a child: the manager
/// hides and shows this controller's own object around screenshots, so the timer has to stay
/// apart from that.
/// </summary>
public class poserToastMessageController : MonoBehaviour {
	public GameObject	groupToast;
	public UILabel		labelTitle;
	public UILabel		labelDesc;

	private float		remainTime;

	// An empty title hides the title label, so only the text shows.
	public void SetText(string _title, string _desc, float _time)
	{
		labelTitle.text = _title;
		labelTitle.gameObject.SetActive(_title != string.Empty);
		labelDesc.text = _desc;
		remainTime = _time;
		groupToast.SetActive(true);
	}

	// Also hides a message that was never timed, e.g. the one the scene starts with.
	void Update () {
		remainTime -= Time.deltaTime;
		if (remainTime <= 0.0f && groupToast.activeSelf)
		{
			groupToast.SetActive(false);
		}
	}
}
