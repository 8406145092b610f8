/*
 * A selectable tab entry that shows a title and swaps its background sprite between selected and
 * unselected. Init stores the parent, index and type. A click forwards the stored index to
 * whichever popup manager on the parent matches the type.
 */
using UnityEngine;

public class PoserTapElementController : MonoBehaviour {
	public UISprite		background;
	public UILabel		labelTitle;

	public bool			bSelected	= false;
	public int			myIndex;
	public GameObject	myParent;
	public int			myType;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Init(GameObject _parent, string _title, int _index, bool _bSelect = false, int _type = 0)
	{
		labelTitle.text = _title;
		myIndex = _index;
		myParent = _parent;
		myType = _type;
	}

	public void SetSelect(bool _bToggle)
	{
		if(_bToggle == false)
		{
			background.spriteName = "Img_PoserUI_TabBackground_02";
		}
		else
		{
			background.spriteName = "Img_PoserUI_TabBackground_01";
		}
	}

	public void OnClickThis()
	{
		if(myType == 0)
		{
			myParent.GetComponent<poserModelPresetLoadPopupManager>().onClickTap(myIndex);
		}
		else if(myType == 1)
		{
			myParent.GetComponent<poserHeadPropPopupManager>().onClickTap(myIndex);
		}
		else if(myType == 2)
		{
			myParent.GetComponent<PoserMainPropPopupManager>().onClickTap(myIndex);
		}
		else
		{
			// Any type other than 0, 1 or 2 lands here, so an unrecognised type goes to the hand
			// pose manager.
			myParent.GetComponent<PoserHandPoseAndPropPopupManager>().onClickTap(myIndex);
		}
	}

}
