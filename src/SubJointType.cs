/// <summary>
/// Right side takes 0 to 2 and left side 3 to 5, in the same order on each side.
/// </summary>
public enum SubJointType
{
	RightArmTwist = 0,
	RightHandTwist = 1,
	RightUpLegTwist = 2,
	LeftArmTwist = 3,
	LeftHandTwist = 4,
	LeftUpLegTwist = 5
}
