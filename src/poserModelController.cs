/*
 * Drives one posable character. It indexes the skeleton's rotatable joints, links highlight meshes
 * to them for selection, and applies, mirrors, saves and restores poses, hand presets, props and
 * body materials. Awake has two paths. For a normal model it builds the joint, finger and
 * twist-joint lists by a depth-first walk from RootHip and attaches each highlight to its joint.
 * For a preset model it strips renderers, colliders and highlights. Joint indices are positions in
 * these lists, so selection, highlight binding and saved pose data all rely on the same walk
 * order. Hand poses come from poserMainManager, and hair and glasses come from Resources; all are
 * passed to the hand and head controllers.
 */
using System.Collections.Generic;
using UnityEngine;

public class poserModelController : MonoBehaviour
{
	public int uniqueID;

	public int modelID;

	public GameObject RootHip;

	/// <summary>
	/// Filled by MatchHighlightAndJoint. The selection, refresh and lowest-point methods loop over
	/// it, so they expect Awake to have taken the non-preset path.
	/// </summary>
	private PoserHighlightController[] HighlightArrys;

	public List<GameObject> myJointsList = new List<GameObject>();

	public List<GameObject> myFingerList = new List<GameObject>();

	public List<GameObject> mySubJointList = new List<GameObject>();

	public List<Vector4> myJointAccumValue = new List<Vector4>();

	public List<Vector4> mySubJointAccumValue = new List<Vector4>();

	/// <summary>
	/// Index into myJointsList; starts at -1.
	/// </summary>
	public int curSelectedJoint = -1;

	/// <summary>
	/// Index into mySubJointList, or -1 when the selected joint has no twist joint; see
	/// SetSelectSubJoint.
	/// </summary>
	public int curSelectedSubJoint = -1;

	public List<MelroNex.PhysicalBoneCollider> myPhysicalBoneCollider = new List<MelroNex.PhysicalBoneCollider>();

	public Material[] Materials;

	public SkinnedMeshRenderer bodyRenderer;

	public SkinnedMeshRenderer bodyRendererBox;

	public poserModelHeadController myHeadController;

	public PoserModelHandController myLeftHandController;

	public PoserModelHandController myRightHandController;

	public int curLeftHandPose;

	public int curRightHandPose;

	public bool bPresetModel;

	public int EquipHairType;

	public int EquipAcceType;

	public bool isInitPhysicalCollider;

	public bool isVisible = true;

	private void Awake()
	{
		// A normal model indexes its skeleton with RootHip at position 0, then binds highlights to
		// those indices. A preset model only has its renderers, colliders and highlights removed.
		if (!bPresetModel)
		{
			myJointsList.Add(RootHip);
			FindAllChild(RootHip);
			MatchHighlightAndJoint();
		}
		else
		{
			DestroyHighlightAndCollider();
		}
	}

	/// <summary>
	/// When either renderer exists, the ones present are destroyed. Then every PhysicalBoneCollider
	/// object and every "highlight_" object under RootHip is removed.
	/// </summary>
	public void DestroyHighlightAndCollider()
	{
		// When there is neither a body nor a box renderer the whole skeleton under RootHip is
		// hidden and nothing is destroyed.
		if (bodyRenderer == null && bodyRendererBox == null)
		{
			RootHip.SetActive(value: false);
			return;
		}
		if (bodyRenderer != null)
		{
			Object.DestroyObject(bodyRenderer.gameObject);
			bodyRenderer = null;
		}
		if (bodyRendererBox != null)
		{
			Object.DestroyObject(bodyRendererBox.gameObject);
		}
		FindAllColliderAndDelete(RootHip);
		FindAllChildHighlight(RootHip);
	}

	/// <summary>
	/// The search stops going down at a match: the object holding the collider is destroyed with
	/// its whole subtree, so nothing below it is visited.
	/// </summary>
	public void FindAllColliderAndDelete(GameObject _parent)
	{
		for (int i = 0; i < _parent.transform.childCount; i++)
		{
			if (_parent.transform.GetChild(i).GetComponent<MelroNex.PhysicalBoneCollider>() != null)
			{
				Object.DestroyObject(_parent.transform.GetChild(i).gameObject);
			}
			else
			{
				FindAllColliderAndDelete(_parent.transform.GetChild(i).gameObject);
			}
		}
	}

	/// <summary>
	/// Same pattern as FindAllColliderAndDelete, keyed on names that contain "highlight_".
	/// </summary>
	public void FindAllChildHighlight(GameObject _parent)
	{
		for (int i = 0; i < _parent.transform.childCount; i++)
		{
			if (_parent.transform.GetChild(i).name.Contains("highlight_"))
			{
				Object.DestroyObject(_parent.transform.GetChild(i).gameObject);
			}
			else
			{
				FindAllChildHighlight(_parent.transform.GetChild(i).gameObject);
			}
		}
	}

	public void SetID(int _id, int _uniqueID)
	{
		uniqueID = _uniqueID;
		modelID = _id;
	}

	/// <summary>
	/// Returns the first twist joint whose name contains the given text, or -1 when none does. For
	/// example, "Rot_RightArm" finds a twist joint named "Rot_RightArmTwist".
	/// </summary>
	public int GetSubJointIndex(string _jointName)
	{
		for (int i = 0; i < mySubJointList.Count; i++)
		{
			if (mySubJointList[i].name.Contains(_jointName))
			{
				return i;
			}
		}
		return -1;
	}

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
	/// Names of the fourth finger segment; FindAllChild uses this to leave those joints out of
	/// myFingerList.
	/// </summary>
	public bool CheckName_Finger4(string _string)
	{
		if (_string.Contains("Index4"))
		{
			return true;
		}
		if (_string.Contains("Middle4"))
		{
			return true;
		}
		if (_string.Contains("Pinky4"))
		{
			return true;
		}
		if (_string.Contains("Ring4"))
		{
			return true;
		}
		if (_string.Contains("Thumb4"))
		{
			return true;
		}
		return false;
	}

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
	/// Same pre-order walk as the preset controller, except that fourth finger segments are
	/// dropped. The resulting order fixes the indices used by highlights, save data and the
	/// right-hand offset of 15 in _ChangeRightHandJoints.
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
					if (!CheckName_Finger4(_parent.transform.GetChild(i).name))
					{
						myFingerList.Add(_parent.transform.GetChild(i).gameObject);
					}
				}
				else if (CheckName_SubJoint(_parent.transform.GetChild(i).name))
				{
					mySubJointList.Add(_parent.transform.GetChild(i).gameObject);
				}
				else
				{
					myJointsList.Add(_parent.transform.GetChild(i).gameObject);
				}
			}
			FindAllChild(_parent.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Binds each highlight to the joint with the same base name. The first 10 characters of the
	/// highlight name and the first 4 of the joint name are cut off, so "highlight_LeftArm" and
	/// "Rot_LeftArm" both give "LeftArm". A match stores the joint index and reparents the
	/// highlight under that joint. Both names must be at least that long, or Substring throws.
	/// </summary>
	public void MatchHighlightAndJoint()
	{
		HighlightArrys = GetComponentsInChildren<PoserHighlightController>();
		for (int i = 0; i < HighlightArrys.Length; i++)
		{
			string text = HighlightArrys[i].gameObject.name.Substring(10);
			for (int j = 0; j < myJointsList.Count; j++)
			{
				string text2 = myJointsList[j].name.Substring(4);
				if (text2 == text)
				{
					HighlightArrys[i].myPartsIndex = j;
					HighlightArrys[i].transform.parent = myJointsList[j].transform;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Collider meshes are rebuilt while the head and both hands are at unit scale, and the user's
	/// scales are put back afterward.
	/// </summary>
	public void RefreshHighlightMesh()
	{
		Vector3 localScale = myHeadController.gameObject.transform.localScale;
		Vector3 localScale2 = myLeftHandController.gameObject.transform.localScale;
		Vector3 localScale3 = myRightHandController.gameObject.transform.localScale;
		myHeadController.gameObject.transform.localScale = Vector3.one;
		myLeftHandController.gameObject.transform.localScale = Vector3.one;
		myRightHandController.gameObject.transform.localScale = Vector3.one;
		for (int i = 0; i < HighlightArrys.Length; i++)
		{
			HighlightArrys[i].RefreshColliderMesh();
		}
		myHeadController.gameObject.transform.localScale = localScale;
		myLeftHandController.gameObject.transform.localScale = localScale2;
		myRightHandController.gameObject.transform.localScale = localScale3;
	}

	public void SelectAll(bool _bToggle)
	{
		for (int i = 0; i < HighlightArrys.Length; i++)
		{
			HighlightArrys[i].ShowHighlightMesh(_bToggle);
		}
	}

	/// <summary>
	/// Shows only the highlights whose index equals curSelectedJoint and hides the rest.
	/// </summary>
	public void ShowJointHighlight()
	{
		for (int i = 0; i < HighlightArrys.Length; i++)
		{
			if (HighlightArrys[i].myPartsIndex == curSelectedJoint)
			{
				HighlightArrys[i].ShowHighlightMesh(_bShow: true);
			}
			else
			{
				HighlightArrys[i].ShowHighlightMesh(_bShow: false);
			}
		}
	}

	/// <summary>
	/// There is no bounds check: curSelectedJoint must be a valid index, not -1.
	/// </summary>
	public GameObject GetSelectedJoint()
	{
		return myJointsList[curSelectedJoint];
	}

	/// <summary>
	/// Side 1 means right; any other value gives the left toe. Returns null if that joint is not in
	/// myJointsList.
	/// </summary>
	public GameObject GetToeJoint(int _side)
	{
		string toeName = "Rot_LeftToeBase";
		if (_side == 1)
		{
			toeName = "Rot_RightToeBase";
		}
		return myJointsList.Find((GameObject x) => x.name == toeName);
	}

	/// <summary>
	/// Both hands' pose indices, prop indices and prop transforms are read before anything is
	/// written, because the setters below overwrite them. Hand poses and props then swap sides.
	/// Each prop rotation is reflected by negating x and w. That is the same rotation as (x, -y,
	/// -z, w), a mirror across the local YZ plane.
	/// </summary>
	public void SetMirrorHands()
	{
		int curLeftHandPose = this.curLeftHandPose;
		int curRightHandPose = this.curRightHandPose;
		int curPropIndex = myLeftHandController.curPropIndex;
		Vector3 propPos = myLeftHandController.getPropPos();
		Vector3 propScale = myLeftHandController.getPropScale();
		Vector3 propRot = myLeftHandController.getPropRot();
		Quaternion propRot_Quaternion = myLeftHandController.getPropRot_Quaternion();
		int curPropIndex2 = myRightHandController.curPropIndex;
		Vector3 propPos2 = myRightHandController.getPropPos();
		Vector3 propScale2 = myRightHandController.getPropScale();
		Vector3 propRot2 = myRightHandController.getPropRot();
		Quaternion propRot_Quaternion2 = myRightHandController.getPropRot_Quaternion();
		SetHandPresetLeft(curRightHandPose);
		SetHandPresetRight(curLeftHandPose);
		myLeftHandController.setChangeHandProp(uniqueID, curPropIndex2);
		myLeftHandController.setTransform(propPos2, propScale2, new Quaternion(propRot_Quaternion2.x * -1f, propRot_Quaternion2.y, propRot_Quaternion2.z, propRot_Quaternion2.w * -1f));
		myRightHandController.setChangeHandProp(uniqueID, curPropIndex);
		myRightHandController.setTransform(propPos, propScale, new Quaternion(propRot_Quaternion.x * -1f, propRot_Quaternion.y, propRot_Quaternion.z, propRot_Quaternion.w * -1f));
	}

	/// <summary>
	/// Mirrors the whole body left to right. Each "Right" joint swaps rotation and scale with its
	/// "Left" partner, and both rotations are reflected as in SetMirrorHands. "Left" joints are
	/// skipped because their pair is handled from the right side. Joints with neither word are
	/// reflected in place.
	/// </summary>
	public void SetMirrorPose()
	{
		SetMirrorHands();
		for (int i = 0; i < myJointsList.Count; i++)
		{
			if (myJointsList[i].name.Contains("Right"))
			{
				Quaternion localRotation = myJointsList[i].transform.localRotation;
				string text = myJointsList[i].name;
				text = text.Replace("Right", "Left");
				// This assumes every "Right" joint has a matching "Left" name; when one is missing
				// the lookup returns null and melronex line throws.
				GameObject jointAtName = GetJointAtName(text);
				Quaternion localRotation2 = jointAtName.transform.localRotation;
				Vector3 localScale = jointAtName.transform.localScale;
				Vector3 localScale2 = myJointsList[i].transform.localScale;
				myJointsList[i].transform.localRotation = new Quaternion(localRotation2.x * -1f, localRotation2.y, localRotation2.z, localRotation2.w * -1f);
				jointAtName.transform.localRotation = new Quaternion(localRotation.x * -1f, localRotation.y, localRotation.z, localRotation.w * -1f);
				myJointsList[i].transform.localScale = localScale;
				jointAtName.transform.localScale = localScale2;
				GameObject subJointAtName = null;
				GameObject subJointAtName2 = null;
				int subJointIndex = GetSubJointIndex(myJointsList[i].name);
				if (subJointIndex >= 0)
				{
					subJointAtName = mySubJointList[subJointIndex];
				}
				int subJointIndex2 = GetSubJointIndex(text);
				if (subJointIndex2 >= 0)
				{
					subJointAtName2 = mySubJointList[subJointIndex2];
				}
				// Twist joints are swapped only when both sides have one; they are mirrored on
				// Euler angles by negating y.
				if (subJointAtName2 != null && subJointAtName != null)
				{
					Vector3 localEulerAngles = subJointAtName.transform.localEulerAngles;
					Vector3 localEulerAngles2 = subJointAtName2.transform.localEulerAngles;
					subJointAtName.transform.localEulerAngles = new Vector3(localEulerAngles2.x, localEulerAngles2.y * -1f, localEulerAngles2.z);
					subJointAtName2.transform.localEulerAngles = new Vector3(localEulerAngles.x, localEulerAngles.y * -1f, localEulerAngles.z);
				}
			}
			else if (!myJointsList[i].name.Contains("Left"))
			{
				myJointsList[i].transform.localRotation = new Quaternion(myJointsList[i].transform.localRotation.x * -1f, myJointsList[i].transform.localRotation.y, myJointsList[i].transform.localRotation.z, myJointsList[i].transform.localRotation.w * -1f);
			}
		}
	}

	public GameObject GetSelectedSubJoint()
	{
		if (curSelectedSubJoint < 0)
		{
			return null;
		}
		return mySubJointList[curSelectedSubJoint];
	}

	public GameObject GetSelectedMirrorSubJoint()
	{
		int subJointIndex = GetSubJointIndex(GetMirrorJointName());
		if (subJointIndex < 0)
		{
			return null;
		}
		return mySubJointList[subJointIndex];
	}

	/// <summary>
	/// Left is tested first, so a name containing both words is only changed from Left to Right. A
	/// name with neither word gives an empty string.
	/// </summary>
	public string GetMirrorJointName()
	{
		string text = GetSelectedJoint().name;
		string result;
		if (text.Contains("Left"))
		{
			result = (text = text.Replace("Left", "Right"));
		}
		else if (text.Contains("Right"))
		{
			result = (text = text.Replace("Right", "Left"));
		}
		else
		{
			result = string.Empty;
		}
		return result;
	}

	/// <summary>
	/// Returns null for a center joint, whose mirror name is empty.
	/// </summary>
	public GameObject GetSelectedMirrorJoint()
	{
		string mirrorJointName = GetMirrorJointName();
		if (mirrorJointName == string.Empty)
		{
			return null;
		}
		return GetJointAtName(mirrorJointName);
	}

	public GameObject GetJointAtName(string _name)
	{
		return myJointsList.Find((GameObject x) => x.name == _name);
	}

	/// <summary>
	/// Falls back to the toe joints in the main list, so the toe bases can be fetched through this
	/// twist-joint lookup.
	/// </summary>
	public GameObject GetSubJointAtName(string _name)
	{
		GameObject gameObject = mySubJointList.Find((GameObject x) => x.name == _name);
		if (gameObject != null)
		{
			return gameObject;
		}
		if (_name == "Rot_LeftToeBase")
		{
			return GetToeJoint(0);
		}
		if (_name == "Rot_RightToeBase")
		{
			return GetToeJoint(1);
		}
		return null;
	}

	/// <summary>
	/// Returns a fixed value per twist kind: 0.6666 for hand twists, 0.66 for up-leg twists, and 0
	/// for arm twists, for no selection, or for any other name.
	/// </summary>
	public float GetSubJointForceValue()
	{
		if (curSelectedSubJoint < 0)
		{
			return 0f;
		}
		string text = GetSelectedSubJoint().name;
		if (text.Contains("RightArmTwist"))
		{
			return 0f;
		}
		if (text.Contains("RightHandTwist"))
		{
			return 0.6666f;
		}
		if (text.Contains("RightUpLegTwist"))
		{
			return 0.66f;
		}
		if (text.Contains("LeftArmTwist"))
		{
			return 0f;
		}
		if (text.Contains("LeftHandTwist"))
		{
			return 0.6666f;
		}
		if (text.Contains("LeftUpLegTwist"))
		{
			return 0.66f;
		}
		return 0f;
	}

	public string GetSelectedJointName()
	{
		return myJointsList[curSelectedJoint].name;
	}

	/// <summary>
	/// The twist joint is found by using the main joint's name as a substring, so the index becomes
	/// -1 when the joint has none.
	/// </summary>
	public void SetSelectSubJoint(int _jointIndex)
	{
		string name = myJointsList[_jointIndex].name;
		curSelectedSubJoint = GetSubJointIndex(name);
	}

	/// <summary>
	/// Updates both selection indices and shows only the highlight bound to _jointIndex.
	/// </summary>
	public void SetSelectJoint(int _jointIndex)
	{
		curSelectedJoint = _jointIndex;
		SetSelectSubJoint(curSelectedJoint);
		for (int i = 0; i < HighlightArrys.Length; i++)
		{
			if (HighlightArrys[i].myPartsIndex == _jointIndex)
			{
				HighlightArrys[i].ShowHighlightMesh(_bShow: true);
			}
			else
			{
				HighlightArrys[i].ShowHighlightMesh(_bShow: false);
			}
		}
	}

	private void Start()
	{
	}

	/// <summary>
	/// Index 2 is handled apart: it puts Materials[0] on the body and shows the box renderer. Any
	/// other index hides the box and is clamped to the last material; for example, 5 with three
	/// materials uses Materials[2].
	/// </summary>
	public void ChangeMaterial(int _materialIndex)
	{
		if (_materialIndex == 2)
		{
			bodyRenderer.material = Materials[0];
			if (bodyRendererBox != null)
			{
				bodyRendererBox.gameObject.SetActive(value: true);
			}
			return;
		}
		if (bodyRendererBox != null)
		{
			bodyRendererBox.gameObject.SetActive(value: false);
		}
		if (_materialIndex >= Materials.Length)
		{
			_materialIndex = Materials.Length - 1;
		}
		bodyRenderer.material = Materials[_materialIndex];
	}

	/// <summary>
	/// Joints and twist joints are stored as local Euler angles in list order, so loading needs a
	/// model whose lists line up by index. The version is written as 103.
	/// </summary>
	public void FillModelData(out poserModelSaveData pOutData)
	{
		pOutData = new poserModelSaveData();
		for (int i = 0; i < myJointsList.Count; i++)
		{
			pOutData.myJointList.Add(myJointsList[i].transform.localEulerAngles);
		}
		for (int j = 0; j < mySubJointList.Count; j++)
		{
			pOutData.mySubJoints.Add(mySubJointList[j].transform.localEulerAngles);
		}
		pOutData.leftHandIndex = curLeftHandPose;
		pOutData.rightHandIndex = curRightHandPose;
		pOutData._uniqueID = uniqueID;
		pOutData._modelType = modelID;
		pOutData._version = 103;
		pOutData.hairType = EquipHairType;
		pOutData.faceAcceType = EquipAcceType;
		pOutData.myPosition = base.transform.position;
		pOutData.myRotation = base.transform.eulerAngles;
		pOutData.EquipLeftHandPropIndex = myLeftHandController.curPropIndex;
		pOutData.EquipRightHandPropIndex = myRightHandController.curPropIndex;
		pOutData.LeftHandProp_LocalPos = myLeftHandController.getPropPos();
		pOutData.LeftHandProp_LocalRot = myLeftHandController.getPropRot();
		pOutData.LeftHandProp_LocalScale = myLeftHandController.getPropScale();
		pOutData.RightHandProp_LocalPos = myRightHandController.getPropPos();
		pOutData.RightHandProp_LocalRot = myRightHandController.getPropRot();
		pOutData.RightHandProp_LocalScale = myRightHandController.getPropScale();
		pOutData.scaleLeftHand = myLeftHandController.gameObject.transform.localScale;
		pOutData.scaleRightHand = myRightHandController.gameObject.transform.localScale;
		pOutData.scaleHead = myHeadController.gameObject.transform.localScale;
	}

	/// <summary>
	/// Reads back what FillModelData wrote: joint angles by index, then position and rotation only
	/// when _acceptPosition is set. Hand poses, head props, hand props and scales follow, and
	/// highlight colliders are rebuilt last for the new scales. The source lists must hold at least
	/// as many entries as this model's lists.
	/// </summary>
	public void CopyModelInfo(poserModelSaveData srcModelData, bool _acceptPosition)
	{
		uniqueID = srcModelData._uniqueID;
		for (int i = 0; i < myJointsList.Count; i++)
		{
			myJointsList[i].transform.localEulerAngles = srcModelData.myJointList[i];
		}
		for (int j = 0; j < mySubJointList.Count; j++)
		{
			mySubJointList[j].transform.localEulerAngles = srcModelData.mySubJoints[j];
		}
		if (_acceptPosition)
		{
			base.transform.position = srcModelData.myPosition;
			base.transform.eulerAngles = srcModelData.myRotation;
		}
		SetHandPresetLeft(srcModelData.leftHandIndex);
		SetHandPresetRight(srcModelData.rightHandIndex);
		SetHairProp(srcModelData.hairType);
		SetGlassesProp(srcModelData.faceAcceType);
		myLeftHandController.setChangeHandProp(uniqueID, srcModelData.EquipLeftHandPropIndex);
		myRightHandController.setChangeHandProp(uniqueID, srcModelData.EquipRightHandPropIndex);
		myLeftHandController.setTransform(srcModelData.LeftHandProp_LocalPos, srcModelData.LeftHandProp_LocalScale, srcModelData.LeftHandProp_LocalRot);
		myRightHandController.setTransform(srcModelData.RightHandProp_LocalPos, srcModelData.RightHandProp_LocalScale, srcModelData.RightHandProp_LocalRot);
		myLeftHandController.gameObject.transform.localScale = srcModelData.scaleLeftHand;
		myRightHandController.gameObject.transform.localScale = srcModelData.scaleRightHand;
		myHeadController.gameObject.transform.localScale = srcModelData.scaleHead;
		RefreshHighlightMesh();
	}

	/// <summary>
	/// Copies a live model's rotations by index. Only the Y of the position is taken, and head
	/// props only on request. Head and hand scales are copied only when the source has a left hand
	/// controller.
	/// </summary>
	public void CopyModelInfo(poserModelController srcModel, bool _acceptPositionY = false, bool _bAcceptHeadProp = false)
	{
		curLeftHandPose = srcModel.curLeftHandPose;
		curRightHandPose = srcModel.curRightHandPose;
		for (int i = 0; i < myJointsList.Count; i++)
		{
			myJointsList[i].transform.localRotation = srcModel.myJointsList[i].transform.localRotation;
		}
		for (int j = 0; j < mySubJointList.Count; j++)
		{
			mySubJointList[j].transform.localRotation = srcModel.mySubJointList[j].transform.localRotation;
		}
		if (_acceptPositionY)
		{
			base.transform.position = new Vector3(base.transform.position.x, srcModel.transform.position.y, base.transform.position.z);
		}
		SetHandPresetLeft(srcModel.curLeftHandPose);
		SetHandPresetRight(srcModel.curRightHandPose);
		if (_bAcceptHeadProp)
		{
			SetHairProp(srcModel.EquipHairType);
			SetGlassesProp(srcModel.EquipAcceType);
		}
		if (srcModel.myLeftHandController != null)
		{
			myLeftHandController.gameObject.transform.localScale = srcModel.myLeftHandController.gameObject.transform.localScale;
			myRightHandController.gameObject.transform.localScale = srcModel.myRightHandController.gameObject.transform.localScale;
			myHeadController.gameObject.transform.localScale = srcModel.myHeadController.gameObject.transform.localScale;
		}
		RefreshHighlightMesh();
	}

	/// <summary>
	/// Resets joints and twist joints to identity and hand poses and head props to index 0. The
	/// model moves to the world origin, and the head and hands return to unit scale.
	/// </summary>
	public void SetDefaultPose()
	{
		for (int i = 0; i < myJointsList.Count; i++)
		{
			myJointsList[i].transform.localRotation = Quaternion.identity;
		}
		for (int j = 0; j < mySubJointList.Count; j++)
		{
			mySubJointList[j].transform.localRotation = Quaternion.identity;
		}
		curLeftHandPose = 0;
		curRightHandPose = 0;
		SetHandPresetLeft(0);
		SetHandPresetRight(0);
		SetHairProp(0);
		SetGlassesProp(0);
		base.gameObject.transform.position = Vector3.zero;
		myLeftHandController.gameObject.transform.localScale = Vector3.one;
		myRightHandController.gameObject.transform.localScale = Vector3.one;
		myHeadController.gameObject.transform.localScale = Vector3.one;
		RefreshHighlightMesh();
	}

	public void RemoveMe()
	{
		GetComponent<DigitalRubyShared.FingersPanRotateScaleScript>().DestroyThis();
	}

	/// <summary>
	/// Applies the model's preset for this index to the finger joints, then records the index that
	/// saving and mirroring read.
	/// </summary>
	public void SetHandPresetLeft(int index)
	{
		_ChangeLeftHandJoints(poserMainManager.instance.GetHandPosePreset(modelID, index));
		curLeftHandPose = index;
	}

	public void SetHandPresetRight(int index)
	{
		_ChangeRightHandJoints(poserMainManager.instance.GetHandPosePreset(modelID, index));
		curRightHandPose = index;
	}

	/// <summary>
	/// Preset entry i drives finger joint i, so the left hand is expected at the start of
	/// myFingerList.
	/// </summary>
	public void _ChangeLeftHandJoints(List<GameObject> NewHandList)
	{
		for (int i = 0; i < NewHandList.Count; i++)
		{
			myFingerList[i].transform.localPosition = NewHandList[i].transform.localPosition;
			myFingerList[i].transform.localRotation = NewHandList[i].transform.localRotation;
		}
	}

	/// <summary>
	/// Uses the same preset, offset by 15 into myFingerList. It is mirrored for the right side by
	/// negating local x and the rotation's y and z.
	/// </summary>
	public void _ChangeRightHandJoints(List<GameObject> NewHandList)
	{
		for (int i = 0; i < NewHandList.Count; i++)
		{
			myFingerList[i + 15].transform.localPosition = new Vector3(NewHandList[i].transform.localPosition.x * -1f, NewHandList[i].transform.localPosition.y, NewHandList[i].transform.localPosition.z);
			myFingerList[i + 15].transform.localRotation = new Quaternion(NewHandList[i].transform.localRotation.x, NewHandList[i].transform.localRotation.y * -1f, NewHandList[i].transform.localRotation.z * -1f, NewHandList[i].transform.localRotation.w);
		}
	}

	/// <summary>
	/// Rebuilds the highlight colliders, takes the lowest world-space bottom of their bounds and
	/// adds 0.13. With no highlights the start value remains, giving 10000.13.
	/// </summary>
	public float GetLowestParts()
	{
		RefreshHighlightMesh();
		float num = 10000f;
		for (int i = 0; i < HighlightArrys.Length; i++)
		{
			Bounds bounds = HighlightArrys[i].GetComponent<MeshCollider>().bounds;
			if (bounds.min.y < num)
			{
				num = bounds.min.y;
			}
		}
		return num + 0.13f;
	}

	/// <summary>
	/// Calls SetActive only when the state changes, keeping isVisible in step with it.
	/// </summary>
	public void SetVisible(bool _bOn)
	{
		if (_bOn != isVisible)
		{
			isVisible = _bOn;
			base.gameObject.SetActive(_bOn);
		}
	}

	public void SetEquipProp(int _handSide, int _index)
	{
		if (_handSide == 0)
		{
			myLeftHandController.setChangeHandProp(uniqueID, _index);
		}
		else
		{
			myRightHandController.setChangeHandProp(uniqueID, _index);
		}
	}

	/// <summary>
	/// Equips the prop first, then sets its local transform. Side 0 is left and any other value is
	/// right.
	/// </summary>
	public void SetEquipProp(int _handSide, int _index, Vector3 _localPos, Vector3 _localScale, Vector3 _localRot)
	{
		SetEquipProp(_handSide, _index);
		if (_handSide == 0)
		{
			myLeftHandController.setTransform(_localPos, _localScale, _localRot);
		}
		else
		{
			myRightHandController.setTransform(_localPos, _localScale, _localRot);
		}
	}

	/// <summary>
	/// An index of 0 or below passes null to AttachHair. Otherwise the prefab family is chosen by
	/// modelID and the index is written with two digits; for example, 3 on model 1 loads
	/// "Props/prefab_Hair_Female_Standard_03". A modelID outside the listed ones also passes null.
	/// </summary>
	public void SetHairProp(int _index)
	{
		GameObject hairObj = null;
		if (_index > 0)
		{
			if (modelID == 0)
			{
				hairObj = Object.Instantiate(Resources.Load($"Props/prefab_Hair_Male_Standard_{_index:00}")) as GameObject;
			}
			else if (modelID == 1 || modelID == 6 || modelID == 7)
			{
				hairObj = Object.Instantiate(Resources.Load($"Props/prefab_Hair_Female_Standard_{_index:00}")) as GameObject;
			}
			else if (modelID == 2)
			{
				hairObj = Object.Instantiate(Resources.Load($"Props/prefab_Hair_Male_Shorty_{_index:00}")) as GameObject;
			}
			else if (modelID == 3 || modelID == 8)
			{
				hairObj = Object.Instantiate(Resources.Load($"Props/prefab_Hair_Female_Shorty_{_index:00}")) as GameObject;
			}
			else if (modelID == 4 || modelID == 5)
			{
				hairObj = Object.Instantiate(Resources.Load($"Props/prefab_Hair_Tiny_{_index:00}")) as GameObject;
			}
			else if (modelID == 9)
			{
				hairObj = Object.Instantiate(Resources.Load($"Props/prefab_Hair_male_Superhero_{_index:00}")) as GameObject;
			}
		}
		myHeadController.AttachHair(this, hairObj);
		EquipHairType = _index;
	}

	/// <summary>
	/// Same rule as SetHairProp: an index above 0 loads a two-digit glasses prefab, and otherwise
	/// null is attached.
	/// </summary>
	public void SetGlassesProp(int _index)
	{
		GameObject accObj = null;
		if (_index > 0)
		{
			accObj = Object.Instantiate(Resources.Load($"Props/prefab_Glasses_{_index:00}")) as GameObject;
		}
		myHeadController.AttachFaceAcce1(accObj);
		EquipAcceType = _index;
	}

	public void SetHairPhysics(bool _bOn)
	{
		myHeadController.TogglePhysics(_bOn);
	}
}
