// Stand-ins for UnityEngine's Animator, AnimatorStateInfo, Avatar, HumanPose, HumanPoseHandler and HumanTrait:
// plain state (a playing state's normalized time advances with the frames); no clip or skeleton is evaluated.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		// The length every state reports, in seconds.
		public float clipLength = 1f;
		[SerializeField] Avatar m_Avatar;
		[SerializeField] float m_Speed = 1f;
		string state;
		float time;	// normalized

		public Avatar avatar { get { return m_Avatar; } }
		public float speed { get { return m_Speed; } set { m_Speed = value; } }

		/// <summary>
		/// The layer is ignored and the state changes at once.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName;
			time = normalizedTime;
		}

		/// <summary>
		/// The layer index is ignored. The length is the clipLength field, not the length of a clip
		/// as in Unity.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(clipLength, time); }

		// Once a frame, after Update.
		internal void Advance()
		{
			if (state != null && clipLength > 0f) time += Time.deltaTime * m_Speed / clipLength;
		}
	}

	public struct AnimatorStateInfo
	{
		internal AnimatorStateInfo(float length, float normalizedTime)
		{
			this.length = length;
			this.normalizedTime = normalizedTime;
		}

		public float length { get; private set; }
		public float normalizedTime { get; private set; }
	}

	public class Avatar : Object
	{
	}

	public struct HumanPose
	{
		public Vector3 bodyPosition;
		public Quaternion bodyRotation;
		public float[] muscles;
	}

	public class HumanPoseHandler
	{
		readonly Transform root;
		float[] muscles = new float[0];	// kept; no skeleton is driven by them

		public HumanPoseHandler(Avatar avatar, Transform root) { this.root = root; }

		// The body position and rotation go to the root transform.
		public void SetHumanPose(ref HumanPose humanPose)
		{
			// The pose is copied straight onto the root transform. Unity instead reads the body
			// position and rotation as the body's centre of mass in human-scale space and poses
			// the skeleton from the muscles.
			root.position = humanPose.bodyPosition;
			root.rotation = humanPose.bodyRotation;
			muscles = humanPose.muscles == null ? new float[0] : (float[])humanPose.muscles.Clone();
		}

		public void GetHumanPose(ref HumanPose humanPose)
		{
			humanPose.bodyPosition = root.position;
			humanPose.bodyRotation = root.rotation;
			humanPose.muscles = (float[])muscles.Clone();
		}
	}

	public sealed class HumanTrait
	{
		static string[] names;

		// Unity's 95 humanoid muscles, in Unity's order.
		public static string[] MuscleName
		{
			get
			{
				if (names != null) return names;
				List<string> n = new List<string> { "Spine Front-Back", "Spine Left-Right", "Spine Twist Left-Right", "Chest Front-Back",
					"Chest Left-Right", "Chest Twist Left-Right", "UpperChest Front-Back", "UpperChest Left-Right", "UpperChest Twist Left-Right",
					"Neck Nod Down-Up", "Neck Tilt Left-Right", "Neck Turn Left-Right", "Head Nod Down-Up", "Head Tilt Left-Right",
					"Head Turn Left-Right", "Left Eye Down-Up", "Left Eye In-Out", "Right Eye Down-Up", "Right Eye In-Out", "Jaw Close", "Jaw Left-Right" };
				string[] sides = { "Left ", "Right " };
				foreach (string s in sides)
					foreach (string m in new[] { "Upper Leg Front-Back", "Upper Leg In-Out", "Upper Leg Twist In-Out", "Lower Leg Stretch",
						"Lower Leg Twist In-Out", "Foot Up-Down", "Foot Twist In-Out", "Toes Up-Down" })
						n.Add(s + m);
				foreach (string s in sides)
					foreach (string m in new[] { "Shoulder Down-Up", "Shoulder Front-Back", "Arm Down-Up", "Arm Front-Back", "Arm Twist In-Out",
						"Forearm Stretch", "Forearm Twist In-Out", "Hand Down-Up", "Hand In-Out" })
						n.Add(s + m);
				foreach (string s in sides)
					foreach (string f in new[] { "Thumb ", "Index ", "Middle ", "Ring ", "Little " })
						foreach (string m in new[] { "1 Stretched", "Spread", "2 Stretched", "3 Stretched" })
							n.Add(s + f + m);
				return names = n.ToArray();
			}
		}
	}
}
