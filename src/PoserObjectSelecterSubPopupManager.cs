/*
 * Shows the model sub-menu for type 0 and the prop sub-menu for any other type, after first
 * closing both, and hides the undo group while a sub-menu is open; closing hides both menus and
 * shows the undo group again.
 */
using UnityEngine;

public class PoserObjectSelecterSubPopupManager : MonoBehaviour
{
	public GameObject menuForModel;
	public GameObject menuForProp;

	private int curSelectedType = 0; // 0 : Models, 1 : Props
	private int curSelectedUniqueID = -1;

	// Use this for initialization
	void Start ()
	{}

	// Update is called once per frame
	void Update ()
	{}
		
	public void onOpenSubMenu( int _type, int _uniqueID = -1 )
	{
		onClickCloseSubMenu();

		if ( 0 == _type )
		{
			menuForModel.SetActive(true);
		}
		else
		{
			menuForProp.SetActive(true);
		}

		poserMainManager.instance.VisibleUndoGroup(false);
	}

	public void onClickCloseSubMenu()
	{
		if ( true == menuForModel.activeSelf )
		{
			menuForModel.SetActive(false);
		}

		if ( true == menuForProp.activeSelf )
		{
			menuForProp.SetActive(false);
		}

		poserMainManager.instance.VisibleUndoGroup(true);
	}
	
}
