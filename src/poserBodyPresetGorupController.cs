using System.Collections.Generic;
using UnityEngine;

public class poserBodyPresetGorupController : MonoBehaviour {

	//Dont'Touch
	public string categoryName;
	public int categoryStringIndex;
	public string iconName;

	public List<GameObject> myChildrenPose = new List<GameObject>();


	// Use this for initialization
	void Start () {
		// Only direct children are listed, in hierarchy order. Children added after Start are
		// never listed.
		for (int i = 0; i < transform.childCount; ++i) {
			myChildrenPose.Add(transform.GetChild(i).gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
