/*
 * Even values name x, y and z, and each next odd value is its reverse.
 */
namespace MelroNex
{
	public enum AxisEnum
	{
		x = 0,
		xReverse = 1,
		y = 2,
		yReverse = 3,
		z = 4,
		zReverse = 5
	}

}
