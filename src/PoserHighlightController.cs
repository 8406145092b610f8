using UnityEngine;

/// <summary>
/// The pickable part of one joint: a box collider on layer 30 that touches are raycast against,
/// plus an optional highlight mesh child shown while the part is selected. poserModelController
/// binds it to its joint by name (highlight_X to Rot_X) and parents it under that joint.
/// </summary>
public class PoserHighlightController : MonoBehaviour {
	public GameObject	myParent;			// the figure root, the object with poserModelController
	public int			myPartsIndex;		// index of the joint in poserModelController.myJointsList
	public GameObject	highlightMesh;		// the shown highlight; the first child when not set

	private const int	PickLayer	= 30;

	void Awake () {
		gameObject.layer = PickLayer;
		if (GetComponent<MeshCollider>() == null)
		{
			gameObject.AddComponent<MeshCollider>();
		}

		// Nothing assigns the figure root, so it is the nearest parent with poserModelController.
		Transform t = transform;
		while (myParent == null && t != null)
		{
			if (t.GetComponent<poserModelController>() != null)
			{
				myParent = t.gameObject;
			}
			t = t.parent;
		}

		if (highlightMesh == null && transform.childCount > 0)
		{
			highlightMesh = transform.GetChild(0).gameObject;
		}
		ShowHighlightMesh(false);
	}

	/// <summary>
	/// Rebuilds the box from the current pose: it spans from the joint to its first child joint
	/// (twist joints are passed through), as thick as 40% of that length. A joint without a child
	/// joint gets a cube around it, sized from the bone that leads to it.
	/// </summary>
	public void RefreshColliderMesh()
	{
		Transform joint = transform.parent;
		MeshCollider box = GetComponent<MeshCollider>();
		if (joint == null || box == null)
		{
			return;
		}

		Vector3 a = ToLocal(joint.position);
		Vector3 b = a;
		float thick;
		Transform next = FindChildJoint(joint);
		if (next != null)
		{
			b = ToLocal(next.position);
			thick = Vector3.Distance(joint.position, next.position) * 0.4f;
		}
		else
		{
			thick = (joint.parent != null) ? Vector3.Distance(joint.position, joint.parent.position) * 0.6f : 0.0f;
		}
		if (thick <= 0.0f)
		{
			thick = 0.1f;
		}

		Vector3 s = transform.lossyScale;
		Vector3 half = new Vector3(thick * 0.5f / System.Math.Abs(Scale(s.x)), thick * 0.5f / System.Math.Abs(Scale(s.y)), thick * 0.5f / System.Math.Abs(Scale(s.z)));
		Vector3 min = new Vector3(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Min(a.z, b.z)) - half;
		Vector3 max = new Vector3(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y), System.Math.Max(a.z, b.z)) + half;
		box.center = (min + max) * 0.5f;
		box.size = max - min;
	}

	public void ShowHighlightMesh(bool _bShow)
	{
		if (highlightMesh != null)
		{
			highlightMesh.SetActive(_bShow);
		}
	}

	// Breadth first: a direct child joint wins over deeper ones; this highlight is skipped.
	private Transform FindChildJoint(Transform _joint)
	{
		poserModelController model = (myParent != null) ? myParent.GetComponent<poserModelController>() : null;
		for (int i = 0; i < _joint.childCount; i++)
		{
			Transform child = _joint.GetChild(i);
			if (child.name.Contains("Rot_") && (model == null || !model.CheckName_SubJoint(child.name)))
			{
				return child;
			}
		}
		for (int i = 0; i < _joint.childCount; i++)
		{
			Transform child = _joint.GetChild(i);
			if (child != transform)
			{
				Transform found = FindChildJoint(child);
				if (found != null)
				{
					return found;
				}
			}
		}
		return null;
	}

	// World point to this object's local space (rotation and scale, no shear).
	private Vector3 ToLocal(Vector3 _world)
	{
		Vector3 d = _world - transform.position;
		Vector3 s = transform.lossyScale;
		return new Vector3(Vector3.Dot(d, transform.right) / Scale(s.x), Vector3.Dot(d, transform.up) / Scale(s.y), Vector3.Dot(d, transform.forward) / Scale(s.z));
	}

	private static float Scale(float _s)
	{
		return (_s == 0.0f) ? 1.0f : _s;
	}
}
