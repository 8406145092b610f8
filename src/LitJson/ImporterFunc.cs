/*
 * Conversion callbacks in an internal object-to-object form and a public typed TJson-to-TValue
 * form.
 */
namespace LitJson
{
	internal delegate object ImporterFunc (object input);
	public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}
