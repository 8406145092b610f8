/*
 * Connects a hair style's physical bone to the colliders on a model. InitPhysics scans the model's
 * descendants once per model to cache every PhysicalBoneCollider, marks the model as scanned, then
 * adds each cached collider to the bone's local collider list. The physics query and toggle do
 * nothing here.
 */
using UnityEngine;
using MelroNex;

public class poserHairStyleController : MonoBehaviour {

    //건드리지　마시요…
    public PhysicalBoneManager physicalManager;
    public PhysicalBone physicalBone;
    public bool isPhysicsOn = true;


    // Use this for initialization
    void Start () {		
	}

    public bool bHasPhysicsHair() {

        return false;
    }

    public void TogglePhysics(bool _bOn)
    {

       
    }

    public void InitPhysics(poserModelController modelData) {

        if (physicalManager == null) {
            return;
        }

        if (physicalBone == null) {
            return;
        }


        // The flag limits the recursive scan to once per model, so later hair styles reuse the
        // cached list.
        if (!modelData.isInitPhysicalCollider) {
            FindAllCollider(modelData, modelData.gameObject);
            modelData.isInitPhysicalCollider = true;
        }

        for (int i = 0; i < modelData.myPhysicalBoneCollider.Count; ++i) {          
            physicalBone.localColliders.Add(modelData.myPhysicalBoneCollider[i]);
        }



    }

    public void FindAllCollider(poserModelController modelData, GameObject _parent) {

        if(_parent.transform.childCount <= 0) {
            return;
        }
        for (int i = 0; i < _parent.transform.childCount; ++i) {


            PhysicalBoneCollider tmpCollider = _parent.transform.GetChild(i).GetComponent<PhysicalBoneCollider>();
            if (tmpCollider != null) {
                modelData.myPhysicalBoneCollider.Add(tmpCollider);
            }

            // Depth-first, so a child's collider is listed before those of its own children.
            FindAllCollider(modelData, _parent.transform.GetChild(i).gameObject);
        }

    }


}
