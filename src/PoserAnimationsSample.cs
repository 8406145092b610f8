using UnityEngine;

/// <summary>
/// Every method is empty, so this component keeps no state.
/// </summary>
public class PoserAnimationsSample : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateAnimClipTimes()
    {

    }
}
