/*
 * Collects the left-hand finger joint objects under Rot_Hip into myLeftFingerJoints. Start calls
 * Init, which walks the whole hierarchy below Rot_Hip depth-first. It keeps each object whose name
 * contains "Rot_" and also one of the fifteen names tested by CheckName_Finger. Matches are added
 * in hierarchy order, with each parent before its children.
 */
using System.Collections.Generic;
using UnityEngine;

public class poserFingerPresetController : MonoBehaviour
{

    /// <summary>
    /// Root of the search; it must be assigned before Start runs, because FindAllChild reads its
    /// transform.
    /// </summary>
    public GameObject Rot_Hip;

    public List< GameObject > myLeftFingerJoints = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        Init();
    }

    public void Init()
    {
        // Each call appends to myLeftFingerJoints without clearing it, so a second Init lists
        // every joint twice.
        FindAllChild( Rot_Hip );
    }

    public bool CheckName_Finger(string _originalString)
    {
        // Matching is by substring and is case-sensitive: "Rot_LeftHandIndex1" passes, any name
        // merely containing one of these strings, such as "LeftHandIndex10", also passes, and
        // "lefthandindex1" does not.
        if (_originalString.Contains("LeftHandIndex1"))
        {
            return true;
        }
        else if (_originalString.Contains("LeftHandIndex2"))
        {
            return true;
        }
        else if (_originalString.Contains("LeftHandIndex3"))
        {
            return true;
        }
        else if (_originalString.Contains("LeftHandMiddle1"))
        {
            return true;
        }
        else if (_originalString.Contains("LeftHandMiddle2"))
        {
            return true;
        }
        else if (_originalString.Contains("LeftHandMiddle3"))
        {
            return true;
        }
        else if (_originalString.Contains("LeftHandPinky1"))
        {
            return true;
        }
        else if (_originalString.Contains("LeftHandPinky2"))
        {
            return true;
        }
        else if (_originalString.Contains("LeftHandPinky3"))
        {
            return true;
        }
        else if (_originalString.Contains("LeftHandRing1"))
        {
            return true;
        }
        else if (_originalString.Contains("LeftHandRing2"))
        {
            return true;
        }
        else if (_originalString.Contains("LeftHandRing3"))
        {
            return true;
        }
        else if (_originalString.Contains("LeftHandThumb1"))
        {
            return true;
        }
        else if (_originalString.Contains("LeftHandThumb2"))
        {
            return true;
        }
        else if (_originalString.Contains("LeftHandThumb3"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void FindAllChild(GameObject _parent)
    {
        // A leaf ends the recursion here; with zero children the loop below would also do nothing.
        if (_parent.transform.childCount <= 0)
        {
            return;
        }

        for (int i = 0; i < _parent.transform.childCount; i++)
        {
            if (_parent.transform.GetChild(i).name.Contains("Rot_") && CheckName_Finger(_parent.transform.GetChild(i).name))
            {
                myLeftFingerJoints.Add(_parent.transform.GetChild(i).gameObject);
            }
            // The search recurses into every child whether or not it matched, so joints nested
            // under non-matching objects are still found.
            FindAllChild(_parent.transform.GetChild(i).gameObject);
        }
    }
}
