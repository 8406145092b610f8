/// <summary>
/// Three prop categories, global, leftHand and rightHand, implicitly numbered zero to two.
/// </summary>
public enum PoserPropsType
{
	global,
	leftHand,
	rightHand
}
