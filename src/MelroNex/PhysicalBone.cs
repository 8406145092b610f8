using System.Collections.Generic;
using UnityEngine;

namespace MelroNex
{
	/// <summary>
	/// A hair bone chain. localColliders are the body colliders it must not pass through;
	/// poserHairStyleController adds the figure's colliders to it.
	/// </summary>
	public class PhysicalBone : MonoBehaviour
	{
		public List<PhysicalBoneCollider> localColliders = new List<PhysicalBoneCollider>();
	}
}
