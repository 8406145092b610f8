/*
 * Declares the label languages and collects every PoserFixedString below rootUI when the object
 * wakes, then relays each language change to all collected labels. The search is recursive and
 * depth-first, and it checks only descendants, never rootUI itself.
 */
using UnityEngine;
using System.Collections.Generic;

public enum poserLanguage
{
	Korean = 0,
	English = 1,
	Japanese = 2,
	SimplifiedChinese = 3,
	TraditionalChinese = 4
}

public class PoserUILabels : MonoBehaviour {

	public GameObject rootUI;
	public List<PoserFixedString> myAllLabels = new List<PoserFixedString>();

	// Use this for initialization
	void Awake () {
		FindAllChild(rootUI);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void FindAllChild(GameObject _parent)
	{
		if(_parent.transform.childCount <= 0)
			return;


		for(int i=0; i<_parent.transform.childCount; i++)
		{
			PoserFixedString temp = _parent.transform.GetChild(i).GetComponent<PoserFixedString>();

			if(temp != null)
				myAllLabels.Add(temp);

			// Recurses into every child, including those that carry a label, so nested labels are
			// found at any depth.
			FindAllChild(_parent.transform.GetChild(i).gameObject);
		}
	}

	public void ChangeLanguage(poserLanguage _language)
	{
		for(int i=0; i<myAllLabels.Count; i++)
		{
			myAllLabels[i].ChangeLanguage(_language);
		}

	}
}
