/*
 * Keeps spriteToggleOn visible exactly when isOn is true. SetToggle_Force assigns the state and
 * SetToggle flips it, and each then syncs the sprite. The sprite stays as set in the inspector
 * until one of them runs.
 */
using UnityEngine;

public class poserToggleButtonController : MonoBehaviour {
	public UISprite	spriteToggleOn;
	public GameObject myParent;

	public bool isOn = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetToggle_Force(bool _isOn)
	{
		isOn = _isOn;
		
		if(isOn == false)
		{
			spriteToggleOn.enabled = false;
		}
		else
		{
			spriteToggleOn.enabled = true;
		}
	}

	public void SetToggle()
	{
		isOn = !isOn;
		
		if(isOn == false)
		{
			spriteToggleOn.enabled = false;
		}
		else
		{
			spriteToggleOn.enabled = true;
		}
	}

	public void OnClickThis()
	{

	}
}
