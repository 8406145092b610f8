/*
 * Holds at most one prop under this hand and swaps it by index, loading the matching prefab from
 * Resources and passing it this hand's side and default transform. The transform setters and
 * getters act on the prop's local transform. With no prop attached, the getters fall back to zero
 * position and rotation, unit scale or the identity quaternion, and the setters do nothing.
 */
using UnityEngine;

public class PoserModelHandController : MonoBehaviour
{
	public int parentUniqueID = 0;
	public int HandSide;
	
	public Vector3 defaultPosition;
	public Vector3 defaultScale;
	public Vector3 defaultRotate;

	public GameObject myProp;
	public int curPropIndex;
		
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void setTransform ( Vector3 _pos, Vector3 _scale, Vector3 _rot )
	{
		if ( null != myProp )
		{
			myProp.transform.localPosition = _pos;
			myProp.transform.localScale = _scale;
			myProp.transform.localEulerAngles = _rot;
		}
	}

	public void setTransform ( Vector3 _pos, Vector3 _scale, Quaternion _qRot )
	{
		if ( null != myProp )
		{
			myProp.transform.localPosition = _pos;
			myProp.transform.localScale = _scale;
			myProp.transform.localRotation = _qRot;
		}
	}

	public Vector3 getPropPos()
	{
		if ( null == myProp )
			return Vector3.zero;

		return myProp.transform.localPosition;
	}

	public Vector3 getPropScale()
	{
		if ( null == myProp )
			return Vector3.one;

		return myProp.transform.localScale;
	}

	public Vector3 getPropRot()
	{
		if ( null == myProp )
			return Vector3.zero;

		return myProp.transform.localEulerAngles ;
	}

	public Quaternion getPropRot_Quaternion()
	{
		if ( null == myProp )
			return Quaternion.identity;

		return myProp.transform.localRotation;
	}

	// 현재 핸드 프랍 교체
	public void setChangeHandProp ( int _parentUniqueID, int _propIndex )
	{
		// Asking for the index already held returns at once, so the current prop is not destroyed
		// and reloaded. Changing to an index of 0 or below leaves the hand empty, because myProp
		// is then set to null.
		if ( curPropIndex == _propIndex )
			return;

		curPropIndex = _propIndex;

		GameObject newProp = null;

		if ( null != myProp )
		{
			DestroyObject ( myProp );
		}

		if ( _propIndex > 0 )
		{

			// The {0:00} format pads the index to two digits, so index 3 loads
			// "Props/prefab_Props_Hand_03".
			newProp = Instantiate( Resources.Load( string.Format("Props/prefab_Props_Hand_{0:00}", curPropIndex) ) ) as GameObject;
			newProp.transform.parent = gameObject.transform;
			newProp.GetComponent<poserPropController>().InitHandProp( _parentUniqueID, _propIndex, HandSide, defaultPosition, defaultRotate, defaultScale  );
		}
		myProp = newProp;
				
	}

	public void resetProp ()
	{

	}
}
