// Stand-in for the UnityEngine.UI namespace: src/ only imports it, so it holds one placeholder type.
namespace UnityEngine.UI
{
	public static class UIPlaceholder {}
}
