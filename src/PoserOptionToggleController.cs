/*
 * Cycles a label through a list of strings on each click and reports the new index to the
 * poserMainPopupController on the parent object. Clicks before Init has run are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoserOptionToggleController : MonoBehaviour
{
	public UILabel labelText;
	public UILabel labelTitle;

	public int myID = -1;

	public int curElement = 0;
	public int maxElement = 0;
	public GameObject myParent = null;
	
	public List<string>	myElementStrList = new List<string>();
	public bool isInit = false;

	// Use this for initialization
	void Start ()
	{}

	// Update is called once per frame
	void Update ()
	{}

	public void Init ( GameObject _parent, int _id, string _title, int _count, int _cur, List<string> listElements )
	{
		if ( myElementStrList.Count > 0)
			myElementStrList = new List<string>();

		myID = _id;
		myParent = _parent;
		curElement = _cur;
		maxElement = _count;
		myElementStrList = listElements;

		labelText.text = myElementStrList[_cur];

		isInit = true;
	}

	public void OnClickThis()
	{
		if ( false == isInit )
			return;

		if ( maxElement <= 1 )
			return;

		// The index wraps past the last element, so with maxElement 3 it runs 0, 1, 2, 0; with one
		// element or none, clicks do nothing.
		curElement++;
		if ( curElement >= maxElement ) curElement = 0;
		
		labelText.text = myElementStrList[curElement];

		myParent.GetComponent<poserMainPopupController>().SetChangeOption_Toggle( myID, curElement );
	}
}
