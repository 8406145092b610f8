/*
 * Collects the rotatable joints under Rot_Hip into three lists: finger joints, twist joints and
 * the remaining main joints. Init clears the lists, puts Rot_Hip first in myJoints, then walks the
 * hierarchy depth-first through FindAllChild. That walk sorts each child whose name contains
 * "Rot_" using the two name checks. Start runs Init only when debugMode is set; otherwise a caller
 * must call Init.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoserModelPresetController : MonoBehaviour
{
	public enum presetModelCategory
	{
		Basic,
		Normal,
		Sports,
		Couple
	}

	public int HandPoseLeft;

	public int HandPoseRight;

	public bool debugMode;

	public GameObject Rot_Hip;

	public List<GameObject> myJoints;

	public List<GameObject> myTwistJoints;

	public List<GameObject> myFingerJoints;

	public int presetVersion = 101;

	public int presetIndex = 1;

	public bool isComp_Male_Standard = true;

	public bool isComp_Male_Shoty = true;

	public bool isComp_Male_Nendoroid = true;

	public bool isComp_Female_Standard = true;

	public bool isComp_Female_Shoty = true;

	public bool isComp_Female_Nendoroid = true;

	public bool bCompatibilityModel_Male_Nendoroid = true;

	public bool bCompatibilityModel_Female_Nendoroid = true;

	private int oldHandLeft = -1;

	private int oldHandRight = -1;

	private void Start()
	{
		if (debugMode)
		{
			Init();
		}
	}

	private void Update()
	{
	}

	public void Init()
	{
		// All three lists are reset, so calling Init again collects each joint once.
		if (myJoints.Count != 0)
		{
			myJoints.Clear();
		}
		myTwistJoints.Clear();
		myFingerJoints.Clear();
		myJoints.Add(Rot_Hip);
		FindAllChild(Rot_Hip);
	}

	/// <summary>
	/// Matching is by case-sensitive substring, so "Rot_LeftHandIndex2" counts as a finger joint.
	/// </summary>
	public bool CheckName_Finger(string _originalString)
	{
		if (_originalString.Contains("HandIndex"))
		{
			return true;
		}
		if (_originalString.Contains("HandMiddle"))
		{
			return true;
		}
		if (_originalString.Contains("HandPinky"))
		{
			return true;
		}
		if (_originalString.Contains("HandRing"))
		{
			return true;
		}
		if (_originalString.Contains("HandThumb"))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// FindAllChild only asks this after the finger check fails.
	/// </summary>
	public bool CheckName_SubJoint(string _originalString)
	{
		if (_originalString.Contains("RightArmTwist"))
		{
			return true;
		}
		if (_originalString.Contains("RightHandTwist"))
		{
			return true;
		}
		if (_originalString.Contains("RightUpLegTwist"))
		{
			return true;
		}
		if (_originalString.Contains("LeftArmTwist"))
		{
			return true;
		}
		if (_originalString.Contains("LeftHandTwist"))
		{
			return true;
		}
		if (_originalString.Contains("LeftUpLegTwist"))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Each child is sorted before its own children are visited, so list order follows hierarchy
	/// order. Children without "Rot_" in the name are not added but are still searched.
	/// </summary>
	public void FindAllChild(GameObject _parent)
	{
		if (_parent.transform.childCount <= 0)
		{
			return;
		}
		for (int i = 0; i < _parent.transform.childCount; i++)
		{
			if (_parent.transform.GetChild(i).name.Contains("Rot_"))
			{
				if (CheckName_Finger(_parent.transform.GetChild(i).name))
				{
					myFingerJoints.Add(_parent.transform.GetChild(i).gameObject);
				}
				else if (CheckName_SubJoint(_parent.transform.GetChild(i).name))
				{
					myTwistJoints.Add(_parent.transform.GetChild(i).gameObject);
				}
				else
				{
					myJoints.Add(_parent.transform.GetChild(i).gameObject);
				}
			}
			FindAllChild(_parent.transform.GetChild(i).gameObject);
		}
	}
}
