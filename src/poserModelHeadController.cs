/*
 * Manages what is attached to a head object: a hair object and face accessories. Attaching
 * destroys the previous object, parents the new one under this head and sets its local transform.
 * Hair gets a zeroed transform, while the accessory gets the glasses offsets. Hair also has its
 * physics set up with the owning model. Physics queries and toggles go to the hair's
 * poserHairStyleController and return false or do nothing when no hair is attached.
 */
using UnityEngine;

public class poserModelHeadController : MonoBehaviour
{

	public GameObject myHair;
	public GameObject myFaceAcce1;
	public GameObject myFaceAcce2;

	public Vector3 glassesRePosition;
	public Vector3 glassedReRotation;
	public Vector3 glassesReScale = Vector3.one;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public bool bHasHair()
	{
		if ( null != myHair )
			return true;

		return false;
	}

	public bool bHasPhysicsHair()
	{
		if ( null == myHair ) 
			return false;

		return myHair.GetComponent<poserHairStyleController>().bHasPhysicsHair();

	}

	public bool GetPhysicsState()
	{
		if ( null != myHair ) 
			return myHair.GetComponent<poserHairStyleController>().isPhysicsOn;
		
		return false;

	}

	public void TogglePhysics( bool _bOn)
	{
		if ( null != myHair )
			myHair.GetComponent<poserHairStyleController>().TogglePhysics(_bOn);
	}

	public void AttachHair( poserModelController _parent, GameObject _newHair )
	{
		if ( null != myHair )
		{
			GameObject.DestroyObject(myHair);
		}
		myHair = null;

		myHair = _newHair;

		if ( null != myHair )
		{
			myHair.transform.parent = gameObject.transform;

			myHair.transform.localPosition = Vector3.zero;
			myHair.transform.localEulerAngles = Vector3.zero;
			myHair.transform.localScale = Vector3.one;

			// InitPhysics runs after the hair is parented and placed, so physics starts from its
			// position on the head.
			myHair.GetComponent<poserHairStyleController>().InitPhysics( _parent );
		}


	}

	public void AttachFaceAcce1( GameObject _newAcce )
	{
		if ( null != myFaceAcce1 )
		{
			GameObject.DestroyObject(myFaceAcce1);

		}
		myFaceAcce1 = null;

		// Passing null just removes the current accessory.
		if ( null == _newAcce )
			return;

		myFaceAcce1 = _newAcce;

		myFaceAcce1.transform.parent = gameObject.transform;
		myFaceAcce1.transform.localPosition = glassesRePosition;
		myFaceAcce1.transform.localEulerAngles = glassedReRotation;
		myFaceAcce1.transform.localScale = glassesReScale;


	}

	public void AttachFaceAcce2( GameObject _newAcce )
	{

	}

}
