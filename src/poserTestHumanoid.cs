/*
 * Each LateUpdate builds a HumanPose from root's position and rotation plus the muscles array. It
 * overrides three consecutive muscle slots starting at index with the slider values and applies
 * the pose through a HumanPoseHandler. That handler is created on first use from the Animator's
 * avatar.
 */
using System;
using System.Collections;
using UnityEngine;

public class poserTestHumanoid : MonoBehaviour
{
    private HumanPoseHandler handler;
	private HumanPose pose = new HumanPose();
    public Transform root;
	public float[] muscles;
	private bool playing;
	public int index;
	public float sliderValue1;
	public float sliderValue2;
	public float sliderValue3;

	IEnumerator PoseHandling()
    {
        this.pose = new HumanPose();
        while (this.playing)
        {
            yield return false;
        }
        yield break;
    }

	// Use this for initialization
	void Start () {
		this.playing = true;
		this.muscles = new float[92];
	}
	
	void OnDestroy()
    {
        this.playing = false;
    }
	
	 void LateUpdate()
    {
        HumanPose pose = new HumanPose();
		pose.bodyPosition = this.root.position;
        pose.bodyRotation = this.root.rotation;
		pose.muscles = new float[HumanTrait.MuscleName.Length];
		// Only muscles.Length values are copied and the rest stay zero. Array.Copy throws unless
		// the destination holds at least the 92 entries sized in Start.
		Array.Copy(muscles, pose.muscles, muscles.Length);
		if (this.handler == null)
        {
			this.handler = new HumanPoseHandler(base.GetComponent<Animator>().avatar, this.root);
		}
        // index must leave room for index+2. For example, index 5 writes slots 5, 6 and 7.
        pose.muscles[this.index] = this.sliderValue1;
        pose.muscles[1 + this.index] = this.sliderValue2;
        pose.muscles[2 + this.index] = this.sliderValue3;
        this.handler.SetHumanPose(ref pose);
    }
	
	

}
