using UnityEngine;

namespace MelroNex
{
	/// <summary>
	/// Marks a body part of a figure as a collider for hair bones. Preset figures delete these
	/// objects; editable figures hand them to their hair's PhysicalBone.
	/// </summary>
	public class PhysicalBoneCollider : MonoBehaviour
	{
	}
}
