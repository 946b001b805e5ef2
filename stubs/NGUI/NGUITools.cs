// Stand-in for NGUITools: AddMissingComponent, also as a GameObject extension.
using UnityEngine;

public static class NGUITools
{
	// The object's component of that type, added first when it has none.
	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T component = go.GetComponent<T>();
		return component != null ? component : go.AddComponent<T>();
	}
}
