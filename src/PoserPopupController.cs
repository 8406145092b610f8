/*
 * Shows a yes/no message box. InitPopup activates it, fills the title and text, and keeps the
 * caller's index; each button passes that index to poserMainManager and then hides the box.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class poserPopupController : MonoBehaviour {

	public UILabel	labelTitle;
	public UILabel	labelDesc;
	public UILabel	labelYes;
	public UILabel	labelNo;

	public int		popupType;
	public int		curIndex = -1;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void InitPopup(int _curPopupIndex, string _title, string _desc, int _popupType = 0)
	{
		this.gameObject.SetActive (true);
		curIndex = _curPopupIndex;

		labelTitle.text = _title;
		labelDesc.text = _desc;
		popupType = _popupType;
	}



	public void OnClickYes()
	{
		// Both buttons report the same curIndex, so a new InitPopup call replaces the pending
		// question.
		poserMainManager.instance.OnPopupMessageYes (curIndex);
		this.gameObject.SetActive (false);
	}

	public void OnClickNo()
	{
		poserMainManager.instance.OnPopupMessageNo (curIndex);
		this.gameObject.SetActive (false);
	}
}
