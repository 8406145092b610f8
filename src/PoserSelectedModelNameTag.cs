using UnityEngine;

/// <summary>
/// The name tag of the selected model. poserMainManager only keeps a reference to it.
/// </summary>
public class PoserSelectedModelNameTag : MonoBehaviour {
}
