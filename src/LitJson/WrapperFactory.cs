/*
 * Parameterless delegate that produces an IJsonWrapper for its caller.
 */
namespace LitJson
{
	public delegate IJsonWrapper WrapperFactory ();
}
