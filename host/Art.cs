// Placeholder art that the Unity project would hold as prefabs and assets: figures, hand and body presets, props, hair,
// glasses, fonts and materials, built in code under an inactive root so that the templates never wake. Nothing is drawn.
using System.Collections.Generic;
using DigitalRubyShared;
using MelroNex;
using UnityEngine;

public static class Art
{
	static GameObject[] models;
	static GameObject[][] handPoses;
	static GameObject[] bodyCategories;
	static Font[] fonts;
	static Material[] figureMats, propMats;
	static Material boxMat, glowMat;

	static readonly string[] modelNames = { "Male_Standard", "Female_Standard", "Male_Shorty", "Female_Shorty", "Tiny_Boy", "Tiny_Girl",
		"Female_Standard_B", "Female_Standard_C", "Female_Shorty_B", "Male_Superhero" };
	// Model type to its hand-pose set (Model1..6_HandPosePreset), as poserMainManager.GetHandPosePreset maps them;
	// each set has the finger positions of its figures' size.
	static readonly int[] handSet = { 0, 1, 3, 2, 4, 4, 1, 1, 2, 5 };
	static readonly float[] setScale = { 1f, 0.94f, 0.62f, 0.66f, 0.45f, 1.1f };
	static readonly (string prefix, int count)[] hairSets = { ("Male_Standard", 3), ("Female_Standard", 3), ("Male_Shorty", 3),
		("Female_Shorty", 3), ("Tiny", 4), ("male_Superhero", 5) };
	static readonly (string name, int stringIndex, int count)[] categories = { ("Basic", 176, 14), ("Male", 177, 6), ("Female", 178, 6), ("Etc", 179, 4) };
	// Left hand, palm to +x: finger roots from the hand joint (thumb in front), then segments 2..4 hanging down (4 = tip).
	// The middle finger comes first and sits 0.12 below the wrist: the hand's highlight box (wrist to first finger joint)
	// then reaches past the forearm's box, so a tap at its centre picks the hand.
	static readonly string[] fingers = { "Middle", "Index", "Ring", "Pinky", "Thumb" };
	static readonly Vector3[] fingerRoots = { V(0, -0.12f, 0.01f), V(0, -0.115f, 0.03f), V(0, -0.115f, -0.01f), V(0, -0.105f, -0.03f), V(0.02f, -0.03f, 0.035f) };
	static readonly float[] segments = { 0, 0, 0.035f, 0.025f, 0.02f };

	// Centre and left joints of a figure 1.8 high at scale 1, facing +z with its arms hanging (its left is -x), every joint
	// at identity rotation (the default pose). Its soles are at y=0: the highlight boxes that PoserHighlightController
	// builds (joint to child joint, 40% thick) reach down to y=0 around the ankles.
	static readonly (string name, string parent, Vector3 pos)[] bones =
	{
		("Hips", null, V(0, 0.95f, 0)), ("Spine", "Hips", V(0, 0.1f, 0)), ("Spine1", "Spine", V(0, 0.12f, 0)), ("Spine2", "Spine1", V(0, 0.12f, 0)),
		("Neck", "Spine2", V(0, 0.16f, 0)), ("Head", "Neck", V(0, 0.1f, 0)),
		("LeftShoulder", "Spine2", V(-0.05f, 0.12f, 0)), ("LeftArm", "LeftShoulder", V(-0.13f, 0, 0)), ("LeftArmTwist", "LeftArm", V(0, -0.14f, 0)),
		("LeftForeArm", "LeftArm", V(0, -0.28f, 0)), ("LeftHand", "LeftForeArm", V(0, -0.26f, 0)), ("LeftHandTwist", "LeftHand", V(0, -0.02f, 0)),
		("LeftUpLeg", "Hips", V(-0.09f, -0.05f, 0)), ("LeftUpLegTwist", "LeftUpLeg", V(0, -0.21f, 0)), ("LeftLeg", "LeftUpLeg", V(0, -0.42f, 0)),
		("LeftFoot", "LeftLeg", V(0, -0.4f, 0)), ("LeftToeBase", "LeftFoot", V(0, -0.05f, 0.12f)),
	};

	static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

	public static void Build()
	{
		Transform root = new GameObject("Templates").transform;
		root.gameObject.SetActive(false);
		fonts = new[] { new Font("Font_Korean"), new Font("Font_Japanese"), new Font("Font_Chinese") };
		figureMats = new[] { new Material("Figure_Default"), new Material("Figure_Clay") };
		boxMat = new Material("Figure_Box");
		glowMat = new Material("Figure_Highlight");
		propMats = new[] { new Material("Prop_Default"), new Material("Prop_Selected") };

		models = new GameObject[modelNames.Length];
		for (int t = 0; t < models.Length; t++)
			models[t] = Figure(root, t, setScale[handSet[t]]);

		// Hand poses: the left fingers of a hand, curled by the bits of the pose number (0 open), spread by its remainder.
		handPoses = new GameObject[setScale.Length][];
		for (int g = 0; g < handPoses.Length; g++)
		{
			handPoses[g] = new GameObject[28];
			for (int p = 0; p < 28; p++)
			{
				GameObject pose = Make($"HandPose_{g + 1}_{p:00}", root, Vector3.zero);
				GameObject hip = Make("Rot_Hips", pose.transform, Vector3.zero);
				Dictionary<string, GameObject> j = Bones(hip.transform, setScale[g], true);
				for (int f = 0; f < fingers.Length; f++)
					for (int k = 1; k <= 3; k++)
						j["LeftHand" + fingers[f] + k].transform.localRotation = Quaternion.Euler((f - 2) * (p % 4) * 3f, 0, ((p >> f) & 1) * (45f + 10f * k));
				poserFingerPresetController fp = pose.AddComponent<poserFingerPresetController>();
				fp.Rot_Hip = hip;
				fp.Init();
				handPoses[g][p] = pose;
			}
		}

		// Body presets: whole skeletons in distinct poses, their joint lists collected as the figure collects them.
		bodyCategories = new GameObject[categories.Length];
		for (int c = 0; c < categories.Length; c++)
		{
			GameObject cat = Make("BodyPreset_" + categories[c].name, root, Vector3.zero);
			poserBodyPresetGorupController group = cat.AddComponent<poserBodyPresetGorupController>();
			group.categoryName = categories[c].name;
			group.categoryStringIndex = categories[c].stringIndex;
			group.iconName = "Img_PoserUI_Icon_Poseset_" + categories[c].name + "_";
			for (int i = 0; i < categories[c].count; i++)
			{
				GameObject fig = Make($"Preset_{categories[c].name}_{i + 1:00}", cat.transform, Vector3.zero);
				GameObject hip = Bones(fig.transform, 1f, false)["Hips"];
				poserModelController mc = fig.AddComponent<poserModelController>();
				mc.bPresetModel = true;
				mc.RootHip = hip;
				mc.myJointsList.Add(hip);
				mc.FindAllChild(hip);
				for (int k = 1; k < mc.myJointsList.Count; k++)
					mc.myJointsList[k].transform.localEulerAngles = V(((i + k) % 5 - 2) * 8f, ((c + k) % 3 - 1) * 10f, ((i * 3 + k) % 7 - 3) * 5f);
				for (int k = 0; k < mc.mySubJointList.Count; k++)
					mc.mySubJointList[k].transform.localEulerAngles = V(0, (i + k) % 3 * 10f, 0);
				mc.curLeftHandPose = (i * 3 + c) % 28;
				mc.curRightHandPose = (i * 5 + c * 2) % 28;
				PoserModelPresetController pc = fig.AddComponent<PoserModelPresetController>();
				pc.Rot_Hip = hip;
				pc.presetIndex = i + 1;
				pc.HandPoseLeft = mc.curLeftHandPose;
				pc.HandPoseRight = mc.curRightHandPose;
				pc.Init();
				group.myChildrenPose.Add(fig);
			}
			bodyCategories[c] = cat;
		}

		// Props that the scripts load by path: global props rest on their box, hand props are centred in the palm.
		for (int i = 1; i <= 12; i++)
			Prop(root, $"Props/prefab_Props_Figure_{i:00}", V(0.3f + 0.04f * i, 0.4f + 0.12f * i, 0.3f), true);
		for (int i = 1; i <= 7; i++)
			Prop(root, $"Props/prefab_Props_Normal_{i:00}", V(0.5f + 0.1f * i, 0.3f + 0.15f * i, 0.5f), true);
		for (int i = 1; i <= 8; i++)
			Prop(root, $"Props/prefab_Props_Hand_{i:00}", V(0.04f, 0.12f + 0.03f * i, 0.04f), false);
		foreach ((string prefix, int count) in hairSets)
			for (int i = 1; i <= count; i++)
			{
				GameObject hair = Make($"prefab_Hair_{prefix}_{i:00}", root, Vector3.zero);
				hair.AddComponent<MeshRenderer>().material = figureMats[0];
				poserHairStyleController hs = hair.AddComponent<poserHairStyleController>();
				hs.physicalManager = hair.AddComponent<PhysicalBoneManager>();
				hs.physicalBone = Make("HairBone", hair.transform, V(0, 0.1f, -0.05f)).AddComponent<PhysicalBone>();
				EngineHost.Register($"Props/prefab_Hair_{prefix}_{i:00}", hair);
			}
		for (int i = 1; i <= 3; i++)
		{
			GameObject glasses = Make($"prefab_Glasses_{i:00}", root, Vector3.zero);
			glasses.AddComponent<MeshRenderer>().material = propMats[0];
			EngineHost.Register($"Props/prefab_Glasses_{i:00}", glasses);
		}
	}

	public static void Apply(MonoBehaviour c)
	{
		poserMainManager m = c as poserMainManager;
		if (m == null)
			return;
		m.prefabModels = models;
		m.Model1_HandPosePreset = handPoses[0];
		m.Model2_HandPosePreset = handPoses[1];
		m.Model3_HandPosePreset = handPoses[2];
		m.Model4_HandPosePreset = handPoses[3];
		m.Model5_HandPosePreset = handPoses[4];
		m.Model6_HandPosePreset = handPoses[5];
		m.BodyPresetCategory = bodyCategories;
		m.myFonts = fonts;
	}

	static GameObject Make(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = localPosition;
		return go;
	}

	// The joints (Rot_ names) at scale s, right side mirrored from the left; with fingersOnly the left fingers hang from root.
	// Creation order gives the child order the scripts walk: the left arm and its fifteen fingers come before the right.
	static Dictionary<string, GameObject> Bones(Transform root, float s, bool fingersOnly)
	{
		List<(string name, string parent, Vector3 pos)> rows = new List<(string, string, Vector3)>();
		if (!fingersOnly)
			foreach (var b in bones)
				rows.Add((b.name, b.parent, b.pos));
		for (int f = 0; f < fingers.Length; f++)
			for (int k = 1; k <= 4; k++)
				rows.Add(("LeftHand" + fingers[f] + k, k == 1 ? "LeftHand" : "LeftHand" + fingers[f] + (k - 1), k == 1 ? fingerRoots[f] : V(0, -segments[k], 0)));
		Dictionary<string, GameObject> j = new Dictionary<string, GameObject>();
		if (fingersOnly)
			j["LeftHand"] = root.gameObject;
		foreach (var r in rows)
			for (int side = 0; side < (r.name.StartsWith("Left") && !fingersOnly ? 2 : 1); side++)
			{
				string name = side == 0 ? r.name : r.name.Replace("Left", "Right");
				string parent = side == 0 ? r.parent : r.parent.Replace("Left", "Right");
				j[name] = Make("Rot_" + name, parent == null ? root : j[parent].transform, V(side == 0 ? r.pos.x : -r.pos.x, r.pos.y, r.pos.z) * s);
			}
		return j;
	}

	// A posable figure: renderers, joints, a highlight_ box per JointType (PoserHighlightController sizes it from the joints),
	// body colliders for hair physics, head and hand controllers on their joints. Twist joints are leaves of their joint.
	static GameObject Figure(Transform root, int type, float s)
	{
		GameObject fig = Make(modelNames[type], root, Vector3.zero);
		SkinnedMeshRenderer body = Make("Body", fig.transform, Vector3.zero).AddComponent<SkinnedMeshRenderer>();
		body.material = figureMats[0];
		SkinnedMeshRenderer box = Make("BodyBox", fig.transform, Vector3.zero).AddComponent<SkinnedMeshRenderer>();
		box.material = boxMat;
		box.gameObject.SetActive(false);
		Dictionary<string, GameObject> j = Bones(fig.transform, s, false);
		poserModelController mc = fig.AddComponent<poserModelController>();
		mc.modelID = type;
		mc.RootHip = j["Hips"];
		mc.Materials = figureMats;
		mc.bodyRenderer = body;
		mc.bodyRendererBox = box;
		foreach (JointType t in System.Enum.GetValues(typeof(JointType)))
		{
			GameObject hl = Make("highlight_" + t, j[t.ToString()].transform, Vector3.zero);
			hl.AddComponent<MeshCollider>();
			GameObject mesh = Make("HighlightMesh", hl.transform, Vector3.zero);
			mesh.AddComponent<MeshRenderer>().material = glowMat;
			mesh.SetActive(false);
			PoserHighlightController h = hl.AddComponent<PoserHighlightController>();
			h.myParent = fig;
			h.RefreshColliderMesh();
		}
		Make("Collider_Head", j["Head"].transform, V(0, 0.11f, 0) * s).AddComponent<PhysicalBoneCollider>();
		Make("Collider_Chest", j["Spine2"].transform, V(0, 0.08f, 0) * s).AddComponent<PhysicalBoneCollider>();
		poserModelHeadController head = mc.myHeadController = j["Head"].AddComponent<poserModelHeadController>();
		head.glassesRePosition = V(0, 0.1f, 0.11f) * s;
		head.glassesReScale = Vector3.one * s;
		PoserModelHandController[] hands = new PoserModelHandController[2];
		for (int side = 0; side < 2; side++)
		{
			hands[side] = j[side == 0 ? "LeftHand" : "RightHand"].AddComponent<PoserModelHandController>();
			hands[side].HandSide = side;
			hands[side].defaultPosition = V(side == 0 ? 0.03f : -0.03f, -0.08f, 0) * s;
			hands[side].defaultScale = Vector3.one * s;
		}
		mc.myLeftHandController = hands[0];
		mc.myRightHandController = hands[1];
		fig.AddComponent<FingersPanRotateScaleScript>();
		return fig;
	}

	static void Prop(Transform root, string path, Vector3 size, bool global)
	{
		GameObject prop = Make(path.Substring(6), root, Vector3.zero);
		prop.layer = 30;
		MeshRenderer r = prop.AddComponent<MeshRenderer>();
		r.material = propMats[0];
		MeshCollider col = prop.AddComponent<MeshCollider>();
		col.center = V(0, global ? size.y / 2 : 0, 0);
		col.size = size;
		poserPropController pc = prop.AddComponent<poserPropController>();
		pc.materialType = propMats;
		pc.myRenderer = r;
		if (global)
			prop.AddComponent<FingersPanRotateScaleScript>();
		EngineHost.Register(path, prop);
	}
}
