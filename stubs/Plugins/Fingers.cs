// Stand-ins for the Fingers plug-in's GestureRecognizer and GestureTouch: types only, for the delegates in src/.
namespace DigitalRubyShared
{
	public class GestureRecognizer
	{
	}

	public class GestureTouch
	{
	}
}
