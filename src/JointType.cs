/// <summary>
/// Twenty body joints numbered 0 to 19 in alphabetical name order, not skeleton hierarchy order.
/// </summary>
public enum JointType
{
	Head = 0,
	Hips = 1,
	LeftArm = 2,
	LeftFoot = 3,
	LeftForeArm = 4,
	LeftHand = 5,
	LeftLeg = 6,
	LeftShoulder = 7,
	LeftUpLeg = 8,
	Neck = 9,
	RightArm = 10,
	RightFoot = 11,
	RightForeArm = 12,
	RightHand = 13,
	RightLeg = 14,
	RightShoulder = 15,
	RightUpLeg = 16,
	Spine = 17,
	Spine1 = 18,
	Spine2 = 19
}
