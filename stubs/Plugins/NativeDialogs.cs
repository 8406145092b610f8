// Stand-ins for the native dialogs (AndroidMessage, IOSMessage) and AndroidRotationLockUtil: dialogs are logged.
using UnityEngine;

public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message)
	{
		Debug.Log(title + ": " + message);
		return new AndroidMessage();
	}
}

public class IOSMessage
{
	public static IOSMessage Create(string title, string message)
	{
		Debug.Log(title + ": " + message);
		return new IOSMessage();
	}
}

public static class AndroidRotationLockUtil
{
	// The system rotation lock is off.
	public static bool AllowAutorotation() { return true; }
}
