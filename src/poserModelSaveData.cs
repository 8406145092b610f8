/*
 * Holds one model's saved state: the version, ID and type, the transform, the joint and sub-joint
 * value lists, the hair and face accessory types, the props held in each hand with their local
 * transforms, and the hand and head scales.
 */
using UnityEngine;
using System.Collections.Generic;


public class poserModelSaveData
{
	public int _version;
	public int _uniqueID;
	public int _modelType;

	public int countJoint;
	public int countSubJoint;
	public int leftHandIndex;
	public int rightHandIndex;
	public Vector3 myPosition;
	public Vector3 myRotation;
	public Vector3 myScale;

	public int hairType;
	public int faceAcceType;

	public int EquipLeftHandPropIndex;
	public int EquipRightHandPropIndex;
	public Vector3 LeftHandProp_LocalPos;
	public Vector3 LeftHandProp_LocalScale;
	public Vector3 LeftHandProp_LocalRot;
	public Vector3 RightHandProp_LocalPos;
	public Vector3 RightHandProp_LocalScale;
	public Vector3 RightHandProp_LocalRot;

	public List<Vector3> myJointList = new List<Vector3>();
	public List<Vector3> mySubJoints = new List<Vector3>();

	/// <summary>
	/// The hand and head scales start at Vector3.one, so a scale left unset keeps those parts at
	/// normal size.
	/// </summary>
	public Vector3 scaleLeftHand = Vector3.one;
	public Vector3 scaleRightHand = Vector3.one;
	public Vector3 scaleHead = Vector3.one;
}
