/*
 * Cycles a button through buttonNameList, sliding the current sprite left while the next one
 * slides in from the right. Init and SetInit show the entry at currentID. SetNext advances with
 * wraparound, starts the slide and notifies the parent. Update then animates until duration
 * elapses, copies the new sprite into the current slot, hides the next sprite and updates the
 * label. buttonDescIndex is read at the same index, so it needs at least as many entries as
 * buttonNameList.
 */
using UnityEngine;

public class PoserSwitchButton : MonoBehaviour {
	public GameObject 	myParent;
	public int			currentID 			= 0;
	public PoserFixedString		labelButtonName 	= null;
	public UISprite		spriteCurrent;
	public UISprite		spriteNext;
	public string[]		buttonNameList;
	public int[]		buttonDescIndex;
	private		bool		isChanging			= false;
	public		float		distanceButtons		= 80.0f;
	private		float		duration			= 0.2f;
	private		float		dt;
	// Use this for initialization
	void Start () {
	}

	public void Init()
	{
		spriteCurrent.spriteName = buttonNameList[currentID];
		spriteCurrent.MakePixelPerfect();
		labelButtonName.SetText(buttonDescIndex[currentID]);
	}

	public void SetInit(GameObject _parent, int  _startIndex)
	{
		myParent = _parent;
		currentID = _startIndex;
		
		spriteCurrent.spriteName = buttonNameList[currentID];
		spriteCurrent.MakePixelPerfect();
		labelButtonName.SetText(buttonDescIndex[currentID]);
	}

	public int SetNext(float _duration = 0.2f)
	{
		duration = _duration;
		
		// Wraps to zero past the last entry, so with three names index 2 advances to 0.
		currentID++;
		if(currentID >= buttonNameList.Length)
			currentID = 0;

		spriteCurrent.transform.localPosition = new Vector3(0, 0, 0);
		spriteNext.enabled = true;
		spriteNext.transform.localPosition = new Vector3(distanceButtons, 0, 0);
		
		spriteNext.spriteName = buttonNameList[currentID];
		spriteNext.MakePixelPerfect();
		
		isChanging = true;
		dt = 0.0f;
		
		// Sent as soon as the index changes, before the slide finishes.
		if(myParent != null)
			myParent.SendMessage("OnClickSwitchButton", currentID);
		
		return currentID;
	}


	// Update is called once per frame
	void Update () {
		
		if(isChanging == true)
		{
			dt += Time.deltaTime;
			if(dt > duration)
				dt = duration;
			
			// Equals dt/duration. For example, dt 0.1 of 0.2 gives 0.5, which places the current
			// sprite at -40 with the default spacing of 80.
			float ratio = 1.0f - ((duration - dt) / duration);
			
			spriteCurrent.transform.localPosition = new Vector3(-distanceButtons * ratio, 0, 0);
			spriteNext.transform.localPosition = spriteCurrent.transform.localPosition + new Vector3(distanceButtons, 0, 0);
			
			if(dt >= duration)
			{
				isChanging = false;
				
				spriteCurrent.spriteName = buttonNameList[currentID];
				spriteCurrent.MakePixelPerfect();
				spriteCurrent.transform.localPosition = new Vector3(0, 0, 0);
				spriteNext.enabled = false;
				
				labelButtonName.SetText(buttonDescIndex[currentID]);
			}
		}
	}
	
	public void OnClickThis()
	{
		SetNext(0.20f);
	}

	
}
