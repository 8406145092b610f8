/*
 * Five context states, implicitly numbered zero to four, visible only inside this assembly.
 */
namespace LitJson
{
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
}
