// The start: the scene table — each scene the game loads, built with the game's real components under the names its code looks up.
// Scenes and prefabs hold no art: what the code reaches by name or index, and the inspector values it needs.
using System;
using UnityEngine;

static partial class Scenes
{
	public static void Register()
	{
		Engine.Scenes["start"] = () => Obj("loadMenu", null, typeof(loadMenu));
		Engine.Scenes["warningSign"] = () => { Camera(); Obj("warningSign", null, typeof(AudioSource), typeof(waitForMenu)); };
		Engine.Scenes["loader"] = () => Obj("loader", null, typeof(loader)).GetComponent<loader>().loaderCamera = Camera().gameObject;
		Engine.Scenes["Menu"] = () => { Menu(); Store(); CustomLevelsMenu(); };
		Engine.Scenes["levelSelect"] = LevelSelect;
		Engine.Scenes["levelHUB"] = LevelHUB;
		Engine.Scenes["editorHUB"] = EditorHUB;
		Engine.Prefab = Prefab;
		LevelPrefabs();
	}

	// Prefabs by Resources path (Unity's Resources.Load is case-insensitive); each scene file adds its own.
	static readonly System.Collections.Generic.Dictionary<string, Func<GameObject>> prefabs = new System.Collections.Generic.Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);

	// A game object under parent with the given components.
	public static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) { go.transform.parent = parent; go.transform.localPosition = Vector3.zero; go.transform.localRotation = Quaternion.identity; }
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
	public static T Add<T>(string name, Transform parent) where T : Component { return Obj(name, parent, typeof(T)).GetComponent<T>(); }

	// The scene's main camera, tagged as Unity's main camera is.
	public static Camera Camera(params Type[] components)
	{
		GameObject go = Obj("Main Camera", null, typeof(Camera), typeof(AudioSource));
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0, 0, -10);
		foreach (Type t in components) go.AddComponent(t);
		return go.GetComponent<Camera>();
	}

	// Resources.Load of a prefab: a blank placeholder with the components and children the code expects of it.
	static GameObject Prefab(string path)
	{
		if (prefabs.TryGetValue(path, out Func<GameObject> make)) return make();
		Console.WriteLine("[host] no prefab " + path);
		return null;
	}
}
