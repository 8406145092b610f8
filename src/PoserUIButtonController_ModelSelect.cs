using UnityEngine;

/// <summary>
/// One model button of the model-select popup. It starts locked; the popup unlocks it by tier.
/// A click on an unlocked button loads (or swaps to) model myIndex.
/// </summary>
public class PoserUIButtonController_ModelSelect : MonoBehaviour {
	public int			myIndex;
	public bool			isLock		= true;
	public GameObject	objLock;

	// Shows the lock that the field starts with; the popup's own SetLock calls come first.
	void Start () {
		SetLock(isLock);
	}

	public void SetLock(bool _bLock)
	{
		isLock = _bLock;
		objLock.SetActive(_bLock);
	}

	// NGUI sends OnClick to the clicked object; SelectModel itself ignores locked buttons.
	void OnClick()
	{
		poserMainManager.instance.myPopupUI_ModelSelector.SelectModel(myIndex);
	}
}
