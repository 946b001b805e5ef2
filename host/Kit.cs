// The start's tools for building the scene in code: what the editor's scene file would hold.
using UnityEngine;

public static class Kit
{
	static GameObject prefabs;

	/// <summary>
	/// A scene object. The scene is built between Engine.BeginLoad and Activate, so no Awake runs
	/// before every inspector value is set.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// A prefab: an active object under an inactive holder, so it never runs, and Instantiate
	/// gives a live copy. Registered with Resources under `path` when one is given.
	/// </summary>
	public static GameObject Prefab(string name, string path = null)
	{
		if (prefabs == null) {
			prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
		}
		GameObject go = Obj(name, prefabs);
		if (path != null) {
			Resources.Register(path, go);
		}
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	public static UILabel Label(GameObject parent, string name, string text = "", bool active = true)
	{
		UILabel label = Obj(name, parent, active).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	public static UISprite Sprite(GameObject parent, string name, string spriteName = "", bool active = true)
	{
		UISprite sprite = Obj(name, parent, active).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>Wakes the scene: Awake and OnEnable for every active object, in creation order.</summary>
	public static void Activate()
	{
		Engine.EndLoad();
	}
}
