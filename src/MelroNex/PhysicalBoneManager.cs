using UnityEngine;

namespace MelroNex
{
	/// <summary>
	/// The hair physics manager of a hair set; poserHairStyleController only checks that it exists.
	/// </summary>
	public class PhysicalBoneManager : MonoBehaviour
	{
	}
}
